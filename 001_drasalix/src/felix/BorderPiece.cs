/*
 * Represents one of eight border handles: four corners drawn as L shapes in the handle color, and
 * four sides drawn as rectangles in the edge color, all with an outline. The edge is fixed at
 * construction. setBox stores the bounds and rebuilds the shape, so the shape only matches the box
 * after setBox has been called. getEditor creates a BorderEditor on first use, and that editor
 * reaches the owning editor through getFelixEditor, which stays null until setFelixEditor is
 * called.
 */
namespace drasalix.felix {
	public class BorderPiece: drasalix.chess.BoardShape {
		public const int TOP_LEFT = 1;
		public const int TOP_RIGHT = 2;
		public const int BOTTOM_LEFT = 3;
		public const int BOTTOM_RIGHT = 4;
		public const int LEFT = 5;
		public const int RIGHT = 6;
		public const int TOP = 7;
		public const int BOTTOM = 8;
		private BorderEditor borderEditor;
		private int edge;
		private BorderEditorInterface felixEditor;
		public BorderPiece(int edge):
			base() {
			borderEditor = null;
			felixEditor = null;
			this.edge = edge;
			setSimpleShape(true);
		}
		public override void draw(drasalix.chess.BoardContext context, drasalix.chess.geom.Rectangle2D bounds) {
			// Side edges use the edge color; corners and any other edge value use the handle
			// color.
			if (edge == TOP || edge == BOTTOM || edge == LEFT || edge == RIGHT )
				context.setPaint(Colors.edge());				
			else 
				context.setPaint(Colors.handle());
			drasalix.chess.geom.Shape shape = getShape();
			context.fill(shape);
			// draw the outline
			context.setPaint(Colors.outline());
			context.draw(shape);
		}
		/// <summary>
		/// Corner shapes take their size from the width alone, for both axes. With a width of 9,
		/// boundsW is 8 and boundsWd2 is 4, so TOP_LEFT runs (0,0), (8,0), (8,4), (4,4), (4,8),
		/// (0,8): an L along the top and left halves.
		/// </summary>
		private drasalix.chess.geom.Shape getBorderShape() {
			drasalix.chess.geom.Rectangle2D bounds = getBoundingBox();
			drasalix.chess.geom.GeneralPath path = new drasalix.chess.geom.GeneralPath();
			int boundsX = (int)bounds.getX();
			int boundsY = (int)bounds.getY();
			// Subtracting 1 keeps the outline inside the bounding box.
			int boundsW = (int)bounds.getWidth() - 1;
			int boundsWd2 = boundsW/2;
			if (edge == BOTTOM_RIGHT) {
				path.moveTo(boundsX + boundsWd2 + 1, boundsY);
				path.lineTo(boundsX + boundsW, boundsY);
				path.lineTo(boundsX + boundsW, boundsY + boundsW);
				path.lineTo(boundsX, boundsY + boundsW);
				path.lineTo(boundsX, boundsY + boundsWd2 + 1);
				path.lineTo(boundsX + boundsWd2+1, boundsY + boundsWd2 + 1);
				path.closePath();
			} else if (edge == TOP_RIGHT) {
				path.moveTo(boundsX, boundsY);
				path.lineTo(boundsX + boundsW, boundsY);
				path.lineTo(boundsX + boundsW, boundsY + boundsW);
				path.lineTo(boundsX + boundsWd2 + 1, boundsY + boundsW);
				path.lineTo(boundsX + boundsWd2 + 1, boundsY + boundsWd2);
				path.lineTo(boundsX, boundsY + boundsWd2);
				path.closePath();
			} else if (edge == BOTTOM_LEFT) {
				path.moveTo(boundsX, boundsY);
				path.lineTo(boundsX + boundsWd2, boundsY);
				path.lineTo(boundsX + boundsWd2, boundsY + boundsWd2 + 1);
				path.lineTo(boundsX + boundsW, boundsY + boundsWd2 + 1);
				path.lineTo(boundsX + boundsW, boundsY + boundsW);
				path.lineTo(boundsX, boundsY + boundsW);
				path.closePath();
			} else if (edge == TOP_LEFT) {
				path.moveTo(boundsX, boundsY);
				path.lineTo(boundsX + boundsW, boundsY);
				path.lineTo(boundsX + boundsW, boundsY + boundsWd2);
				path.lineTo(boundsX + boundsWd2, boundsY + boundsWd2);
				path.lineTo(boundsX + boundsWd2, boundsY + boundsW);
				path.lineTo(boundsX, boundsY + boundsW);
				path.closePath();
			} else // return a rectangle
				return new drasalix.chess.geom.Rectangle((int)bounds.getX(),(int) bounds.getY(),(int) bounds.getWidth() - 1, (int)bounds.getHeight() - 1);
			return path;
		}
		public virtual int getEdge() {
			return edge;
		}
		public override drasalix.chess.PieceEditor getEditor() {
			if (borderEditor == null)
				borderEditor = new BorderEditor(this);
			return borderEditor;
		}
		public virtual BorderEditorInterface getFelixEditor() {
			return felixEditor;
		}
		public virtual void setBox(int x, int y, int width, int height) {
			setBoundingBox(new drasalix.chess.geom.Rectangle2D.Double(x, y, width, height));
			// The shape is rebuilt every time, because getBorderShape reads the bounding box just
			// set.
			setShape(getBorderShape());
		}
		public virtual void setFelixEditor(BorderEditorInterface felixEditor) {
			this.felixEditor = felixEditor;
		}
	}// BorderPiece

}
