/*
 * Wraps a BoardComponent as a board view. Display, cursor and mouse-listener calls pass straight
 * to the component, while board, zoom, transform and painting work goes to a BoardViewBase, and
 * mode changes go to a BoardViewMode. Construction builds the mode first. initialize then
 * registers the view as its own mouse listener, blocks until the first paint, and creates the
 * popup menu and the base, after which the mode is given that base. Board change notifications
 * first have the base reconfigure the affected pieces, then are forwarded to the component's inner
 * component as a BoardListener. dispose clears the base, popup menu and mode; repaint, update and
 * paint check for that, while most other delegating methods do not.
 */
using System;
using drasalix.chess.graphics;
using drasalix.chess.@base;
using drasalix.chess.mouse;
using drasalix.chess.geom;


namespace drasalix.chess
{
	
	public class BoardView:BoardListener, ScrollPanelListener, MouseListener, MouseMotionListener, java.awt.@event.ActionListener
	{
		/// <summary>
		/// The wrapped component, where every display, cursor and listener call ends up; it is the
		/// only one of the four public fields that dispose leaves set.
		/// </summary>
		public BoardComponent component = null;
		
		/// <summary>
		/// Created in initialize and set to null by dispose; methods that call it without a null
		/// check throw a NullReferenceException after dispose.
		/// </summary>
		public drasalix.chess.@base.BoardViewBase @base = null;

		/// <summary>
		/// Receives actionPerformed and popup calls; it is created in initialize with this view and
		/// cleared by dispose.
		/// </summary>
		public BoardViewPopupMenu popupMenu = null;

		/// <summary>
		/// Must exist before initialize runs, since initialize blocks painting through it and hands
		/// it to the new base.
		/// </summary>
		public BoardViewMode mode = null;
		
		/// <summary>
		/// The component is assigned first because getComponent, used here to give the cursor
		/// manager its component, just returns this field.
		/// </summary>
		public BoardView(BoardComponent component)
		{
			this.component = component;
			component.setDoubleBuffered(false);
			drasalix.chess.CursorManager cursorManager = new BoardCursorManager();
			cursorManager.setComponent(getComponent());
			mode = new drasalix.chess.@base.BoardViewMode(cursorManager);
			
			// initialize needs mode to be built already, and it creates the base, so mode.setBase
			// can only follow it.
			this.initialize();
			mode.setBase(this.@base);
		}
		
		/// <summary>
		/// Same setup as the other constructor, but the caller's cursor manager is used as given
		/// instead of a new BoardCursorManager bound to this component.
		/// </summary>
		public BoardView(BoardComponent component, drasalix.chess.CursorManager cursorManager)
		{
			this.component = component;
			component.setDoubleBuffered(false);
			mode = new drasalix.chess.@base.BoardViewMode(cursorManager);
			
			this.initialize();
			mode.setBase(this.@base);
		}
		
		/// <summary>
		/// This accessor and the ones below it, through addMouseMotionListener, pass straight to
		/// the wrapped component without using the base or the mode.
		/// </summary>
		public virtual bool isWindow()
		{
			return component.isWindow();
		}

		public virtual drasalix.chess.graphics.CColor getBackground()
		{
			return component.getBackground();
		}
		
        public virtual void  setBackground(drasalix.chess.graphics.CColor value)
		{
			component.setBackground(value);
		}
		
		public virtual drasalix.chess.geom.Dimension getSize()
		{
			return component.getSize();
		}
		
		public virtual bool isValid()
		{
			return component.isValid();
		}
		
		public virtual drasalix.chess.graphics.CGraphics getGraphics()
		{
			return component.getGraphics();
		}
		
		public virtual BoardComponent getParent()
		{
			return component.getParent();
		}
		
		public virtual drasalix.chess.graphics.CBufferedImage createImage(int w, int h)
		{
			return component.createImage(w, h);
		}
		
		public virtual drasalix.chess.graphics.CFont getFont()
		{
			return component.getFont();
		}
		
		public virtual BoardComponent getComponent()
		{
			return component;
		}
		
