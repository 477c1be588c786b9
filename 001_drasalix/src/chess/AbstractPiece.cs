/*
 * Implements the shared state and default behaviour for a drawable piece that lives on one
 * BoardLayer. It tracks its own hidden, selectable and selected flags and combines them with the
 * layer's flags. It reports state changes to the layer through its inform methods, and forwards
 * layer-wide queries such as fonts, codes, popup menu and editor class to the layer. Subclasses
 * supply draw and may override the default hit-testing, which accepts any point.
 */
namespace drasalix.chess
{
    [com.ms.vjsharp.cor.JavaInterfaces("1;drasalix/chess/DrawablePiece;")]
    public abstract class AbstractPiece : DrawablePiece
    {
        /// <summary>
        /// Owning layer, set through setBoardLayer; most forwarding members dereference it without
        /// a null check, so they need the piece to be attached.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public BoardLayer boardLayer;
        /// <summary>
        /// The piece's own hidden flag only; isHidden and isVisible also consult the layer's flag.
        /// </summary>
        private bool hidden;
        private bool selectable;
        private bool selected;
        private drasalix.chess.geom.Rectangle2D boundingBox;
        public abstract void draw(BoardContext context, drasalix.chess.geom.Rectangle2D bounds);

        public virtual void addSubSelectionAtPoint(PieceSet objectsSoFar, drasalix.chess.geom.Point2D point, BoardTransform transform)
        {
        }

        public virtual void addSubSelectionAtRectangle(PieceSet objectsSoFar, drasalix.chess.geom.Rectangle2D rubberBand, BoardTransform transform)
        {
        }
        public virtual void click()
        {
        }
        public virtual void deselect()
        {
            // Idempotent: the layer is told only when the flag actually changes, so repeated calls
            // send no duplicate notifications.
            if (selected) { selected = false; boardLayer.informDeselect(this); }
        }

        public virtual bool doesPointSelect(drasalix.chess.geom.Point2D point)
        {
            // Default hit test accepts any point; subclasses narrow it.
            return true;
        }

        public virtual bool doesPointSelect(drasalix.chess.geom.Point2D point, drasalix.chess.geom.Rectangle2D bounds)
        {
            return doesPointSelect(point);
        }

        public virtual bool doesRectangleSelect(drasalix.chess.geom.Rectangle2D rubberBand)
        {
            drasalix.chess.geom.Rectangle2D boundingBox = getBoundingBox();
            // A rubber band selects the piece only when it fully encloses the bounding box;
            // partial overlap is not enough.
            return rubberBand.contains(boundingBox);
        }

        public virtual bool doesRectangleSelect(drasalix.chess.geom.Rectangle2D rubberBand, drasalix.chess.geom.Rectangle2D bounds)
        {
            return rubberBand.contains(bounds);
        }
        public virtual void doubleClick()
        {
        }

        public virtual void drawBackground(BoardContext context, drasalix.chess.geom.Rectangle2D bounds)
        {
        }

        public virtual void drawSelected(BoardContext context, drasalix.chess.geom.Rectangle2D bounds)
        {
            // By default a selected piece looks the same as an unselected one.
            draw(context, bounds);
        }

        public virtual int getBestMaximumFontSize()
        {
            return boardLayer.getBestMaximumFontSize();
        }

        public virtual int getBestMinimumFontSize()
        {
            return boardLayer.getBestMinimumFontSize();
        }

        public virtual BoardLayer getBoardLayer()
        {
            return boardLayer;
        }

        public virtual drasalix.chess.geom.Rectangle2D getBoundingBox()
        {
            return boundingBox;
        }

        public virtual object getData()
        {
            return null;
        }

        public virtual drasalix.chess.geom.Rectangle2D getDrawBoundsWithAdditional(BoardTransform transform)
        {
            return boardLayer.getDrawBoundsWithAdditional(this, transform);
        }

        public virtual drasalix.chess.geom.Rectangle2D getDrawDeviceUnitsBounds(BoardTransform transform)
        {
            return boardLayer.getDrawDeviceUnitsBounds(getBoundingBox(), transform);
        }

        public virtual PieceEditor getEditor()
        {
            return null;
        }

        public virtual java.lang.Class getEditorClass()
        {
            return boardLayer.getEditorClass();
        }

        public virtual string getLayerCode()
        {
            return boardLayer.getCode();
        }

        public virtual object getLayerData()
        {
            return boardLayer.getData();
        }

        public virtual drasalix.chess.tree.TreeNode getLayerTreeNode()
        {
            return boardLayer.getTreeNode();
        }

        public virtual int getLayerType()
        {
            return boardLayer.getType();
        }

        public virtual drasalix.chess.graphics.CPopupMenu getPopupMenu()
        {
            return boardLayer.getPopupMenu();
        }

