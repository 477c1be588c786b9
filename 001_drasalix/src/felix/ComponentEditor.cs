/*
 * Moves a ComponentPiece with the mouse. A press stores the pointer position and the piece's
 * location, clears the board selection and selects the piece. Each drag and the release move the
 * piece to its starting location plus the pointer offset, and the release then calls
 * updateConnections. isCloseEnough always returns MOVE_CLOSE, so this editor only moves the piece.
 */
namespace drasalix.felix {
	public class ComponentEditor: drasalix.chess.PieceEditor {
		private ComponentPiece componentPiece;
		private bool moveOnly;
		private int pressedX;
		private int pressedY;
		private int initialX;
		private int initialY;
		public ComponentEditor(ComponentPiece componentPiece):
			base() {
			moveOnly = true;
			this.componentPiece = componentPiece;
		}
		public virtual void create() {
		}
		public virtual void drawSelected(drasalix.chess.BoardContext context, drasalix.chess.geom.Rectangle2D bounds) {
		}
		public virtual drasalix.chess.geom.Rectangle2D getBoundingBox() {
			componentPiece.getBoardLayer().getAdditionalTransform();
			return componentPiece.getBoundingBox();
		}
		public virtual drasalix.chess.PieceEditor getEditor() {
			return this;
		}
		public virtual drasalix.chess.geom.Point2D getEditPoint1() {
			return null;
		}
		public virtual drasalix.chess.geom.Point2D getEditPoint2() {
			return null;
		}
		public virtual int getEditType() {
			return drasalix.chess.PieceEditorConstants.DRAW;
		}
		public virtual bool getMoveOnly() {
			return moveOnly;
		}
		public virtual drasalix.chess.geom.Shape getMoveShape() {
			// The area used for moving is the piece's whole bounding box.
			return getBoundingBox();
		}
		public virtual int isCloseEnough(drasalix.chess.BoardTransform transform, drasalix.chess.mouse.MouseEvent mouseEvent) {
			return drasalix.chess.PieceEditorConstants.MOVE_CLOSE;
		}
		public virtual bool isCreating() {
			return false;
		}
		public virtual bool isEditable() {
			return true;
		}
		public virtual bool isEditing() {
			return true;
		}
		public virtual bool mouseDragged(drasalix.chess.BoardTransform transform, drasalix.chess.mouse.MouseEvent mouseEvent) {
			int deltaX = mouseEvent.getX() - pressedX;
			int deltaY = mouseEvent.getY() - pressedY;
			// For example, a piece at (50,40) pressed at (200,100) and dragged to (215,90) moves
			// to (65,30).
			componentPiece.dragToLocation(initialX + deltaX, initialY + deltaY);
			return true;
		}
		public virtual bool mouseMoved(drasalix.chess.BoardTransform transform, drasalix.chess.mouse.MouseEvent mouseEvent) {
			return false;
		}
		public virtual bool mousePressed(drasalix.chess.BoardTransform transform, drasalix.chess.mouse.MouseEvent mouseEvent) {
			pressedX = mouseEvent.getX();
			pressedY = mouseEvent.getY();
			// The starting location is stored so that every drag is measured against one fixed
			// origin instead of adding up small steps.
			initialX = componentPiece.getLocation().x;
			initialY = componentPiece.getLocation().y;
			componentPiece.getFelixEditor().getBoard().clearSelection();
			componentPiece.select();
			return false;
		}
		public virtual bool mouseReleased(drasalix.chess.BoardTransform transform, drasalix.chess.mouse.MouseEvent mouseEvent) {
			int deltaX = mouseEvent.getX() - pressedX;
			int deltaY = mouseEvent.getY() - pressedY;
			// The final move is applied again at the release point, and updateConnections is then
			// called here rather than in mouseDragged.
			componentPiece.dragToLocation(initialX + deltaX, initialY + deltaY);
			componentPiece.updateConnections();
			return true;
		}
		public virtual void setMoveOnly(bool value) {
			moveOnly = value;
		}
		public virtual void setPiece(drasalix.chess.Piece piece) {
			if (piece is ComponentPiece)
				componentPiece = (ComponentPiece) piece;
		}
	}// ComponentEditor

}