        public virtual void  setCursor(drasalix.chess.graphics.CCursor cursor)
		{
			component.setCursor(cursor);
		}
		
        public virtual drasalix.chess.graphics.CCursor getCursor()
		{
			return component.getCursor();
		}
		
		public virtual void  add(drasalix.chess.graphics.CPopupMenu popupMenu)
		{
			component.add(popupMenu);
		}
		
		public virtual void  remove(drasalix.chess.graphics.CPopupMenu popupMenu)
		{
			component.remove(popupMenu);
		}
		
        public virtual void  setDoubleBuffered(bool value)
		{
			component.setDoubleBuffered(value);
		}
		
        public virtual void removeMouseListener(drasalix.chess.mouse.MouseListener listener)
		{
			component.removeMouseListener(listener);
		}
		
        public virtual void  removeMouseMotionListener(drasalix.chess.mouse.MouseMotionListener listener)
		{
			component.removeMouseMotionListener(listener);
		}
		
        public virtual void addMouseListener(drasalix.chess.mouse.MouseListener listener)
		{
			component.addMouseListener(listener);
		}
		
        public virtual void  addMouseMotionListener(drasalix.chess.mouse.MouseMotionListener listener)
		{
			component.addMouseMotionListener(listener);
		}
		
		/// <summary>
		/// Menu actions are handled by the popup menu; this throws once dispose has set it to null.
		/// </summary>
		public virtual void actionPerformed(java.awt.@event.ActionEvent @event)
		{
			popupMenu.actionPerformed(@event);
		}
		
		public virtual void  addBoardViewListener(BoardViewListener l)
		{
			@base.addBoardViewListener(l);
		}

		public virtual void  addBoardViewMouseMotionListener(BoardViewMouseMotionListener l)
		{
			@base.addBoardViewMouseMotionListener(l);
		}

		/// <summary>
		/// The block set here and in initialize is released at the end of paint.
		/// </summary>
		public virtual void  blockTillPaint()
		{
			mode.blockTillPaint();
		}
		
		/// <summary>
		/// Casts the component's inner component; if that object is not a BoardListener the cast
		/// throws InvalidCastException, and every forwarding notification below goes through it.
		/// </summary>
		private BoardListener boardListener()
		{
			return (BoardListener) (getComponent().getComponent());
		}
		
        /// <summary>
        /// This and the other single-piece and piece-set notifications keep the same order: the
        /// base reconfigures the affected pieces first, then the event goes to the inner
        /// BoardListener.
        /// </summary>
        public virtual void  boardAddPiece(Piece pieceObject)
		{
			@base.boardReconfigurePiece(pieceObject);
			boardListener().boardAddPiece(pieceObject);
		}
		
        public virtual void  boardAddPieces(PieceSet set)
		{
			@base.boardReconfigurePieces(set);
			boardListener().boardAddPieces(set);
		}
		
        /// <summary>
        /// Blocks through the mode rather than the base before forwarding.
        /// </summary>
        public virtual void  boardBlockTillPaint()
		{
			mode.blockTillPaint();
			boardListener().boardBlockTillPaint();
		}
		
        public virtual void  boardCatchupNow()
		{
			@base.boardCatchupNow();
			boardListener().boardCatchupNow();
		}
		
        public virtual void  boardDeselectPiece(Piece pieceObject)
		{
			@base.boardReconfigurePiece(pieceObject);
			boardListener().boardDeselectPiece(pieceObject);
		}
		
        public virtual void  boardDeselectPieces(PieceSet set)
		{
			@base.boardReconfigurePieces(set);
			boardListener().boardDeselectPieces(set);
		}
		
        public virtual void  boardHidePiece(Piece pieceObject)
		{
			@base.boardReconfigurePiece(pieceObject);
			boardListener().boardHidePiece(pieceObject);
		}
		
        public virtual void  boardHidePieces(PieceSet set)
		{
			@base.boardReconfigurePieces(set);
			boardListener().boardHidePieces(set);
		}

		public virtual void  boardReconfigure()
		{
			@base.boardReconfigure();
			boardListener().boardReconfigure();
		}