        public virtual string getStatus()
        {
            return null;
        }

        public virtual string getTip()
        {
            return null;
        }

        public virtual void hide()
        {
            // Returning early keeps a second hide from re-notifying the layer.
            if (hidden) return;
            hidden = true;
            // A detached piece still records the flag, so it stays hidden once attached.
            if (boardLayer == null) return;
            boardLayer.informHide(this);
        }

        public virtual double howCloseIsPoint(drasalix.chess.geom.Point2D point)
        {
            // A value of -1.0 is returned by default; the overloads with a transform and bounds
            // fall through to this one unless a subclass overrides them.
            return -1.0;
        }

        public virtual double howCloseIsPoint(drasalix.chess.geom.Point2D point, BoardTransform transform)
        {
            return howCloseIsPoint(point);
        }

        public virtual double howCloseIsPoint(drasalix.chess.geom.Point2D point, drasalix.chess.geom.Rectangle2D bounds, BoardTransform transform)
        {
            return howCloseIsPoint(point, transform);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual bool isBackgroundHidden() => boardLayer.isBackgroundHidden();
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual bool isBackgroundShown() => boardLayer.isBackgroundShown();
        public virtual bool getHit() => getBoardLayer().getBoard().getHit();
        public virtual bool isEditable() => getEditor() != null;
        /// <summary>
        /// Hidden if either the piece or its layer is hidden; for example, a piece whose own flag
        /// is false is still hidden when its layer is.
        /// </summary>
        public virtual bool isHidden() => (hidden == false && boardLayer.isHidden() == false) ? false : true;
        /// <summary>
        /// Selectable only when both the piece and its layer allow it.
        /// </summary>
        public virtual bool isSelectable() => (selectable == false || boardLayer.isSelectable() == false) ? false : true;
        public virtual bool isSelected() => selected;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual bool isTextHidden() => boardLayer.isTextHidden();
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual bool isTextShown() => boardLayer.isTextShown();
        /// <summary>
        /// The exact negation of isHidden, with the same two flags.
        /// </summary>
        public virtual bool isVisible() => (hidden == true || boardLayer.isHidden() == true) ? false : true;
        public virtual void popupAction(string actionCommand)
        {
        }

        [com.ms.vjsharp.cor.JavaFlags(4)]
        public virtual void redraw() => setBoundingBox(boundingBox);
        /// <summary>
        /// Clears the hidden flag directly, bypassing show, so the layer receives no informShow.
        /// </summary>
        public virtual void release() => hidden = false;

        public virtual void select()
        {
            if (selected) return;
            selected = true;
            // Needs an attached layer, unlike hide and show, which tolerate a null layer.
            boardLayer.informSelect(this);
        }
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;drasalix/chess/BoardException;")]
        public virtual void setBoardLayer(BoardLayer value)
        {
            // Re-attaching to the same layer, or detaching by passing null, is allowed; only a
            // switch from one non-null layer to another throws.
            if ((value != null && boardLayer != null))
                if (boardLayer != value)
                    throw new BoardException("The object is already attached to another board layer");
            boardLayer = value;
        }

        public virtual void setBoundingBox(drasalix.chess.geom.Rectangle2D bounds)
        {
            // Before attachment there is nobody to reconfigure, so the box is just stored.
            if (boardLayer == null) { boundingBox = bounds; return; }
            // A visible piece is hidden around the change with listener notification suspended.
            // The layer then reconfigures it with the new box, and notification resumes through
            // informListeners after show. An already hidden piece is only reconfigured and stays
            // hidden.
            bool wasHidden = isHidden();
            if (!wasHidden) { boardLayer.suspendInformingListeners(); hide(); }
            boundingBox = bounds;
            boardLayer.reconfigurePiece(this);
            if (!wasHidden) { show(); boardLayer.informListeners(); }
        }
        public virtual void setSelectable(bool value) => selectable = value;
        public virtual void show()
        {
            if (!hidden) return;
            hidden = false;
            // As in hide, a piece with no layer yet has nobody to tell.
            if (boardLayer == null) return;
            boardLayer.informShow(this);
        }
        /// <summary>
        /// Sets the flag without informing the layer, the counterpart of release.
        /// </summary>
        public virtual void suspend() => hidden = true;
        public virtual void toggleSelect()
        {
            if (isSelected()) deselect(); else select();
        }
        public AbstractPiece()
        {
            hidden = false;
            // Pieces start visible, selectable and unselected.
            selectable = true;
            selected = false;
        }
        [com.ms.vjsharp.cor.JavaFlags(4227077)]
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        public virtual object MemberwiseClone()
        {
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }
        [com.ms.vjsharp.cor.JavaFlags(4227073)]
        public override string ToString() => com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
    }
}
