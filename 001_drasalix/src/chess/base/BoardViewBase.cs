/*
 * Keeps a board on screen through a shared transform and turns mouse input into panning, zooming,
 * rubber-band selection and piece editing. Mouse handlers update the band, the piece editors and
 * the board selection. They then ask for repaints, which gather in invalidAreas and go through
 * refreshTimer to the view. paint and doPaint draw those areas into the buffer under the transform
 * lock. Redraw, repaint and scroll requests that arrive while inPaint is set are held in flags and
 * carried out at the end of doPaint. Readers of the transform bracket their reads with @lock and
 * unlock. Listeners are kept in synchronized sets and are told when the scroll bars are configured
 * or when a zoom-on-draw begins.
 */
namespace drasalix.chess.@base {
    public class BoardViewBase {
        /// <summary>
        /// Tracks suspension and the board area invalidated by piece changes between
        /// boardSuspendListening and a restart. When getInvalidAreaAndReset returns null,
        /// doBoardRestartListening redraws everything.
        /// </summary>
        private BoardViewInvalidator invalidator;
        [com.ms.vjsharp.cor.JavaFlags(0)]
        public BoardView view;
        [com.ms.vjsharp.cor.JavaFlags(0)]
        public BoardViewMode mode;
        [com.ms.vjsharp.cor.JavaFlags(0)]
        public BoardViewBand band;
        [com.ms.vjsharp.cor.JavaFlags(0)]
        public BoardViewBuffer buffer;
        [com.ms.vjsharp.cor.JavaFlags(0)]
        public BoardViewPanner panner;
        /// <summary>
        /// Set by mousePressed before any event filtering and cleared by mouseReleased.
        /// mouseDragged and mouseReleased ignore events while it is false.
        /// </summary>
        private bool buttonPressed;
        private bool initialized;
        private BoardViewTransform boardTransform;
        /// <summary>
        /// Repaint requests and catch-ups of this view go through this timer, which is built with a
        /// reference back to this object.
        /// </summary>
        private BoardViewRefreshTimer refreshTimer;
        private BoardBase board;
        /// <summary>
        /// Set by zoomToAreaOfInterestOnDraw and handled by the next doPaint. Any setTransform call
        /// clears it so that an explicit transform wins.
        /// </summary>
        private bool resetZoomOnDraw;
        /// <summary>
        /// When true, draw intersects each invalid screen area with the board's area of interest
        /// before drawing it.
        /// </summary>
        private bool clipToAreaOfInterest;
        private Scrollable scrollPanel;
        /// <summary>
        /// A copy of the transform taken at mouse press in pan mode. Each drag restores it before
        /// applying the band offset, so panning follows the total distance from the press point
        /// rather than adding up each step.
        /// </summary>
        private BoardTransform handPanReference;
        private BoardDecoration decoration;
        [com.ms.vjsharp.cor.JavaFlags(66)]
        private volatile bool redrawRequired;
        /// <summary>
        /// When true, reconfigure makes the X scale and the sign-adjusted Y scale match by
        /// shrinking the larger magnitude.
        /// </summary>
        private bool retainAspectRatio;
        [com.ms.vjsharp.cor.JavaFlags(66)]
        private volatile bool configuringScrollBars;
        [com.ms.vjsharp.cor.JavaFlags(66)]
        private volatile bool inPaint;
        [com.ms.vjsharp.cor.JavaFlags(66)]
        private volatile bool restartAfterPaint;
        [com.ms.vjsharp.cor.JavaFlags(66)]
        private volatile bool doRepaintAfterPaint;
        [com.ms.vjsharp.cor.JavaFlags(66)]
        private volatile bool doSetScrollPercentageAfterPaint;
        /// <summary>
        /// Hold the last scroll percentages asked for during a paint, to be applied by doPaint once
        /// the paint is over.
        /// </summary>
        private SynchronizedDouble delayedPercentageX;
        private SynchronizedDouble delayedPercentageY;
        /// <summary>
        /// Set on the first drag whose point differs from the band origin. mouseReleased uses it
        /// together with mouseDragGood to choose between click handling and drag handling.
        /// </summary>
        private bool mouseDragStarted;
        /// <summary>
        /// Latched true once a drag makes the band significant or happens in edit mode. A release
        /// without it is treated as a click.
        /// </summary>
        private bool mouseDragGood;
        /// <summary>
        /// Holds a main invalid area and four indexed areas in device units. doPaint draws each of
        /// them and then clears them all.
        /// </summary>
        private BoardViewInvalidAreas invalidAreas;
        private java.util.Set mouseMotionListeners;
        private java.util.Set listeners;
        /// <summary>
        /// Delay in milliseconds given to the repaints requested by redraw, redrawAll and
        /// redrawNoBlockAll.
        /// </summary>
        private int delay;
        /// <summary>
        /// The band needs the mode and the transform, while the buffer and panner are set up
        /// against each other and invalidAreas. initialized is set last, so any repaint before that
        /// point goes straight to view.realRepaint instead of through invalidAreas and
        /// refreshTimer.
        /// </summary>
        public BoardViewBase(BoardView view, BoardViewMode mode) {
            invalidator = new BoardViewInvalidator();
            this.view = null;
            this.mode = null;
            band = null;
            buffer = new BoardViewBuffer();
            panner = new BoardViewPanner();
            buttonPressed = false;
            initialized = false;
            boardTransform = new BoardViewTransform();
            refreshTimer = new BoardViewRefreshTimer(this);
            resetZoomOnDraw = false;
            clipToAreaOfInterest = false;
            decoration = null;
            redrawRequired = true;
            retainAspectRatio = true;
            configuringScrollBars = false;
            inPaint = false;
            restartAfterPaint = false;
            doRepaintAfterPaint = false;
            doSetScrollPercentageAfterPaint = false;
            delayedPercentageX = new SynchronizedDouble();
            delayedPercentageY = new SynchronizedDouble();
            mouseDragStarted = false;
            mouseDragGood = false;
            invalidAreas = new BoardViewInvalidAreas();
            mouseMotionListeners = java.util.Collections.synchronizedSet(new java.util.HashSet());
            listeners = java.util.Collections.synchronizedSet(new java.util.HashSet());
            delay = 500;
            this.view = view;
            this.mode = mode;
            band = new BoardViewBand(mode, boardTransform);
            buffer.setup(this, panner);
            panner.setup(buffer, invalidAreas);
            initialized = true;
        }

        public virtual void addBoardViewListener(BoardViewListener l) {
            listeners.add(l);
        }

        public virtual void addBoardViewMouseMotionListener(BoardViewMouseMotionListener l) {
            mouseMotionListeners.add(l);
        }

        /// <summary>
        /// Makes the refresh timer carry out any repaint it is holding back, right away.
        /// </summary>
        public virtual void boardCatchupNow() {
            refreshTimer.catchUp();
        }

        /// <summary>
        /// Restarts listening, with its redraw, only when the invalidator reports a reconfigure in
        /// progress; otherwise does nothing.
        /// </summary>
        public virtual void boardReconfigure() {
            if (invalidator.reconfigureIsRunning()) {
                boardRestartListening();
            }
        }