		public virtual void  boardRemovePiece(Piece pieceObject)
		{
			@base.boardReconfigurePiece(pieceObject);
			boardListener().boardRemovePiece(pieceObject);
		}
		
        public virtual void  boardRemovePieces(PieceSet set)
		{
			@base.boardReconfigurePieces(set);
			boardListener().boardRemovePieces(set);
		}
		
        public virtual void  boardRestartListening()
		{
			@base.boardRestartListening();
			boardListener().boardRestartListening();
		}
		
        public virtual void  boardSelectPiece(Piece pieceObject)
		{
			@base.boardReconfigurePiece(pieceObject);
			boardListener().boardSelectPiece(pieceObject);
		}
		
        public virtual void  boardSelectPieces(PieceSet set)
		{
			@base.boardReconfigurePieces(set);
			boardListener().boardSelectPieces(set);
		}
		
        public virtual void  boardShowPiece(Piece pieceObject)
		{
			@base.boardReconfigurePiece(pieceObject);
			boardListener().boardShowPiece(pieceObject);
		}
		
        public virtual void  boardShowPieces(PieceSet set)
		{
			@base.boardReconfigurePieces(set);
			boardListener().boardShowPieces(set);
		}
		
        public virtual void  boardSuspendListening()
		{
			@base.boardSuspendListening();
			boardListener().boardSuspendListening();
		}
		
        /// <summary>
        /// The base resumes listening, but unlike the other notifications this one is not forwarded
        /// to the inner BoardListener.
        /// </summary>
        public virtual void  boardUnsuspendListening()
		{
			@base.boardUnsuspendListening();
		}
		
		/// <summary>
		/// The center spellings forward to the centre ones, so overriding centreOn also changes
		/// centerOn.
		/// </summary>
		public virtual void  centerOn(Point2D center)
		{
			centreOn(center);
		}
		
		public virtual void  centerOnAreaOfInterest()
		{
			centreOnAreaOfInterest();
		}
		
		public virtual void  centreOn(Point2D centre)
		{
			@base.centreOn(centre);
		}
		
		public virtual void  centreOnAreaOfInterest()
		{
			// The area-of-interest centre is built as a Point2D.Float, so its double coordinates
			// are narrowed to float before centring.
			Board board = getBoard();
			centreOn(new Point2D.Float((float) board.getAreaOfInterest().getCenterX(), (float) 
			                                                                                   board.getAreaOfInterest().getCenterY()));
		}
		
		/// <summary>
		/// Disposes and clears the base and resets cursor and background to null. After this,
		/// repaint, update and paint do nothing, while calls that go through the mode, base or
		/// popup menu throw a NullReferenceException.
		/// </summary>
		public virtual void  dispose()
		{
			@base.dispose();
			@base = null;
			this.setCursor(null);
			this.setBackground(null);
            // Removes this view from its component, undoing the registration made in initialize.
            this.removeMouseListener(this); 
            this.removeMouseMotionListener(this);
			popupMenu = null;
			mode = null;
		}

		public virtual void  endAllModes()
		{
			mode.endAllModes();
		}
		
		public virtual void  endCreateMode()
		{
			mode.endCreateMode();
		}
		
		public virtual void  endHandZoom()
		{
			mode.endHandZoom();
		}
		
		public virtual void  enterCreateMode()
		{
			mode.enterCreateMode();
		}
		
        public virtual void  enterMode(int modeType)
		{
			mode.enterMode(modeType);
		}
		
		public virtual void  enterSelectMode()
		{
			mode.enterSelectMode();
		}
		
		public virtual Board getBoard()
		{
			return @base.getBoard();
		}
		
        /// <summary>
        /// getCenter and getCentre make the same call on the base.
        /// </summary>
        public virtual Point2D getCenter()
		{
			return @base.getCentre();
		}
		
        public virtual Point2D getCentre()
		{
			return @base.getCentre();
		}
		
        public virtual Rectangle2D getCurrentArea()
		{
			return @base.getCurrentArea();
		}
		
		public virtual drasalix.chess.graphics.CBufferedImage getImageOfCurrentDisplay()
		{
			return @base.getImageOfCurrentDisplay();
		}
		
		
		
