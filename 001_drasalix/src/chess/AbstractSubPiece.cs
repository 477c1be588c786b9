/*
 * Wraps a parent Piece so that part of it can act as a piece of its own. Most queries and actions,
 * such as bounds, layer, data, visibility and popup handling, are forwarded to the parent. Hide
 * and show are no-ops, and status, tip and editor are empty. Subclasses implement selection and
 * report it through informSelect and informDeselect, which pass the sub-piece itself, not the
 * parent, to the parent's layer.
 */
namespace drasalix.chess
{
    [com.ms.vjsharp.cor.JavaInterfaces("1;drasalix/chess/Piece;")]
    public abstract class AbstractSubPiece : Piece
    {
        /// <summary>
        /// Parent that receives the forwarded calls; the parameterless constructor leaves it null,
        /// and every forwarding member then needs it set.
        /// </summary>
        private Piece piece;
        public abstract void deselect();
        public abstract void select();
        public abstract void toggleSelect();
        [com.ms.vjsharp.cor.JavaFlags(0)]
        public AbstractSubPiece()
        {
        }
        public AbstractSubPiece(Piece piece) => this.piece = piece;

        public virtual void click() => piece.click();

        public virtual void doubleClick() => piece.doubleClick();

        public virtual BoardLayer getBoardLayer() => piece.getBoardLayer();

        public virtual drasalix.chess.geom.Rectangle2D getBoundingBox() => piece.getBoundingBox();

        public virtual object getData() => piece.getData();

        public virtual drasalix.chess.geom.Rectangle2D getDrawBoundsWithAdditional(BoardTransform transform) => piece.getDrawBoundsWithAdditional(transform);

        /// <summary>
        /// A sub-piece never has an editor, matching isEditable returning false.
        /// </summary>
        public virtual PieceEditor getEditor() => null;

        public virtual string getLayerCode() => piece.getLayerCode();

        public virtual object getLayerData() => piece.getLayerData();

        public virtual int getLayerType() => piece.getLayerType();
        [com.ms.vjsharp.cor.JavaFlags(0)]
        public virtual Piece getPiece() => piece;

        public virtual drasalix.chess.graphics.CPopupMenu getPopupMenu() => piece.getPopupMenu();

        public virtual string getStatus() => null;

        public virtual string getTip() => null;

        /// <summary>
        /// Visibility is governed by the parent; isHidden and isVisible read the parent's state, so
        /// hiding a sub-piece alone has no effect.
        /// </summary>
        public virtual void hide() { }
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public virtual void informDeselect() => getBoardLayer().informDeselect(this);
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public virtual void informSelect() => getBoardLayer().informSelect(this);
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual bool isBackgroundHidden() => piece.isBackgroundHidden();
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual bool isBackgroundShown() => piece.isBackgroundShown();

        public virtual bool isEditable() => false;
        public virtual bool isHidden() => piece.isHidden();
        public virtual bool isSelectable() => piece.isSelectable();
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual bool isTextHidden() => piece.isTextHidden();
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual bool isTextShown() => piece.isTextShown();
        public virtual bool isVisible() => piece.isVisible();
        public virtual void popupAction(string actionCommand) => piece.popupAction(actionCommand);
        /// <summary>
        /// Changes the parent's flag, so it affects the parent and every sub-piece that wraps it.
        /// </summary>
        public virtual void setSelectable(bool value) => piece.setSelectable(value);

        public virtual void show() { }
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