        /// <summary>
        /// Unless the invalidator is already marked reconfigured, adds the piece's draw bounds,
        /// including its additional bounds, under the current transform. If listening is not
        /// suspended, the restart redraws the area at once; while it is suspended, areas keep
        /// adding up until boardRestartListening.
        /// </summary>
        public virtual void boardReconfigurePiece(Piece piece) {
            if (!invalidator.isReconfigured()) {
                BoardTransform boardTransform;
                drasalix.chess.geom.Rectangle2D boundsWithAdditional;
                boardTransform = this.boardTransform.getTransform();
                boundsWithAdditional = piece.getDrawBoundsWithAdditional(boardTransform);
                invalidator.invalidate(boundsWithAdditional, boardTransform);
            }

            if (!invalidator.isSuspended()) {
                boardRestartListening();
            }

        }

        /// <summary>
        /// Works like boardReconfigurePiece, but invalidates the bounding box of the whole piece
        /// set under the current transform.
        /// </summary>
        public virtual void boardReconfigurePieces(PieceSet set) {
            if (!invalidator.isReconfigured()) {
                BoardTransform boardTransform;
                drasalix.chess.geom.Rectangle2D boundingBox;
                boardTransform = this.boardTransform.getTransform();
                boundingBox = set.getBoundingBox(this.boardTransform.getTransform());
                invalidator.invalidate(boundingBox, boardTransform);
            }

            if (!invalidator.isSuspended()) {
                boardRestartListening();
            }

        }

        /// <summary>
        /// During a paint the restart is postponed through restartAfterPaint. The invalidator is
        /// released in either case, so suspension ends at once even when the redraw comes later.
        /// </summary>
        public virtual void boardRestartListening() {
            if (inPaint) {
                restartAfterPaint = true;
            } else {
                doBoardRestartListening();
            }

            invalidator.release();
        }

        /// <summary>
        /// Releases the invalidator without taking its invalid area, so nothing is redrawn here.
        /// </summary>
        public virtual void boardUnsuspendListening() {
            invalidator.release();
        }

        public virtual void boardSuspendListening() {
            invalidator.suspend();
        }

        [com.ms.vjsharp.cor.JavaFlags(0)]
        public virtual void bufferSizeChanged() {
            redrawRequired = true;
            invalidAreas.clearAll();
            invalidAreas.setMainArea(buffer.getDrawArea());
        }

        [com.ms.vjsharp.cor.JavaFlags(0)]
        public virtual bool canCatchUpIfNotSchedule() {
            if (inPaint) {
                doRepaintAfterPaint = true;
                return false;
            } else {
                return true;
            }
        }

        /// <summary>
        /// centerOn and centreOn behave the same: set the translation so the board point sits at
        /// the view centre, then schedule a blocking full redraw.
        /// </summary>
        public virtual void centerOn(drasalix.chess.geom.Point2D centre) {
            doCentreOn(centre);
            redrawAll();
        }

        public virtual void centreOn(drasalix.chess.geom.Point2D centre) {
            doCentreOn(centre);
            redrawAll();
        }

        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/NullPointerException;")]
        private void checkBoard() {
            if (board == null) {
                throw new java.lang.NullPointerException("There is no board in the Board View");
            }
        }

        /// <summary>
        /// Called on mouse moves with searchForPieceEditor true, so the top piece under the pointer
        /// becomes editable. After a release it is called with false, which keeps the band's
        /// current piece. Returns at once when there is no board or the mode is not editable.
        /// </summary>
        private void checkEditMode(drasalix.chess.mouse.MouseEvent @event, bool
         searchForPieceEditor) {
            Piece piece;

            if (board == null) {
                return;
            }

            if (mode.inEditableMode()) {
                piece = !searchForPieceEditor ? band.getEditablePiece() : this.getEditablePiece(@event);
                band.setEditablePiece(piece);
                PieceEditor pieceEditor;

                pieceEditor = band.getPieceEditor();
                if (pieceEditor != null) {
                    if (mode.inCreateMode()) {
                        drasalix.chess.geom.Rectangle2D boundingBox;

                        // A CLICK_LINE editor gets a line edit point drawn directly into the buffer
                        // before the editor handles the move.
                        if (pieceEditor.getEditType() == PieceEditorConstants.CLICK_LINE) {
                            drasalix.chess.graphics.CGraphics graphics;
                            graphics = buffer.startDraw();
                            band.setLineEditPoint(graphics, @event.getPoint());
                            buffer.endDraw(graphics);
                        }

                        boundingBox = pieceEditor.getBoundingBox();
                        // The bounding box is read before the editor handles the move. Redrawing
                        // both the old and the new box repaints the area the piece left as well as
                        // the area it now covers.
                        if (pieceEditor.mouseMoved(boardTransform.getTransform(), @event)) {
                            redrawUserUnits(boundingBox);
                            redrawUserUnits(pieceEditor.getBoundingBox());
                        }
                    } else {
                        int closeEnough;

                        // Outside create mode the editor reports which handle, if any, the pointer
                        // is near, and the mode records it.
                        closeEnough = pieceEditor.isCloseEnough(boardTransform.getTransform(), @event);
                        mode.setCloseEnoughEditMode(closeEnough);
                    }
                } else {
                    // Without an editor on the band, any close-enough edit state is ended.
                    mode.endCloseEnoughEditMode();
                }

            }
        }

