/*
 * Lets the user drag a bar piece to a new place on the board with the mouse. A press clears the
 * board selection and selects the bar. Each drag and the release map the mouse point back through
 * the bar layer's additional transform, subtract the editor's scroll position, move the bar there
 * and recompute its connections. A drag also clears the designer selection, and the release
 * selects the bar in the designer. The other PieceEditor queries give fixed answers: no edit
 * points, no move shape, the DRAW edit type, and always editable and editing.
 */
using System;
using com.ms.vjsharp.util;
using com.ms.util;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using drasalix.chess;
using drasalix.chess.geom;
using drasalix.chess.mouse;
using Line2D = drasalix.chess.geom.Line2D;

namespace drasalix.felix
{

	[JavaInterfaces("1;drasalix/chess/PieceEditor;")]
	public class BarEditor:PieceEditor
	{
		virtual public void create()
		{
		}
		virtual public void drawSelected(BoardContext context, Rectangle2D bounds)
		{
		}
		virtual public Rectangle2D getBoundingBox()
		{
			return barPiece.getBoundingBox();
		}
		virtual public PieceEditor getEditor()
		{
			return this;
		}
		virtual public Point2D getEditPoint1()
		{
			return null;
		}
		virtual public Point2D getEditPoint2()
		{
			return null;
		}
		virtual public int getEditType()
		{
			return PieceEditorConstants.DRAW;
		}
		virtual public bool getMoveOnly()
		{
			return moveOnly;
		}
		virtual public Shape getMoveShape()
		{
			return null;
		}
		/// <summary>
		/// The boundary is the bar's handle offset from its transformed left (horizontal) or top
		/// (vertical) edge. Points before it give NOT_CLOSE, points after give NORTH_CLOSE
		/// (horizontal) or WEST_CLOSE (vertical).
		/// </summary>
		virtual public int isCloseEnough(BoardTransform transform, MouseEvent @event)
		{
			// The box is passed through the same additional transform that mouseDragged inverts,
			// so it is compared in event coordinates. For example, with a transformed box x of 100
			// and a handle box x of 8, a horizontal bar gives NOT_CLOSE at event x 107 and
			// NORTH_CLOSE at 108.
			Rectangle2D bounds = barPiece.getBoundingBox();
			bounds = barPiece.getBoardLayer().getAdditionalTransform().transform(bounds);
			if (barPiece.isHorizontal())
				if (@event.getX() < bounds.getX() + barPiece.getHandleBox().x)
					return PieceEditorConstants.NOT_CLOSE;
				else
					return PieceEditorConstants.NORTH_CLOSE;
			else if (@event.getY() < bounds.getY() + barPiece.getHandleBox().y)
				return PieceEditorConstants.NOT_CLOSE;
			else
				return PieceEditorConstants.WEST_CLOSE;
		}
		virtual public bool isCreating()
		{
			return false;
		}
		virtual public bool isEditable()
		{
			return true;
		}
		virtual public bool isEditing()
		{
			return true;
		}
		virtual public bool mouseDragged(BoardTransform transform, MouseEvent @event)
		{
			Point2D point = new Point2D.Double(@event.getX(), @event.getY());

			// The event point is converted into the layer's coordinates. If the transform cannot
			// be inverted, the exception is swallowed and the raw event point is used.
			try
			{
				point = barPiece.getBoardLayer().getAdditionalTransform().inverseTransform(point,
                                    new Point2D.Double());
			}
			catch (NoninvertibleTransformException e)
			{
			}

			barPiece.getFelixEditor().clearDesignerSelection();
			// Both coordinates are truncated to ints and shifted by the scroll position. For
			// example, a layer x of 250 with a scroll x of 40 moves the bar to x 210.
			barPiece.dragToLocation(Utilities.doubleToInt(point.getX()) - barPiece.getFelixEditor().getScrollPositionX()
                , Utilities.doubleToInt(point.getY()) - barPiece.getFelixEditor().getScrollPositionY());
			// Connections are recomputed after every step of the move, so they follow the bar
			// while it is dragged.
			barPiece.updateConnections();
			return true;
		}
		virtual public bool mouseMoved(BoardTransform transform, MouseEvent @event)
		{
			return false;
		}
		virtual public bool mousePressed(BoardTransform transform, MouseEvent @event)
		{
			barPiece.getFelixEditor().getBoard().clearSelection();
			barPiece.select();
			return false;
		}
		virtual public bool mouseReleased(BoardTransform transform, MouseEvent @event)
		{
			Point2D point = new Point2D.Double(@event.getX(), @event.getY());
			try
			{
				point = barPiece.getBoardLayer().getAdditionalTransform().inverseTransform(point,
                                    new Point2D.Double());
			}
			catch (NoninvertibleTransformException e)
			{
			}

			// The release undoes the drag's clearing of the designer selection by selecting this
			// bar there. It then makes a final move to the release point.
			barPiece.getFelixEditor().designerSelectBar(barPiece.getBar());
			barPiece.dragToLocation(Utilities.doubleToInt(point.getX()) - barPiece.getFelixEditor().getScrollPositionX()
                , Utilities.doubleToInt(point.getY()) - barPiece.getFelixEditor().getScrollPositionY());
			barPiece.updateConnections();
			return true;
		}
		virtual public void setMoveOnly(bool value)
		{
			this.moveOnly = value;
		}
		virtual public void setPiece(Piece piece)
		{
			// Any piece that is not a BarPiece is ignored, and the current bar is kept.
			if (piece is BarPiece)
				barPiece = (BarPiece) piece;
		}
		
		public BarEditor(BarPiece barPiece)
		{
			// moveOnly starts as true. Only setMoveOnly changes it.
			this.moveOnly = true;
			this.barPiece = barPiece;
		}
		private BarPiece barPiece;
		private bool moveOnly;
		private int pressedX;
		private int pressedY;
		private int initialX;
		private int initialY;
	}
}
