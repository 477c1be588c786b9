/*
 * Passes mouse events on a bar's external-connection piece on to that piece. Drags and the release
 * turn the event into a draw point through the layer's getDrawPoint and the board transform, then
 * round it to an integer Point. A drag sets the dragged flag, so the release that follows only
 * finishes the drag. A release with no drag before it also counts as a click or a double click,
 * depending on its click count. The other queries give fixed answers, and isCloseEnough reports
 * HAND_CLOSE everywhere.
 */
using com.ms.vjsharp.util;
using com.ms.util;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using drasalix.chess;
using drasalix.chess.geom;
using drasalix.chess.mouse;

namespace drasalix.felix
{
	[JavaInterfaces("1;drasalix/chess/PieceEditor;")]
	public class BarExternalEditor:PieceEditor
	{
		virtual public void create()
		{
		}
		virtual public void drawSelected(BoardContext context, Rectangle2D bounds)
		{
		}
		virtual public Rectangle2D getBoundingBox()
		{
			return externalPiece.getBoundingBox();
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
		/// HAND_CLOSE whatever the mouse position. How close the pointer is gets measured by the
		/// piece's howCloseIsPoint.
		/// </summary>
		virtual public int isCloseEnough(BoardTransform transform, MouseEvent @event)
		{
			return PieceEditorConstants.HAND_CLOSE;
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
			Point2D point = externalPiece.getBoardLayer().getDrawPoint(@event.getPoint(), transform);

			externalPiece.drag(new Point(Utilities.doubleToInt(point.getX()), Utilities.doubleToInt(point.getY())));
			// The flag stays set from the first drag until the next release clears it. Without
			// that reset, a later plain click would be taken as the end of a drag.
			dragged = true;
			return true;
		}
		virtual public bool mouseMoved(BoardTransform transform, MouseEvent @event)
		{
			return false;
		}
		virtual public bool mousePressed(BoardTransform transform, MouseEvent @event)
		{
			externalPiece.pressed();
			return false;
		}
		virtual public bool mouseReleased(BoardTransform transform, MouseEvent @event)
		{
			Point2D point = externalPiece.getBoardLayer().getDrawPoint(@event.getPoint(), transform);

			// finishDrag runs on every release. The piece returns early from it when its spring is
			// not being dragged, so a plain click changes no connection.
			externalPiece.finishDrag(new Point(Utilities.doubleToInt(point.getX()), Utilities.doubleToInt(point.getY())));
			if (dragged)
			{
				dragged = false;
				return true;
			}
			// Counts 1 and 2 are handled apart: a double-click release does not also click. Any
			// other count, such as 3, triggers neither.
			if (@event.getClickCount() == 1)
				externalPiece.click(new Point(Utilities.doubleToInt(point.getX()), Utilities.doubleToInt(point.getY())));

			if (@event.getClickCount() == 2)
				externalPiece.doubleClick();
			return true;
		}
		virtual public void setMoveOnly(bool value)
		{
			this.moveOnly = value;
		}
		virtual public void setPiece(Piece piece)
		{
			// Any piece of another type is ignored, and the current one is kept.
			if (piece is BarExternalPiece)
				externalPiece = (BarExternalPiece) piece;
		}
		
		public BarExternalEditor(BarExternalPiece externalPiece)
		{
			this.moveOnly = true;
			this.dragged = false;
			this.externalPiece = externalPiece;
		}
		private BarExternalPiece externalPiece;
		private bool moveOnly;
		private int pressedX;
		private int pressedY;
		private int handle;
		private Dimension pressedSize;
		private Point pressedLocation;
		private bool dragged;
	}
}
