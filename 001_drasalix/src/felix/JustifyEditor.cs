/*
 * Routes board mouse events to a justify piece. Press, drag and release each map the mouse point
 * into board drawing coordinates through the piece's board layer, then pass it to the piece's
 * pressed, drag and finishDrag in that order. A release with no drag before it counts as a click
 * or double click. The piece reports a click to the surrounding editor and answers a double click
 * by changing its justification type. The dragged flag carries state from mouseDragged to the next
 * mouseReleased, which clears it.
 */
using drasalix.chess;
using drasalix.chess.geom;
using drasalix.chess.mouse;

namespace drasalix.felix
{
	/// <summary>
	/// A handler for mouse events on a Justify Piece
	/// </summary>
	public class JustifyEditor:PieceEditor
	{
		/// <summary>
		///	Create a Justify Editor
		/// </summary>
		/// <param name="justifyPiece">The Justify Piece that will be manipulated by the Editor</param>
		public JustifyEditor(JustifyPiece justifyPiece)
		{
			// moveOnly is only read by getMoveOnly and changed by setMoveOnly; the event handling
			// here never checks it.
			moveOnly = true;
			dragged = false;
			this.justifyPiece = justifyPiece;
		}
		public virtual void  create()
		{
		}
		
		public virtual void  drawSelected(BoardContext context, Rectangle2D bounds)
		{
		}
		
		public virtual Rectangle2D getBoundingBox()
		{
			return justifyPiece.getBoundingBox();
		}
		
		public virtual PieceEditor getEditor()
		{
			return this;
		}
		
		public virtual Point2D getEditPoint1()
		{
			return null;
		}
		
		public virtual Point2D getEditPoint2()
		{
			return null;
		}
		
		public virtual int getEditType()
		{
			return PieceEditorConstants.DRAW;
		}
		
		public virtual bool getMoveOnly()
		{
			return moveOnly;
		}
		
		public virtual Shape getMoveShape()
		{
			return null;
		}
		
		/// <summary>
		/// Gives the same answer wherever the mouse is, so the whole piece acts as a single move
		/// handle with no resize zones.
		/// </summary>
		public virtual int isCloseEnough(BoardTransform transform, MouseEvent mouseEvent)
		{
			return PieceEditorConstants.MOVE_CLOSE;
		}
		
		public virtual bool isCreating()
		{
			return false;
		}
		
		public virtual bool isEditable()
		{
			return true;
		}
		
		public virtual bool isEditing()
		{
			return true;
		}
		
		public virtual bool mouseDragged(BoardTransform transform, MouseEvent mouseEvent)
		{
			// Marks this gesture as a drag so that the coming release ends the drag instead of
			// firing click or double click handling.
			dragged = true;
			
			// The event point is in display coordinates, and getDrawPoint maps it into board space
			// with the transform. It is then cut to an integer Point because the piece builds its
			// chain from integer points.
			Point2D point = justifyPiece.getBoardLayer().getDrawPoint(mouseEvent.getPoint(), transform);
			justifyPiece.drag(new Point((int) point.getX(), (int) point.getY()));
			return true;
		}
		
		public virtual bool mouseMoved(BoardTransform transform, MouseEvent mouseEvent)
		{
			return false;
		}
		
		public virtual bool mousePressed(BoardTransform transform, MouseEvent mouseEvent)
		{
			// Always MOVE_CLOSE, since isCloseEnough never reports an edge for this editor.
			handle = isCloseEnough(transform, mouseEvent);
			Point2D point = justifyPiece.getBoardLayer().getDrawPoint(mouseEvent.getPoint(), transform);
			justifyPiece.pressed(new Point((int) point.getX(), (int) point.getY()));
			return true;
		}
		
		public virtual bool mouseReleased(BoardTransform transform, MouseEvent mouseEvent)
		{
			Point2D point = justifyPiece.getBoardLayer().getDrawPoint(mouseEvent.getPoint(), transform);
			// Runs on every release. JustifyPiece.finishDrag does nothing unless a drag has set
			// its drag point, so a plain click passes through harmlessly.
			justifyPiece.finishDrag(new Point((int) point.getX(), (int) point.getY()));
			if (dragged)
			{
				dragged = false;
				return true;
			}
			else
			{
				// A count of 1 reports the click with its board location, and a count of 2 cycles
				// the group's justification type. Any other count does nothing but still consumes
				// the event.
				if (handle == PieceEditorConstants.MOVE_CLOSE && mouseEvent.getClickCount() == 1)
					justifyPiece.click(new Point((int) point.getX(), (int) point.getY()));
				if (handle == PieceEditorConstants.MOVE_CLOSE && mouseEvent.getClickCount() == 2)
					justifyPiece.doubleClick();
				return true;
			}
		}
		
		public virtual void  setMoveOnly(bool value)
		{
			moveOnly = value;
		}
		
		/// <summary>
		/// A piece of any other type is ignored and the current justify piece is kept.
		/// </summary>
		public virtual void  setPiece(Piece piece)
		{
			if (piece is JustifyPiece)
				justifyPiece = (JustifyPiece) piece;
		}
		
		private JustifyPiece justifyPiece;
		private bool moveOnly;
		private int pressedX;
		private int pressedY;
		private int handle;
		private Dimension pressedSize;
		private Point pressedLocation;
		private bool dragged;
	}
}
