/*
 * Handles mouse input for a BorderPiece and passes it on to that piece's BorderEditorInterface. A
 * press stores the pointer position and calls borderPressed. Each drag reports the offset from
 * that stored point through borderDragged, and a release calls borderReleased. isCloseEnough turns
 * the piece's edge into a resize code, and most other members return fixed answers.
 */
namespace drasalix.felix {
	public class BorderEditor: drasalix.chess.PieceEditor {
		private BorderPiece borderPiece;
		private bool moveOnly;
		/// <summary>
		/// Set by mousePressed. If a drag arrives before any press, the offset is measured from 0.
		/// </summary>
		private int pressedX;
		private int pressedY;
		public BorderEditor(BorderPiece borderPiece):
			base() {
			moveOnly = true;
			this.borderPiece = borderPiece;
		}
		public virtual void create() {
		}
		public virtual void drawSelected(drasalix.chess.BoardContext context, drasalix.chess.geom.Rectangle2D bounds) {
		}
		public virtual drasalix.chess.geom.Rectangle2D getBoundingBox() {
			return borderPiece.getBoundingBox();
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
			return null;
		}
		/// <summary>
		/// Maps the edge to a close code. These codes run in a different order from the BorderPiece
		/// constants (LEFT=5 gives WEST_CLOSE=8), so the two sets are not interchangeable;
		/// MOVE_CLOSE is returned for any other value.
		/// </summary>
		public virtual int isCloseEnough(drasalix.chess.BoardTransform transform, drasalix.chess.mouse.MouseEvent mouseEvent) {
			switch (borderPiece.getEdge()) {
				case BorderPiece.TOP_LEFT:
					return drasalix.chess.PieceEditorConstants.NORTHWEST_CLOSE;
				case BorderPiece.TOP_RIGHT:
					return drasalix.chess.PieceEditorConstants.NORTHEAST_CLOSE;
				case BorderPiece.BOTTOM_RIGHT:
					return drasalix.chess.PieceEditorConstants.SOUTHEAST_CLOSE;
				case BorderPiece.BOTTOM_LEFT:
					return drasalix.chess.PieceEditorConstants.SOUTHWEST_CLOSE;
				case BorderPiece.LEFT:
					return drasalix.chess.PieceEditorConstants.WEST_CLOSE;
				case BorderPiece.TOP:
					return drasalix.chess.PieceEditorConstants.NORTH_CLOSE;
				case BorderPiece.RIGHT:
					return drasalix.chess.PieceEditorConstants.EAST_CLOSE;
				case BorderPiece.BOTTOM:
					return drasalix.chess.PieceEditorConstants.SOUTH_CLOSE;
			}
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
			// The offset is measured from the press, not from the last drag. A press at x = 100
			// followed by drags at 130 and 135 reports 30 and then 35.
			int deltaX = mouseEvent.getX() - pressedX;
			int deltaY = mouseEvent.getY() - pressedY;
			// getFelixEditor returns whatever setFelixEditor stored on the piece, so that must be
			// set before any drag.
			borderPiece.getFelixEditor().borderDragged(borderPiece, deltaX, deltaY);
			return true;
		}
		public virtual bool mouseMoved(drasalix.chess.BoardTransform transform, drasalix.chess.mouse.MouseEvent mouseEvent) {
			return false;
		}
		public virtual bool mousePressed(drasalix.chess.BoardTransform transform, drasalix.chess.mouse.MouseEvent mouseEvent) {
			pressedX = mouseEvent.getX();
			pressedY = mouseEvent.getY();
			borderPiece.getFelixEditor().borderPressed();
			return false;
		}
		public virtual bool mouseReleased(drasalix.chess.BoardTransform transform, drasalix.chess.mouse.MouseEvent mouseEvent) {
			borderPiece.getFelixEditor().borderReleased();
			return true;
		}
		public virtual void setMoveOnly(bool value) {
			moveOnly = value;
		}
		public virtual void setPiece(drasalix.chess.Piece piece) {
			// Pieces of any other type are ignored, and the current border piece stays in place.
			if (piece is BorderPiece)
				borderPiece = (BorderPiece) piece;
		}
	}// BorderEditor

}