		/// <summary> Return a rectangle representing the part of the image that will be visible
		/// on screen at present.  That will be the entire bounds of this component, if
		/// no scrollpane is in effect, but will be a smaller rectangle if scrolling is
		/// occurring.
		/// </summary>
		public virtual drasalix.chess.geom.Rectangle getScreenRectangle()
		{	
			// The rectangle always starts at 0,0 and takes the component's current size, read once
			// for each dimension; a 400 by 300 component gives (0, 0, 400, 300).
			drasalix.chess.geom.Rectangle bounds = new drasalix.chess.geom.Rectangle();
			bounds.setBounds(0, 0, getSize().width, getSize().height);	
			return bounds;
		}
		
		public virtual PieceSet getSelection()
		{
			return @base.getSelection();
		}
		
		public virtual BoardTransform getTransform()
		{
			return @base.getTransform();
		}
		
		public virtual void  handZoom()
		{
			mode.handZoom();
		}
		
		public virtual bool hasStaticLayers()
		{
			return @base.hasStaticLayers();
		}
		
		/// <summary>
		/// Order matters: mode must already exist because blockTillPaint and the base constructor
		/// use it, and the base is created last, after the popup menu.
		/// </summary>
		private void  initialize()
		{
			this.setBackground(drasalix.chess.graphics.CColor.white);   
			// Registers this view as both mouse and motion listener on its own component, so
			// events come back to the mouse methods below.
			this.addMouseListener(this); 
			this.addMouseMotionListener(this);
			// Painting stays blocked until the first paint call releases it.
			this.blockTillPaint();
			popupMenu = new drasalix.chess.@base.BoardViewPopupMenu(this);
			@base = new drasalix.chess.@base.BoardViewBase(this, mode);
            
		}
		
		/// <summary>
		/// Clicks, enters and exits are ignored; only press, release, move and drag events reach
		/// the base.
		/// </summary>
		public virtual void mouseClicked(MouseEvent mouseEvent)
		{
		}
		
		public virtual void mouseDragged(MouseEvent mouseEvent)
		{
			@base.mouseDragged(mouseEvent);
		}
		
		public virtual void mouseEntered(MouseEvent mouseEvent)
		{
		}
		
		public virtual void mouseExited(MouseEvent mouseEvent)
		{
		}
		
		public virtual void mouseMoved(MouseEvent mouseEvent)
		{
			@base.mouseMoved(mouseEvent);
		}
		
		/// <summary>
		/// Not part of the listener interfaces; it only passes the event to the base's hit test.
		/// </summary>
		public virtual void mouseHitTest(MouseEvent mouseEvent)
		{
			@base.mouseHitTest(mouseEvent);
		}
		
		public virtual bool isMouseButtonDown()
		{
			return @base.isMouseButtonDown();
		}
		
		public virtual void  mousePressed(MouseEvent mouseEvent)
		{
			@base.mousePressed(mouseEvent);
		}
		
		public virtual void  mouseReleased(MouseEvent mouseEvent)
		{
			@base.mouseReleased(mouseEvent);
		}
		
		public virtual void  paint(drasalix.chess.graphics.CGraphics graphics)
		{	
			// As in repaint, a disposed view paints nothing.
			if (@base == null)
				return;
			// paint passes false and update passes true as the second argument, and only paint
			// releases the painting block.
			@base.paint(graphics, false);
			mode.releaseBlockTillPaint();
		}
		
        public virtual void  popup(MouseEvent mouseEvent, Piece topPiece)
		{
			popupMenu.popup(mouseEvent, topPiece);
		}
		
		/// <summary>
		/// Goes to the component directly, skipping the base and its null check.
		/// </summary>
		public virtual void  realRepaint(long timeMilliseconds, int x, int y, int width, int height)
		{
			component.repaint(timeMilliseconds, x, y, width, height);
		}
		
		public virtual void  removeBoardViewMouseMotionListener(BoardViewListener l)
		{
			@base.removeBoardViewMouseMotionListener(l);
		}
		
		public virtual void  removeBoardViewMouseMotionListener(BoardViewMouseMotionListener l)
		{
			@base.removeBoardViewMouseMotionListener(l);
		}
		
