/*
 * Adapts board mouse events into calls on one ExternalPiece, acting as the PieceEditor the board
 * uses while a spring is being edited. A press goes to the piece's pressed handler. Each drag
 * converts the mouse point to draw coordinates and moves the spring end. A release finishes the
 * drag and, only when no drag happened since the previous release, turns a single or double click
 * into click or doubleClick. The dragged flag is the only state shared between the drag and
 * release handlers.
 */
namespace drasalix.felix
{
	using System;
	using com.ms.vjsharp.cor;
	using drasalix.chess;
	using drasalix.chess.geom;
	using drasalix.chess.graphics;
	using drasalix.chess.mouse;
	using drasalix.helix.core;
	
	[JavaInterfaces("1;drasalix/chess/PieceEditor;")]
	public class ExternalEditor : drasalix.chess.PieceEditor
	{
		private ExternalPiece externalPiece;
		private bool moveOnly;
		private bool dragged;
		private int pressedX;
		private int pressedY;
		private int handle;
		private drasalix.chess.geom.Dimension pressedSize;
		private drasalix.chess.geom.Point pressedLocation;
		
		
		public ExternalEditor(ExternalPiece externalPiece)
		{
			this.moveOnly = true;
			this.dragged = false;
			this.externalPiece = externalPiece;
		}
		
		virtual public void  create()
		{
		}
		
		virtual public void  drawSelected(drasalix.chess.BoardContext context, drasalix.chess.geom.Rectangle2D bounds)
		{
		}
		
		virtual public drasalix.chess.geom.Rectangle2D getBoundingBox()
		{
			return externalPiece.getBoundingBox();
		}
		
		virtual public drasalix.chess.PieceEditor getEditor()
		{
			return this;
		}
		
		virtual public drasalix.chess.geom.Point2D getEditPoint1()
		{
			return null;
		}
		
		virtual public drasalix.chess.geom.Point2D getEditPoint2()
		{
			return null;
		}
		
		virtual public int getEditType()
		{
			return drasalix.chess.PieceEditorConstants.DRAW;
		}
		
		virtual public bool getMoveOnly()
		{
			return this.moveOnly;
		}
		
		virtual public drasalix.chess.geom.Shape getMoveShape()
		{
			return null;
		}
		
		/// <summary>
		/// Returns HAND_CLOSE for any transform and event without looking at the position.
		/// </summary>
		virtual public int isCloseEnough(drasalix.chess.BoardTransform transform, drasalix.chess.mouse.MouseEvent mouseEvent)
		{
			return drasalix.chess.PieceEditorConstants.HAND_CLOSE;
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
		
		virtual public bool mouseDragged(drasalix.chess.BoardTransform transform, drasalix.chess.mouse.MouseEvent mouseEvent)
		{
			// The mouse position goes through the piece's board layer and the transform into draw
			// coordinates, then doubleToInt truncates it to whole units before the spring end
			// follows it.
			drasalix.chess.geom.Point2D point = this.externalPiece.getBoardLayer().getDrawPoint(mouseEvent.getPoint(), transform);
			this.externalPiece.drag(new drasalix.chess.geom.Point(com.ms.vjsharp.util.Utilities.doubleToInt(point.getX()), com.ms.vjsharp.util.Utilities.doubleToInt(point.getY())));
			// Marks the gesture as a drag so the following release commits it instead of treating
			// it as a click.
			this.dragged = true;
			return true;
		}
		
		virtual public bool mouseMoved(drasalix.chess.BoardTransform transform, drasalix.chess.mouse.MouseEvent mouseEvent)
		{
			return false;
		}
		
		virtual public bool mousePressed(drasalix.chess.BoardTransform transform, drasalix.chess.mouse.MouseEvent mouseEvent)
		{
			this.externalPiece.pressed();
			return false;
		}
		
		virtual public bool mouseReleased(drasalix.chess.BoardTransform transform, drasalix.chess.mouse.MouseEvent mouseEvent)
		{
			drasalix.chess.geom.Point2D point = this.externalPiece.getBoardLayer().getDrawPoint(mouseEvent.getPoint(), transform);
			// finishDrag runs on every release; it returns at once when the piece's spring has no
			// drag in progress, so a plain click passes through it without effect.
			this.externalPiece.finishDrag(new drasalix.chess.geom.Point(com.ms.vjsharp.util.Utilities.doubleToInt(point.getX()), com.ms.vjsharp.util.Utilities.doubleToInt(point.getY())));
			if (this.dragged)
			{
				// Clearing the flag here lets the next press and release without movement count as
				// a click again.
				this.dragged = false;
				return true;
			}
			else
			{
                // A click count of 1 gives click and 2 gives doubleClick; any other count does
                // nothing beyond returning true.
                if (mouseEvent.getClickCount() == 1)
                    this.externalPiece.click(new drasalix.chess.geom.Point(com.ms.vjsharp.util.Utilities.doubleToInt(point.getX()), com.ms.vjsharp.util.Utilities.doubleToInt(point.getY())));
                if (mouseEvent.getClickCount() == 2)
                    this.externalPiece.doubleClick();
				return true;
			}
		}
		
		virtual public void  setMoveOnly(bool value)
		{
			this.moveOnly = value;
		}
		
		virtual public void  setPiece(drasalix.chess.Piece piece)
		{
			// A piece of any other type is ignored and the current piece stays.
			if (piece is ExternalPiece)
				this.externalPiece = (ExternalPiece) piece;
		}
		
		[JavaFlags(0x408005)]
		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		new virtual public System.Object MemberwiseClone()
		{
			// The vjsharp clone helper runs before the shallow copy, and
			// CloneNotSupportedException is declared as a possible outcome.
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		
		[JavaFlags(0x408001)]
		override public System.String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
	}
}