        /// <summary>
        /// Chooses the editable piece and sets the close-enough state the way checkEditMode does.
        /// In create mode it does nothing further: it draws no line edit point and forwards no move
        /// to the editor.
        /// </summary>
        private void checkEditModeHitTest(drasalix.chess.mouse.MouseEvent @event, bool
 searchForPieceEditor) {
            Piece piece;
            
            if (board == null)
            {
                return;
            }

            if (mode.inEditableMode())
            {
                piece = !searchForPieceEditor ? band.getEditablePiece() : this.getEditablePiece(@event);
                band.setEditablePiece(piece);
                PieceEditor pieceEditor;

                pieceEditor = band.getPieceEditor();
                if (pieceEditor != null)
                {
                    if (mode.inCreateMode())
                    {
                    }
                    else
                    {
                        int closeEnough;

                        closeEnough = pieceEditor.isCloseEnough(boardTransform.getTransform(), @event);
                        mode.setCloseEnoughEditMode(closeEnough);
                    }
                }
                else
                {
                    mode.endCloseEnoughEditMode();
                }

            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        [com.ms.vjsharp.cor.JavaFlags(32)]
        public virtual void clearBand() {
            drasalix.chess.graphics.CGraphics graphics;

            graphics = buffer.startDraw();
            band.clear(graphics);
            buffer.endDraw(graphics);
        }

        [com.ms.vjsharp.cor.JavaFlags(0)]
        public virtual void configureScrollBars() {
            this.checkBoard();
            boardTransform.@lock();

            if (scrollPanel != null) {
                drasalix.chess.geom.Rectangle2D boardArea;
                drasalix.chess.geom.Rectangle2D area;
                double left;
                double top;

                boardArea = board.getBoardArea();
                // left and top are the device offsets of the board area's leading edges. With a
                // negative Y scale the board's maxY edge is on top, so that edge is used. The
                // scroll position is how far the view has moved past that edge. Example: board x
                // 10, scale X 2 and translate X -30 give left 20 and a position of -20 + 30 = 10.
                area = boardTransform.transform(boardArea);
                left = boardArea.getX() * boardTransform.getScaleX();
                top = 0.0f;
                if (boardTransform.getScaleY() >= 0.0f) {
                    top = boardArea.getY() * boardTransform.getScaleY();
                } else {
                    top = boardArea.getMaxY() * boardTransform.getScaleY();
                }

                configuringScrollBars = true;
                scrollPanel.setValue(getSize().width, getSize().height, area.getWidth(), area.getHeight(), -left - boardTransform.getTranslateX(), -top - boardTransform.getTranslateY());

                configuringScrollBars = false;
                java.util.Iterator listenerIterator;

                lock (listeners) {
                    listenerIterator = listeners.iterator();
                    while (listenerIterator.hasNext()) {
                        BoardViewListener listener;

                        listener = (BoardViewListener)listenerIterator.next();
                        // Each listener gets the visible share of the board in percent. Example: a
                        // view 400 wide over a transformed board 800 wide reports 50.
                        listener.boardViewConfigure(100.0 * getSize().width / area.getWidth(), 100.0 * getSize().height / area.getHeight());

                    }
                }
            }

            boardTransform.unlock();
        }

        /// <summary>
        /// Builds a transform that fits the area into the size minus 2 pixels. The Y scale is
        /// multiplied by the board's Y direction multiplier. The translation puts the area's top
        /// edge at 0: that is maxY when Y does not run top to bottom, and y otherwise. Example: an
        /// area 100 wide in a view 202 wide gives scale X 2. zoomToArea then shifts by 1 pixel, so
        /// the margin is split evenly.
        /// </summary>
        private BoardTransform createZoomToAreaTransform(drasalix.chess.geom.Rectangle2D area, drasalix.chess.geom.Dimension size) {
            BoardTransform transform;

            transform = new BoardTransform();
            transform.setToScale((double)(size.width - 2) / area.getWidth(), (double)board.getYDirectionMultiplier() * (size.height - 2) / area.getHeight());

            transform.translate(-area.getX(), !isYTopToBottom() ? -area.getMaxY() : -area.getY());
            return transform;
        }

        /// <summary>
        /// setBoard(null) runs first, so the view stops listening to the current board while that
        /// board is still referenced. Then the timer and buffer are disposed and the other
        /// references are dropped.
        /// </summary>
        public virtual void dispose() {
            setBoard(null);

            if (refreshTimer != null) {
                refreshTimer.dispose();
            }
            boardTransform = null;
            refreshTimer = null;
            mouseMotionListeners = null;
            listeners = null;
            invalidAreas = null;
            scrollPanel = null;
            handPanReference = null;

            if (buffer != null) {
                buffer.dispose();
                buffer = null;
            }
        }

        /// <summary>
        /// Takes the accumulated invalid board area under the transform lock. A null area means a
        /// non-blocking full redraw; otherwise only that area is redrawn, after mapping it to
        /// device units.
        /// </summary>
        public virtual void doBoardRestartListening() {
            boardTransform.@lock();
            drasalix.chess.geom.Rectangle2D invalidAreaAndReset = invalidator.getInvalidAreaAndReset(boardTransform.getTransform());
            if (invalidAreaAndReset == null) {
                redrawNoBlockAll();
            } else {
                redrawUserUnits(invalidAreaAndReset);
            }

            boardTransform.unlock();
        }

        /// <summary>
        /// The device translation that puts the board point at the view centre is half the view
        /// size minus the point times the current scale. The old translation plays no part.
        /// Example: view 400x300, centre (50,20) and scale 2 give the point (100,40) and the
        /// translation (100,110).
        /// </summary>
        public virtual void doCentreOn(drasalix.chess.geom.Point2D centre) {
            drasalix.chess.geom.Point2D size;
            drasalix.chess.geom.Point2D point;

            size = new drasalix.chess.geom.Point2D.Double(getSize().width / 2d, getSize().height / 2d);

            boardTransform.@lock();
            point = new drasalix.chess.geom.Point2D.Double(centre.getX() * boardTransform.getScaleX(), centre.getY() * boardTransform.getScaleY());
            boardTransform.unlock();
            doSetTranslationDeviceUnits(new drasalix.chess.geom.Point2D.Double(size.getX() - point.getX(), size.getY() - point.getY()));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual void doPaint(drasalix.chess.graphics.CGraphics graphics, bool update) {
            inPaint = true;
            
            java.util.Iterator iterator;

            // The pending zoom to the area of interest runs inside the paint that follows the
            // request, and each board view listener is then told with boardViewStart.
            if (resetZoomOnDraw) {
                zoomToAreaOfInterest();
                // The set's own lock is held while it is walked, so a listener added from
                // another thread waits instead of breaking the iteration.
                lock (listeners) {
                    iterator = listeners.iterator();
                    while (iterator.hasNext()) {
                        BoardViewListener listener;

                        listener = (BoardViewListener)iterator.next();
                        listener.boardViewStart();
                    }
                }

                resetZoomOnDraw = false;
            }
            drasalix.chess.graphics.CGraphics g;

            g = graphics;
            // g keeps the caller's graphics; graphics may become a buffer graphics for the
            // duration of the paint.
            graphics = buffer.startDrawForPaint(graphics);

            // A full, non-update paint that draws straight to the screen has to redraw the whole
            // draw area.
            if (buffer.directDraw() && !update) {
                invalidAreas.clearAll();
                invalidAreas.setMainArea(buffer.getDrawArea());
            }
            drasalix.chess.graphics.CGraphicsState graphicsState;

            graphicsState = graphics.save();
            band.clear(graphics);
            bool locked;

            locked = false;
            // The transform is locked here only if board content will be drawn. Otherwise it is
            // locked at the end, before the translate is read, so exactly one lock matches the
            // unlock that follows.
            if (invalidAreas.getMainArea() != null && (buffer.directDraw() || redrawRequired)) {
                boardTransform.@lock();
                locked = true;
            }

            // The main area and then the four indexed areas are each drawn under their own clip;
            // draw skips any that are null.
            this.draw(graphics, invalidAreas.getMainArea());

            this.draw(graphics, invalidAreas.getArea(0));
            this.draw(graphics, invalidAreas.getArea(1));
            this.draw(graphics, invalidAreas.getArea(2));
            this.draw(graphics, invalidAreas.getArea(3));
            invalidAreas.clearAll();
            graphics.restore(graphicsState);
            // The band is drawn after the graphics state is restored, so the rubber band sits
            // above the board and is not clipped to the last invalid area.
            band.draw(graphics);
            buffer.endDrawForPaint(graphics, g);
            // A buffer graphics made for this paint is disposed; the screen one is the caller's.
            if (graphics != g)
                graphics.dispose();
            redrawRequired = false;

            if (!locked) {
                boardTransform.@lock();
            }

            // The panner records the translation this paint used, so the next pan can shift the
            // buffer by the difference. Any pending pan is then cleared.
            panner.setLastAndMainTranslate(boardTransform.getTranslate());
            boardTransform.unlock();
            panner.clearPan();
            // inPaint is cleared before the deferred work runs, so those calls act at once instead
            // of postponing themselves again.
            inPaint = false;

            if (restartAfterPaint) {
                doBoardRestartListening();
                restartAfterPaint = false;
            }
            if (doRepaintAfterPaint) {
                refreshTimer.doRepaint();
                doRepaintAfterPaint = false;
            }
            if (doSetScrollPercentageAfterPaint) {
                setScrollPercentage(delayedPercentageX.getValue(), delayedPercentageY.getValue());
                doSetScrollPercentageAfterPaint = false;
            }
        }

        /// <summary>
        /// Reads the current translation and pre-concatenates the difference, which makes the
        /// device translation exactly the given point while the scale stays as it is. Example:
        /// translate (10,5) and target (40,-5) give a shift of (30,-10). It does not redraw; the
        /// public callers do that.
        /// </summary>
        public virtual void doSetTranslationDeviceUnits(drasalix.chess.geom.Point2D point) {
            double x;
            double y;

            boardTransform.@lock();
            x = boardTransform.getTranslateX();
            y = boardTransform.getTranslateY();
            boardTransform.unlock();

            double x2;
            double y2;
            drasalix.chess.geom.AffineTransform transform;

            x2 = point.getX();
            y2 = point.getY();
            transform = new drasalix.chess.geom.AffineTransform();
            transform.setToTranslation(x2 - x, y2 - y);
            boardTransform.preConcatenate(transform);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        private void draw(drasalix.chess.graphics.CGraphics graphics, drasalix.chess.geom.Rectangle
 invalidArea) {
            if (invalidArea != null && (buffer.directDraw() || redrawRequired)) {
                if (view.getBackground() != null) {
                    view.setBackground(view.getBackground());
                    graphics.setColor(view.getBackground());
                    graphics.fillRect(invalidArea.x, invalidArea.y, invalidArea.width, invalidArea.height);
                }

                drasalix.chess.graphics.CRegion clip;

                clip = graphics.getClip();
                if (clipToAreaOfInterest) {
                    drasalix.chess.geom.Rectangle2D aoi;
                    drasalix.chess.geom.Rectangle aoiRect;

                    aoi = boardTransform.transform(board.getAreaOfInterest());
                    // The area of interest is mapped to screen units and truncated to integers. An
                    // empty intersection returns before the clip is changed.
                    aoiRect = new drasalix.chess.geom.Rectangle(com.ms.vjsharp.util.Utilities.doubleToInt(aoi.getX()), com.ms.vjsharp.util.Utilities.doubleToInt(aoi.getY()), com.ms.vjsharp.util.Utilities.doubleToInt(aoi.getWidth()), com.ms.vjsharp.util.Utilities.doubleToInt(aoi.getHeight()));
                    invalidArea = invalidArea.intersection(aoiRect);
                }

                if (invalidArea.width <= 0 || invalidArea.height <= 0) {
                    return;
                }
                graphics.setClip(invalidArea.x, invalidArea.y, invalidArea.width, invalidArea.height);

                BoardContext context;
                drasalix.chess.geom.Rectangle2D drawInvalidArea;

                context = new BoardContext(graphics);
                context.setPaint(drasalix.chess.graphics.CColor.black);
                context.setFont(getFont());
                context.setBoardTransform(boardTransform.getTransform());
                // The draw area is widened by one pixel up and to the left, then mapped back to
                // board units. If the transform cannot be inverted, the device rectangle is passed
                // on as it is.
                drawInvalidArea = new drasalix.chess.geom.Rectangle2D.Double((double)(invalidArea.x - 1), (double)(invalidArea.y - 1), (double)(invalidArea.width + 1), (double)(invalidArea.height + 1));

                try {
                    drawInvalidArea = boardTransform.inverseTransform(drawInvalidArea);
                } catch (drasalix.chess.geom.NoninvertibleTransformException) {
                }

                board.draw(context, drawInvalidArea, false);
                context.dispose();
                // The clip read before drawing is put back, so later areas and the band are not
                // limited to this one.
                graphics.setClip(clip);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        [com.ms.vjsharp.cor.JavaFlags(32)]
        public virtual void drawStaticArea(drasalix.chess.graphics.CGraphics graphics) {
            BoardContext context;
            drasalix.chess.geom.Rectangle2D screenArea;

            context = new BoardContext(graphics);
            context.setBoardTransform(boardTransform.getTransform());
            screenArea = new drasalix.chess.geom.Rectangle2D.Double(0.0f, 0.0f, (double)getSize().width, (double)getSize().height);

            try {
                screenArea = boardTransform.inverseTransform(screenArea);
            } catch (drasalix.chess.geom.NoninvertibleTransformException) {
            }

            board.draw(context, screenArea, true);
            context.dispose();
            if (decoration != null) {
                context = new BoardContext(graphics);
                decoration.draw(context, this.getScreenArea(), boardTransform.getTransform());
                context.dispose();
            }
        }

        /// <summary>
        /// The pointer is mapped to board units in place; the event is dropped if the transform
        /// cannot be inverted. The listener set is copied into a Vector while this object's monitor
        /// is held, and the listeners are then called on that copy after the monitor is released.
        /// </summary>
        private void fireBoardViewMouseMotion(drasalix.chess.mouse.MouseEvent @event) {

            drasalix.chess.geom.Point2D point;

            point = new drasalix.chess.geom.Point2D.Double((double)@event.getX(), (double)@event.getY());

            try {
                boardTransform.inverseTransform(point, point);
            } catch (drasalix.chess.geom.NoninvertibleTransformException) {
                return;
            }

            System.Threading.Monitor.Enter(this);

            java.util.Vector vector;

            try {
                vector = new java.util.Vector(mouseMotionListeners);

            } finally {
                System.Threading.Monitor.Exit(this);
            }
            
            int size;

            size = vector.size();

            int i;

            for (i = 0; i < size; ++i) {
                BoardViewMouseMotionListener listener;

                listener = (BoardViewMouseMotionListener) vector.elementAt(i);
                listener.mouseMoved(point);
            }
        }

        private drasalix.chess.graphics.CColor getBackground() {
            return view.getBackground();
        }

        [com.ms.vjsharp.cor.JavaFlags(0)]
        public virtual BoardViewBand getBand() {
            return band;
        }

        /// <summary>
        /// Returns the Board wrapped by the attached BoardBase, or null when none is attached.
        /// </summary>
        public virtual Board getBoard() {
            if (board != null) {
                return board.getBoard();
            }

            return null;
        }

        /// <summary>
        /// Maps the view centre back to board units as floats. If the transform cannot be inverted,
        /// it falls back to the centre of the board's area of interest, which needs a board.
        /// </summary>
        public virtual drasalix.chess.geom.Point2D getCentre() {
            try {
                drasalix.chess.geom.Point2D point;
                drasalix.chess.geom.Point2D boardPoint;

                point = new drasalix.chess.geom.Point2D.Float((float)(getSize().width / 2d), (float)(getSize().height / 2d));

                boardPoint = new drasalix.chess.geom.Point2D.Float();
                boardTransform.inverseTransform(point, boardPoint);
                return boardPoint;
            } catch (drasalix.chess.geom.NoninvertibleTransformException) {
                return new drasalix.chess.geom.Point2D.Float((float)board.getAreaOfInterest().getCenterX(), (float)board.getAreaOfInterest().getCenterY());
            }
        }

        /// <summary>
        /// Gives a label for each close-enough constant an editor can report. Any other value,
        /// including no match, gives an empty string.
        /// </summary>
        private string getCloseEnoughMode(int closeEnough) {

            switch (closeEnough) {
            case PieceEditorConstants.NORTHWEST_CLOSE:
                return "Edit NW";
            case PieceEditorConstants.NORTHEAST_CLOSE:
                return "Edit NE";
            case PieceEditorConstants.SOUTHEAST_CLOSE:
                return "Edit SE";
            case PieceEditorConstants.SOUTHWEST_CLOSE:
                return "Edit SW";
            case PieceEditorConstants.NORTH_CLOSE:
                return "Edit NORTH";
            case PieceEditorConstants.EAST_CLOSE:
                return "Edit EAST";
            case PieceEditorConstants.SOUTH_CLOSE:
                return "Edit SOUTH";
            case PieceEditorConstants.WEST_CLOSE:
                return "Edit WEST";
            case PieceEditorConstants.MOVE_CLOSE:
                return "Edit";
            }

            return "";
        }

        /// <summary>
        /// The visible board area in board units. If the transform cannot be inverted, the screen
        /// rectangle comes back in device units.
        /// </summary>
        public virtual drasalix.chess.geom.Rectangle2D getCurrentArea() {
            drasalix.chess.geom.Rectangle2D screenArea;

            screenArea = new drasalix.chess.geom.Rectangle2D.Double(0.0f, 0.0f, (double)getSize().width, (double)getSize().height);

            try {
                screenArea = boardTransform.inverseTransform(screenArea);
            } catch (drasalix.chess.geom.NoninvertibleTransformException) {
            }

            return screenArea;
        }

        /// <summary>
        /// Otherwise returns the top piece under the pointer in board units, or null when there is
        /// no board, no event or no piece there.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        private AbstractPiece getEditablePiece(drasalix.chess.mouse.MouseEvent @event) {
            // A piece being created keeps the band until its editor stops creating, since its box
            // does not yet hold the pointer.
            if (mode.inCreateMode() && band.getPieceEditor() != null && band.getPieceEditor().isCreating()) {
                return (AbstractPiece)band.getEditablePiece();
            }
            if (board != null && @event != null) {
                drasalix.chess.geom.Point2D point;
                Piece piece;

                point = this.userPoint(@event);
                piece = board.getTopPieceAtPoint(point, boardTransform.getTransform());
                if (piece != null) {
                    return (AbstractPiece) piece;
                }
            }

            return null;
        }

        [com.ms.vjsharp.cor.JavaFlags(0)]
        public virtual drasalix.chess.graphics.CFont getFont() {
            return view.getFont();
        }

        public virtual drasalix.chess.graphics.CBufferedImage getImageOfCurrentDisplay() {
            return buffer.getImageOfCurrentDisplay();
        }

        /// <summary>
        /// Returns an empty PieceSet rather than null when no board is attached;
        /// getPiecesAtPlusSmallOnes below does the same.
        /// </summary>
        public virtual PieceSet getPiecesAt(drasalix.chess.geom.Point2D point) {
            if (board != null) {
                return board.getPiecesAtPoint(point, boardTransform.getTransform());
            }

            return new PieceSet();
        }

        public virtual PieceSet getPiecesAtPlusSmallOnes(drasalix.chess.geom.Point2D
 point) {
            if (board != null) {
                return board.getPiecesAtPointPlusSmallOnes(point, boardTransform.getTransform());
            }

            return new PieceSet();
        }

        /// <summary>
        /// Both getScreenArea and getScreenRectangle cover the view's current size from the origin,
        /// in device units.
        /// </summary>
        private drasalix.chess.geom.Rectangle2D getScreenArea() {
            return new drasalix.chess.geom.Rectangle2D.Double(0.0f, 0.0f, (double)getSize().width, (double)getSize().height);
        }

        public virtual drasalix.chess.geom.Rectangle getScreenRectangle() {
            drasalix.chess.geom.Rectangle rectangle;

            rectangle = new drasalix.chess.geom.Rectangle();
            rectangle.setBounds(0, 0, getSize().width, getSize().height);
            return rectangle;
        }

        /// <summary>
        /// Throws through checkBoard when no board is attached.
        /// </summary>
        public virtual PieceSet getSelection() {
            this.checkBoard();
            return board.getSelection();
        }

        [com.ms.vjsharp.cor.JavaFlags(0)]
        public virtual drasalix.chess.geom.Dimension getSize() {
            return view.getSize();
        }

        public virtual BoardTransform getTransform() {
            return boardTransform.getTransform();
        }

        [com.ms.vjsharp.cor.JavaFlags(0)]
        public virtual BoardView getView() {
            return view;
        }

        /// <summary>
        /// A decoration alone is enough to report static layers; otherwise the board is asked, and
        /// it must be attached.
        /// </summary>
        public virtual bool hasStaticLayers() {
            if (decoration != null) {
                return true;
            }

            return board.hasStaticLayers();
        }

        private bool isValid() {
            return view.isValid();
        }

        /// <summary>
        /// Asks the attached board, which must not be null.
        /// </summary>
        public virtual bool isYTopToBottom() {
            return board.isYTopToBottom();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual void mouseClicked(drasalix.chess.mouse.MouseEvent @event) {
        }

        /// <summary>
        /// The filters run in order: no press, modifier bit 4, no board, a missing or initializing
        /// buffer, and a drag that has not yet moved off the band origin.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual void mouseDragged(drasalix.chess.mouse.MouseEvent @event) {
            if (!buttonPressed) {
                return;
            }

            if ((@event.getModifiers() & 4) != 0) {
                return;
            }

            if (board == null) {
                return;
            }

            if (buffer == null || buffer.isInitializing()) {
                return;
            }

            if (!mouseDragStarted && band.isZero(@event.getPoint())) {
                return;
            }

            mouseDragStarted = true;

            // Panning restores the transform captured at press and pre-concatenates the offset
            // from the band origin to the pointer. The buffer is then shifted and the scroll bars
            // follow.
            if (mode.inPanMode()) {
                boardTransform.setTransform(handPanReference);
                drasalix.chess.geom.AffineTransform transform;

                transform = band.getTransformTo(@event.getPoint());
                boardTransform.preConcatenate(transform);
                redrawTranslate();
                configureScrollBars();
            } else {
                // In other modes the band is stretched to the pointer. Zoom mode only shows the
                // band here; the zoom happens on release.
                band.setBandToPoint(@event.getPoint());
                if (mouseDragGood || band.isSignificant() || band.inEditMode()) {
                    mouseDragGood = true;

                    if (band.isBandVisible()) {
                        drasalix.chess.graphics.CGraphics graphics;

                        graphics = buffer.startDraw();
                        band.switchOn(graphics);
                        buffer.endDraw(graphics);
                    }

                    if (mode.inZoomMode()) {
                        return;
                    }

                    if (band.inEditMode()) {
                        PieceEditor pieceEditor;

                        pieceEditor = band.getPieceEditor();
                        // Only a DRAW editor is forwarded on drag.
                        if (pieceEditor != null && pieceEditor.getEditType() == PieceEditorConstants.DRAW) 
                        {
                            drasalix.chess.geom.Rectangle2D boundingBox;

                            boundingBox = pieceEditor.getBoundingBox();
                            if (pieceEditor.mouseDragged(boardTransform.getTransform(), @event)) 
                            {
                                redrawUserUnits(boundingBox);
                                redrawUserUnits(pieceEditor.getBoundingBox());
                            }
                        }
                    } else if (mode.inRealTimeSelectMode()) {
                        drasalix.chess.geom.Rectangle2D rectangle2D;

                        rectangle2D = null;

                        try {
                            rectangle2D = boardTransform.inverseTransform(band.getRectangle());
                        } catch (drasalix.chess.geom.NoninvertibleTransformException) {
                        }

                        if (rectangle2D != null) {
                            int modifiers;
                            modifiers = @event.getModifiers();
                            if ((modifiers & 2) != 0) { 
                            } else if ((modifiers & 1) != 0) {
                                // Real-time selection updates the board as the band moves. With
                                // modifier bit 1 it adds to the selection, with bit 2 it changes
                                // nothing, and otherwise the band's pieces replace the selection.
                                board.addSelectPiecesAtRectangle(rectangle2D, boardTransform.getTransform());
                            } else {
                                board.selectPiecesAtRectangle(rectangle2D, boardTransform.getTransform());
                            }
                        }

                        // Repaints the whole view after 30 ms without marking buffer areas
                        // invalid.
                        repaintNoInval(30);
                    }
                }
            }
        }

        public virtual void mouseEntered(drasalix.chess.mouse.MouseEvent @event) {
        }

        public virtual void mouseExited(drasalix.chess.mouse.MouseEvent @event) {
        }

        public virtual bool isMouseButtonDown() {
            return buttonPressed;
        }

        /// <summary>
        /// Moves with modifier bit 4 are ignored. The edit state is updated first, searching for
        /// the piece under the pointer, and motion listeners are then told the board point.
        /// </summary>
        public virtual void mouseMoved(drasalix.chess.mouse.MouseEvent @event) {
            if ((@event.getModifiers() & 4) != 0) {
                return;
            }

            this.checkEditMode(@event, true);
            this.fireBoardViewMouseMotion(@event);
        }

        /// <summary>
        /// Runs only the hit-test form of the edit check, without telling motion listeners.
        /// </summary>
        public virtual void mouseHitTest(drasalix.chess.mouse.MouseEvent @event) {
            this.checkEditModeHitTest(@event, true);

        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual void mousePressed(drasalix.chess.mouse.MouseEvent @event) {
            buttonPressed = true;

            if ((@event.getModifiers() & 4) != 0) {
                return;
            }

            if (board == null) {
                return;
            }

            // The band is anchored at the press point, and in pan mode the current transform is
            // copied as the pan reference. Both drag flags are reset for the new gesture.
            band.setCurrent(@event.getPoint());
            if (mode.inPanMode()) {
                handPanReference = new BoardTransform(boardTransform.getTransform());
            }

            mouseDragStarted = false;
            mouseDragGood = false;

            if (mode.inEditableMode()) {
                Piece piece;

                piece = this.getEditablePiece(@event);
                band.setEditablePiece(piece);

                PieceEditor pieceEditor;

                pieceEditor = band.getPieceEditor();

                if (pieceEditor != null) {
                    drasalix.chess.geom.Rectangle2D boundingBox;
                    boundingBox = pieceEditor.getBoundingBox();
                    // As on moves, the editor's box is read before the press is forwarded, so both
                    // the old and the new box are redrawn.
                    if (pieceEditor.mousePressed(boardTransform.getTransform(), @event)) {

                        redrawUserUnits(boundingBox);
                        redrawUserUnits(pieceEditor.getBoundingBox());
                    }
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual void mouseReleased(drasalix.chess.mouse.MouseEvent @event) {
            if (!buttonPressed) {
                return;
            }

            buttonPressed = false;

            if (board == null) {
                return;
            }

            // With modifier bit 4, the view's popup gets the top selectable piece at the pointer,
            // or the top piece of any kind if there is none.
            if ((@event.getModifiers() & 4) != 0) {
                Piece topSelectablePieceAtPoint;

                drasalix.chess.geom.Point2D point;
                point = this.userPoint(@event);
                topSelectablePieceAtPoint = board.getTopSelectablePieceAtPoint(point, boardTransform.getTransform());

                if (topSelectablePieceAtPoint == null) {
                    topSelectablePieceAtPoint = board.getTopPieceAtPoint(point, boardTransform.getTransform());
                }
                view.popup(@event, topSelectablePieceAtPoint);
                return;

            }

            band.switchOff();
            PieceEditor pieceEditor;
            pieceEditor = band.getPieceEditor();
            // A release that ends an edit goes to the editor; if the editor returns false the band
            // is cleared. Once the editor has stopped creating, create mode ends before the edit
            // state is checked again.
            if (pieceEditor != null && pieceEditor.isEditing()) {
                if (pieceEditor.mouseReleased(boardTransform.getTransform(), @event)) {
                } else {
                    clearBand();
                }
                refreshTimer.catchUp();
                if (mode.inCreateMode() && !pieceEditor.isCreating()) {
                    mode.endCreateMode();
                    this.checkEditMode(@event, false);
                } else {
                    this.checkEditMode(@event, false);
                }
            } else {
                refreshTimer.catchUp();
                clearBand();
                // Without a good drag the release counts as a click. In zoom mode it zooms in by
                // 1.5 about the clicked point, for example from scale 2 to 3, and a one-shot zoom
                // mode then ends.
                if (!mouseDragGood) {
                    drasalix.chess.geom.Point2D userPoint;

                    userPoint = this.userPoint(@event);
                    if (mode.inZoomMode()) {
                        scale(1.5, 1.5);
                        centerOn(userPoint);
                        mode.endHandZoomIfOneShot();
                        return;
                    }

                    if (mode.inSelectMode()) {
                        int modifiers;
                        int clickCount;

                        modifiers = @event.getModifiers();
                        clickCount = @event.getClickCount();
                        // Modifier bit 2 toggles, bit 1 adds, and otherwise one click selects and
                        // two clicks double-click. Other click counts change nothing but still
                        // repaint.
                        if ((modifiers & 2) != 0) {
                            board.toggleSelectAndClickTopPieceAtPoint(userPoint, boardTransform.getTransform());
                        } else if ((modifiers & 1) != 0) {
                            board.addSelectAndClickTopPieceAtPoint(userPoint, boardTransform.getTransform());
                        } else if (clickCount == 1) {
                            board.selectAndClickTopPieceAtPoint(userPoint, boardTransform.getTransform());
                        } else if (clickCount == 2) {
                            board.doubleClickTopPieceAtPoint(userPoint, boardTransform.getTransform());
                        }
                        repaintNoInval(20);
                        this.checkEditMode(@event, false);
                        return;
                    }
                } else {
                    if (mouseDragStarted && mode.inZoomMode()) {
                        drasalix.chess.geom.Rectangle2D area;

                        // The band rectangle is taken in device units and mapped to board units
                        // for zoomToArea. If the transform cannot be inverted, it falls back to a
                        // fixed 1.5 zoom.
                        area = new drasalix.chess.geom.Rectangle2D.Double((double)band.getRectangle().x, (double)band.getRectangle().y, (double)band.getRectangle().width, (double)band.getRectangle().height);
                        try {
                            drasalix.chess.geom.Rectangle2D transform;

                            transform = boardTransform.inverseTransform(area);
                            zoomToArea(transform);
                        } catch (drasalix.chess.geom.NoninvertibleTransformException) {
                            scale(1.5, 1.5);
                        }
                        mode.endHandZoomIfOneShot();
                    } else if (mouseDragStarted && mode.inSelectMode()) {
                        drasalix.chess.geom.Rectangle2D rectangle2D;

                        // The band is stretched to the release point once more, so the final
                        // selection uses where the pointer ended.
                        band.setBandToPoint(@event.getPoint());
                        rectangle2D = null;

                        try {
                            rectangle2D = boardTransform.inverseTransform(band.getRectangle());
                        } catch (drasalix.chess.geom.NoninvertibleTransformException) {
                        }

                        if (rectangle2D != null) {
                            int modifiers;

                            modifiers = @event.getModifiers();
                            if ((modifiers & 2) != 0) {
                                board.toggleSelectPiecesAtRectangle(rectangle2D, boardTransform.getTransform());
                            } else if ((modifiers & 1) != 0) {
                                board.addSelectPiecesAtRectangle(rectangle2D, boardTransform.getTransform());
                            } else {
                                board.selectPiecesAtRectangle(rectangle2D, boardTransform.getTransform());
                            }
                        }
                    }
                }
                this.checkEditMode(@event, false);
            }
        }

        /// <summary>
        /// Does nothing without a board. When buffer.update reports a change, the scroll bars are
        /// rebuilt and the whole draw area is invalidated before painting. Any exception is printed
        /// and the process exits with -1.
        /// </summary>
        public virtual void paint(drasalix.chess.graphics.CGraphics graphics, bool update) {
            if (board != null) {
                try {
                    if (buffer.update()) {
                        configureScrollBars();
                        redrawRequired = true;
                        invalidAreas.clearAll();
                        invalidAreas.setMainArea(buffer.getDrawArea());
                    } 
                    doPaint(graphics, update);
                } catch (System.Exception exception) {
                    java.lang.Throwable throwable;

                    throwable = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(exception);
                    java.lang.System.@out.println(throwable.ToString());
                    try {
                        throwable.printStackTrace();
                    } catch (System.Exception printException) {
                        java.lang.Throwable printThrowable;

                        printThrowable = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(printException);
                        java.lang.System.@out.println(printThrowable.ToString());
                    }
                    java.lang.System.exit(-1);
                }
            }
        }

        /// <summary>
        /// sscaleY is the Y scale with its sign flipped when the board's Y direction is nonzero.
        /// With aspect retention on, the larger magnitude is scaled down to the smaller one about
        /// the current centre. Example: scale X 3 and scale Y 2 with Y direction 0 become
        /// scale(2/3, 1), giving X 2. The scroll bars and a full redraw follow in every case.
        /// </summary>
        public virtual void reconfigure() {
            if (board != null) {
                boardTransform.@lock();
                double scaleX;
                double scaleY;
                scaleX = boardTransform.getScaleX();
                scaleY = boardTransform.getScaleY();
                boardTransform.unlock();
                double sscaleY;
                sscaleY = scaleY * ((board.getYDirection() != 0) ? -1.0d : 1.0d);
                if (retainAspectRatio && scaleX != sscaleY) {
                    drasalix.chess.geom.Point2D centre;
                    centre = getCentre();
                    if (java.lang.Math.abs(scaleX) > java.lang.Math.abs(sscaleY)) {
                        if (sscaleY > 0.0f) {
                            boardTransform.scale(sscaleY / scaleX, 1.0d);
                        } else {
                            boardTransform.scale(-sscaleY / scaleX, -1.0f);
                        }
                    } else {
                        boardTransform.scale(1.0d, scaleX / sscaleY);
                    }
                    doCentreOn(centre);
                }

                configureScrollBars();
                redrawAll();
            }
        }

        /// <summary>
        /// Schedules a delayed repaint of a device-unit region and marks the board for redrawing.
        /// </summary>
        public virtual void redraw(int x, int y, int width, int height) {
            if (board != null) {
                redrawRequired = true;
                repaint((long)delay, x, y, width, height);
            }
        }

        /// <summary>
        /// Like redrawNoBlockAll, but also asks the mode to block until the paint is done.
        /// </summary>
        public virtual void redrawAll() {
            if (board != null) {
                redrawRequired = true;
                mode.blockTillPaint();
                repaint((long)delay);
            }
        }

        [com.ms.vjsharp.cor.JavaFlags(0)]
        public virtual void redrawNoBlockAll() {
            if (board != null) {
                redrawRequired = true;
                repaint((long)delay);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual void redrawTranslate() {
            boardTransform.@lock();
            buffer.redrawPanned(boardTransform.getTranslate());
            if (!buffer.isInitializing()) {
                redrawRequired = true;
                repaintNoInval(300);
            }
            boardTransform.unlock();
        }

        /// <summary>
        /// Maps a board-unit rectangle to device units and truncates each value to int before
        /// scheduling its redraw.
        /// </summary>
        public virtual void redrawUserUnits(drasalix.chess.geom.Rectangle2D rectangle) {
            boardTransform.@lock();
            drasalix.chess.geom.Rectangle2D rectangle2D;
            rectangle2D = boardTransform.transform(rectangle);
            redraw(com.ms.vjsharp.util.Utilities.doubleToInt(rectangle2D.getX()), com.ms.vjsharp.util.Utilities.doubleToInt(rectangle2D.getY()), com.ms.vjsharp.util.Utilities.doubleToInt(rectangle2D.getWidth()), com.ms.vjsharp.util.Utilities.doubleToInt(rectangle2D.getHeight()));
            boardTransform.unlock();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual void removeBoardViewMouseMotionListener(BoardViewListener l) {
            if (listeners != null) {
                listeners.remove(l);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual void removeBoardViewMouseMotionListener(BoardViewMouseMotionListener
         l) {
            if (mouseMotionListeners != null) {
                mouseMotionListeners.remove(l);
            }
        }

        public virtual void repaint() {
            repaint(0L);
        }

        public virtual void repaint(int x, int y, int width, int height) {
            repaint(0L, x, y, width, height);
        }

        /// <summary>
        /// Repaints the buffer's whole draw area after the given delay.
        /// </summary>
        public virtual void repaint(long timeMilliseconds) {
            drasalix.chess.geom.Rectangle drawArea;

            drawArea = buffer.getDrawArea();
            repaint(timeMilliseconds, drawArea.x, drawArea.y, drawArea.width, drawArea.height);
        }


        /// <summary>
        /// Before the constructor finishes, the request goes straight to the view. After that, the
        /// region joins the main invalid area within the draw area, and the timer repaints it grown
        /// by 5 pixels on each side. Example: (10,20,30,40) becomes (5,15,40,50).
        /// </summary>
        public virtual void repaint(long timeMilliseconds, int x, int y, int width, int
 height) {

            if(!initialized) {
                if (width > 0)
                {
                    view.realRepaint(timeMilliseconds, x, y, width, height);
                }
                else
                {
                    view.realRepaint(timeMilliseconds, x, y, width, height);
                }


            } else {
                invalidAreas.updateMainArea(x, y, width, height, buffer.getDrawArea());
                refreshTimer.repaint(timeMilliseconds, x - 5, y - 5, width + 10, height + 10);
            }
        }

        /// <summary>
        /// Both repaintNoInval forms repaint the whole view through the timer without changing
        /// invalidAreas.
        /// </summary>
        public virtual void repaintNoInval() {
            refreshTimer.repaint(0L, 0, 0, getSize().width, getSize().height);
        }

        public virtual void repaintNoInval(long timeMilliseconds) {
            refreshTimer.repaint(timeMilliseconds, 0, 0, getSize().width, getSize().height);
        }

        /// <summary>
        /// The board point at the view centre is captured before scaling and centred again
        /// afterwards, so zooming keeps that point fixed. reconfigure then enforces the aspect
        /// ratio and redraws.
        /// </summary>
        public virtual void scale(double xScale, double yScale) {
            mode.blockTillPaint();
            drasalix.chess.geom.Point2D centre;

            centre = getCentre();
            boardTransform.scale(xScale, yScale);
            doCentreOn(centre);
            reconfigure();
            repaintNoInval(20);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual void setBoard(BoardBase newBoard) {
            if (board != null) {
                board.removeListener(view);
            }

            if (newBoard != null) {
                newBoard.addListener(view);

                if (board != null) {
                    board = newBoard;
                    reconfigure();
                }
            }
            board = newBoard;

            try {
                java.lang.Thread.currentThread();
                java.lang.Thread.sleep(10);
            } catch (java.lang.InterruptedException) {
            }
        }

        public virtual void setDecoration(BoardDecoration decoration) {
            // Stores the decoration and asks for a redraw at the current translation; a null
            // decoration is allowed.
            this.decoration = decoration;
            redrawTranslate();
        }

        public virtual void setDoubleBuffering(bool value) {
            // Passes the setting to the buffer and asks for a blocking full redraw.
            buffer.setDoubleBuffering(value);
            redrawAll();
        }

        /// <summary>
        /// A no-op scale re-runs centring and reconfigure, so a change of setting takes effect at
        /// once.
        /// </summary>
        public virtual void setRetainAspectRatio(bool value) {
            if (retainAspectRatio != value) {
                retainAspectRatio = value;
                scale(1.0d, 1.0d);
            }
        }

        public virtual void setScrollable(Scrollable theScrollPanel) {
            // Stores the scroll panel and, when a board is attached, pushes the current scroll
            // values to it.
            scrollPanel = theScrollPanel;
            if (board != null) {
                configureScrollBars();
            }
        }

        /// <summary>
        /// Ignored without a board, or while configureScrollBars is feeding the panel. During a
        /// paint the values are held back until the paint ends.
        /// </summary>
        public virtual void setScrollPercentage(double percentX, double percentY) {
            if (board == null) {
                return;
            }

            if (configuringScrollBars) {
                return;
            }

            if (inPaint) {
                // During a paint the request is deferred; doPaint applies the delayed X and Y values.
                delayedPercentageX.setValue(percentX);
                delayedPercentageY.setValue(percentY);
                doSetScrollPercentageAfterPaint = true;
            } else {
                boardTransform.@lock();
                drasalix.chess.geom.Rectangle2D boardArea;
                drasalix.chess.geom.Rectangle2D area;
                double width;
                double height;

                boardArea = board.getBoardArea();
                area = boardTransform.transform(boardArea);
                width = area.getWidth();
                height = area.getHeight();

                double x;

                // The percentages are fractions of the transformed board size, clamped below at
                // zero. Example: width 800 and percent 0.25 give x 200; with left 20 the
                // translation becomes -220.
                x = width * percentX;
                if (x < 0.0f) {
                    x = 0.0f;
                }

                double y;
                y = height * percentY;
                if (y < 0.0f) {
                    y = 0.0f;
                }

                double left;
                left = boardArea.getX() * boardTransform.getScaleX();
                double top;

                top = 0.0f;
                if (boardTransform.getScaleY() >= 0.0f) {
                    top = boardArea.getY() * boardTransform.getScaleY();
                } else {
                    top = boardArea.getMaxY() * boardTransform.getScaleY();
                }

                boardTransform.unlock();
                doSetTranslationDeviceUnits(new drasalix.chess.geom.Point2D.Double(-left - x, -top - y));
                redrawTranslate();
            }
        }

        /// <summary>
        /// Both setTransform forms cancel a pending zoom-on-draw, so the given transform is not
        /// replaced at the next paint. reconfigure may still change the aspect ratio.
        /// </summary>
        public virtual void setTransform(BoardTransform transform) {
            boardTransform.setTransform(transform);
            resetZoomOnDraw = false;
            reconfigure();
        }

        public virtual void setTransform(drasalix.chess.geom.AffineTransform transform) {
            boardTransform.setTransform(new BoardTransform(transform));
            resetZoomOnDraw = false;
            reconfigure();
        }

        /// <summary>
        /// Sets the absolute device translation and shifts the buffer to match.
        /// </summary>
        public virtual void setTranslationDeviceUnits(drasalix.chess.geom.Point2D point) {
            doSetTranslationDeviceUnits(point);
            redrawTranslate();
        }

        [com.ms.vjsharp.cor.JavaFlags(0)]
        public virtual void timerRepaint(long timeMilliseconds, int x, int y, int width, int
         height) {
            view.realRepaint(timeMilliseconds, x, y, width, height);
        }

        /// <summary>
        /// Applies the translation through the transform's own translate, then reconfigures and
        /// redraws.
        /// </summary>
        public virtual void translate(drasalix.chess.geom.Point2D point) {
            boardTransform.translate(point.getX(), point.getY());
            reconfigure();
        }

        /// <summary>
        /// Maps the event position to board units. If the transform cannot be inverted, the newly
        /// created point is returned without mapping.
        /// </summary>
        private drasalix.chess.geom.Point2D userPoint(drasalix.chess.mouse.MouseEvent @event) {
            drasalix.chess.geom.Point2D point;
            drasalix.chess.geom.Point2D boardPoint;

            point = new drasalix.chess.geom.Point2D.Double((double)@event.getX(), (double)@event.getY());
            boardPoint = new drasalix.chess.geom.Point2D.Double();

            try {
                boardTransform.inverseTransform(point, boardPoint);
            } catch (drasalix.chess.geom.NoninvertibleTransformException) {
            }

            return boardPoint;
        }

        /// <summary>
        /// Builds the fit transform and shifts it by one pixel. It is applied, followed by
        /// reconfigure, only when it differs from the current transform.
        /// </summary>
        public virtual void zoomToArea(drasalix.chess.geom.Rectangle2D area) {
            BoardTransform transform;
            BoardTransform translation;

            transform = this.createZoomToAreaTransform(area, getSize());
            translation = new BoardTransform();
            translation.setToTranslation(1.0f, 1.0f);
            transform.preConcatenate(translation);
            if (!transform.Equals(boardTransform)) {
                boardTransform.setTransform(transform);
                reconfigure();
            }
        }

        /// <summary>
        /// Zooms to the board's area of interest now; nothing happens without a board.
        /// </summary>
        public virtual void zoomToAreaOfInterest() {
            if (board != null) {
                zoomToArea(board.getAreaOfInterest());
            }
        }

        /// <summary>
        /// Only sets the flag; the zoom and the boardViewStart notifications happen in the next
        /// doPaint.
        /// </summary>
        public virtual void zoomToAreaOfInterestOnDraw() {
            resetZoomOnDraw = true;
        }

        [com.ms.vjsharp.cor.JavaFlags(4227077)]
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        public virtual object MemberwiseClone() {
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }

        [com.ms.vjsharp.cor.JavaFlags(4227073)]
        public override string ToString() {
            return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
        }
    }
}