		/// <summary>
		/// Both short repaint overloads use a delay of 0 and end in the base's repaint.
		/// </summary>
		public virtual void  repaint()
		{
			repaint(0L);
		}
		
		public virtual void  repaint(int x, int y, int width, int height)
		{
			repaint(0L, x, y, width, height);
		}
		
        public virtual void  repaint(long timeMilliseconds)
		{
			// Don't do anything if our board has been disposed.
			if (@base != null)
				@base.repaint(timeMilliseconds);
		}
		
		public virtual void  repaint(long timeMilliseconds, int x, int y, int width, int height)
		{
			if (@base != null)
				@base.repaint(timeMilliseconds, x, y, width, height);
		}
		
		/// <summary>
		/// A single amount scales both axes equally, so scale(2) is scale(2, 2).
		/// </summary>
		public virtual void  scale(double scaleAmount)
		{
			scale(scaleAmount, scaleAmount);
		}
		
		public virtual void  scale(double xScale, double yScale)
		{
			@base.scale(xScale, yScale);
		}
		
		/// <summary>
		/// The base receives the board's own base object rather than the Board itself, so a null
		/// board throws here.
		/// </summary>
		public virtual void  setBoard(Board newBoard)
		{
			@base.setBoard(newBoard.getBase());
		}
		
		public virtual void  setDecoration(BoardDecoration decoration)
		{
			@base.setDecoration(decoration);
		}
		
		public virtual void  setDoubleBuffering(bool value)
		{
			@base.setDoubleBuffering(value);
		}

		public virtual void  setFont(drasalix.chess.graphics.CFont value)
		{
			// The font is stored on the component; once there is a base, a different font also
			// reconfigures it.
			bool changed = ((object) getFont() != (object) value) || !getFont().Equals(value);
			// Because the reference test comes first and || short-circuits, a different font
			// object counts as changed even when Equals would call it equal; the font is stored
			// before the base reconfigures.
			component.setFont(value);
			if (@base != null && changed)
				@base.reconfigure();
		}

		public virtual void  setHandPanning(bool onOff)
		{
			mode.setHandPanning(onOff);
		}
		
		public virtual void  setOneShotZoom(bool value)
		{
			mode.setOneShotZoom(value);
		}
		
		public virtual void  setRealTimeSelect(bool value)
		{
			mode.setRealTimeSelect(value);
		}
		
		public virtual void  setRetainAspectRatio(bool value)
		{
			@base.setRetainAspectRatio(value);
		}
		
		public virtual void  setScrollable(Scrollable theScrollPanel)
		{
			@base.setScrollable(theScrollPanel);
		}
		
		public virtual void  setScrollPercentage(double percentX, double percentY)
		{
			@base.setScrollPercentage(percentX, percentY);
		}
		
		public virtual void  setTransform(BoardTransform transform)
		{
			@base.setTransform(transform);
		}
		
		public virtual void  setTransform(AffineTransform transform)
		{
			@base.setTransform(transform);
		}
		
		/// <summary>
		/// Sets the translation in device units, then asks the base to redraw for it; translate,
		/// below, leaves the whole step to the base.
		/// </summary>
		public virtual void  setTranslationDeviceUnits(Point2D point)
		{
			@base.doSetTranslationDeviceUnits(point);
			@base.redrawTranslate();
		}
		
		public virtual void  translate(Point2D point)
		{
			@base.translate(point);
		}
		
		/// <summary>
		/// Unlike paint, this does not release the painting block.
		/// </summary>
		public virtual void  update(drasalix.chess.graphics.CGraphics graphics)
		{
			if (@base != null)
				@base.paint(graphics, true);
		}
		
		public virtual void  zoomToArea(Rectangle2D area)
		{
			@base.zoomToArea(area);
		}
		
		public virtual void  zoomToAreaOfInterest()
		{
			@base.zoomToAreaOfInterest();
		}
		
		public virtual void  zoomToAreaOfInterestOnDraw()
		{
			@base.zoomToAreaOfInterestOnDraw();
		}
	}
}
