/*
 * Handles mouse events on a rim piece. A rim hit can move the piece through the piece itself or
 * resize its component from a corner. mousePressed must run first: it saves the press position,
 * the component's size and location, and the handle. mouseDragged then either sends board points
 * to the piece's drag, or rebuilds a box from the saved values and hands it to the component
 * piece's dragBox. mouseReleased turns a single click with no drag into select or click, and
 * otherwise ends a move with finishDrag. Hit tests compare raw mouse coordinates with the piece's
 * boxes after mapping them through the board layer's additional transform.
 */
using System;
using drasalix.chess;
using drasalix.chess.geom;
using drasalix.chess.mouse;
using drasalix.helix.net;

namespace drasalix.felix
{
	/// <summary>
	/// A handler for mouse events on a Rim Piece
	/// </summary>
	public class RimEditor:PieceEditor
	{
		/// <summary>
		///	Create a Rim Editor
		/// </summary>
		/// <param name="rimPiece">The Rim Piece that will be manipulated by the Editor</param>
		public RimEditor(RimPiece rimPiece)
		{
			// Like in the justify editor, moveOnly is only stored and reported, never checked by
			// the handlers.
			moveOnly = true;
			dragged = false;
			this.rimPiece = rimPiece;
		}
		public virtual void  create()
		{
		}
		
		public virtual void  drawSelected(BoardContext context, Rectangle2D bounds)
		{
		}
		
		public virtual Rectangle2D getBoundingBox()
		{
			return rimPiece.getBoundingBox();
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
		/// Returns the side of the component that the mouse is pressed on, takes into account the scalefactor
		/// </summary>
		/// <returns>The side of the component that the mouse is pressed on</returns>
		private int getSide(BoardTransform transform, MouseEvent mouseEvent)
		{
			// Uses the raw event x, not a board point, because the bounding box below is mapped
			// into the same space first.
			Point2D point = new Point2D.Double((double) mouseEvent.getX(), (double) mouseEvent.getY());
			int x = (int) point.getX();
			Rectangle2D boundingBox = rimPiece.getBoundingBox();
			boundingBox = rimPiece.getBoardLayer().getAdditionalTransform().transform(boundingBox);
			int bBoxX = (int) boundingBox.getX();
			int bBoxX2 = (int) boundingBox.getMaxX();
			int toLeft = x - bBoxX;
			int toRight = bBoxX2 - x;
			// Only x is checked. For a box from x=100 to x=300, a mouse at x=103 gives toLeft 3
			// and so HORIZONTAL, while x=200 gives VERTICAL. Points near the top or bottom edge
			// therefore also count as VERTICAL.
			if (toLeft < 5 || toRight < 5)
				return HComponent.HORIZONTAL;
			else
				return HComponent.VERTICAL;
		}

		/// <summary>
		/// Returns the ConnectedObject
		/// </summary>
		/// <returns>The ConnectedObject associated with the Piece</returns>
		private drasalix.helix.core.ConnectedObject @object()
		{
			return rimPiece.getComponentPiece().getConnectedObject();
		}
		
		public virtual int isCloseEnough(BoardTransform transform, MouseEvent mouseEvent)
		{
			// Only the four corners, NOT_CLOSE and MOVE_CLOSE leave this method; plain side and
			// mid-edge hits become MOVE_CLOSE, so the matching resize cases are not reached
			// through mousePressed.
			int result = doIsCloseEnough(transform, mouseEvent);
			switch (result)
			{
				
				case PieceEditorConstants.NOT_CLOSE:
				case PieceEditorConstants.NORTHWEST_CLOSE:
				case PieceEditorConstants.NORTHEAST_CLOSE:
				case PieceEditorConstants.SOUTHEAST_CLOSE:
				case PieceEditorConstants.SOUTHWEST_CLOSE:
					return result;
				
				default: 
					return PieceEditorConstants.MOVE_CLOSE;
				
			}
		}
		
		public virtual int doIsCloseEnough(BoardTransform transform, MouseEvent mouseEvent)
		{
			Point2D point = new Point2D.Double((double) mouseEvent.getX(), (double) mouseEvent.getY());
			int x = (int) point.getX();
			int y = (int) point.getY();
			// The menu box is tested first, so a press inside it is a move even if it also lies in
			// a corner band.
			Rectangle2D rect = rimPiece.getMenuBox();
			rect = rimPiece.getBoardLayer().getAdditionalTransform().transform(rect);
			if (rect.contains(x, y))
				return PieceEditorConstants.MOVE_CLOSE;
			
			Rectangle2D boundingBox = rimPiece.getBoundingBox();
			boundingBox = rimPiece.getBoardLayer().getAdditionalTransform().transform(boundingBox);
			int bBoxX = (int) boundingBox.getX();
			int bBoxX2 = (int) boundingBox.getMaxX();
			int bBoxY = (int) boundingBox.getY();
			int bBoxY2 = (int) boundingBox.getMaxY();
			int xLeft = x - bBoxX;
			int xRight = bBoxX2 - x;
			int yTop = y - bBoxY;
			int yBottom = bBoxY2 - y;
			// Both centre values are twice the distance from the middle, so "< 5" means within 2
			// pixels. For a box with y from 100 to 200 (middle 150), y=152 gives 4 and counts as
			// middle, while y=153 gives 6 and does not.
			int yCenter = System.Math.Abs((y - (bBoxY + bBoxY2) / 2)) * 2;
			int xCenter = System.Math.Abs((x - (bBoxX + bBoxX2) / 2)) * 2;
			// Left and right bands are tested before top and bottom, so corners are settled here.
			// Edge hits away from a corner or middle become MOVE_CLOSE. NOT_CLOSE is returned only
			// when the point is at least 5 pixels from all four edges and outside the menu box.
			if (xLeft < 5)
			{
				return (yTop < 5)?PieceEditorConstants.NORTHWEST_CLOSE:(yBottom < 5)?PieceEditorConstants.SOUTHWEST_CLOSE:(yCenter < 5)?PieceEditorConstants.WEST_CLOSE:PieceEditorConstants.MOVE_CLOSE;
			}
			else if (xRight < 5)
			{
				return (yTop < 5)?PieceEditorConstants.NORTHEAST_CLOSE:(yBottom < 5)?PieceEditorConstants.SOUTHEAST_CLOSE:(yCenter < 5)?PieceEditorConstants.EAST_CLOSE:PieceEditorConstants.MOVE_CLOSE;
			}
			else if (yTop < 5)
			{
				return (xCenter < 5)?PieceEditorConstants.NORTH_CLOSE:PieceEditorConstants.MOVE_CLOSE;
			}
			else if (yBottom < 5)
			{
				return (xCenter < 5)?PieceEditorConstants.SOUTH_CLOSE:PieceEditorConstants.MOVE_CLOSE;
			}
			else
				return PieceEditorConstants.NOT_CLOSE;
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
			// Makes the following release skip the select and click branch.
			dragged = true;
			if (handle == PieceEditorConstants.MOVE_CLOSE)
			{
				Point2D point = rimPiece.getBoardLayer().getDrawPoint(mouseEvent.getPoint(), transform);
				rimPiece.drag(new Point((int) point.getX(), (int) point.getY()));
				return true;
			}
			// With no size saved from a press there is no base to resize from, so the event is
			// consumed without change.
			if (pressedSize == null)
				return true;
			// The offsets are measured from the press point, not from the previous drag event. The
			// box is rebuilt from the saved size and location each time. For example, NORTHWEST
			// with a 100×50 box at (10,20) and dx=5, dy=-3 gives a 95×53 box at (15,17).
			int dx = mouseEvent.getX() - pressedX;
			int dy = mouseEvent.getY() - pressedY;
			
			// Works on copies so that the saved press size and location stay the same across every
			// drag event of the gesture.
			java.awt.Dimension d = new java.awt.Dimension(pressedSize);
			java.awt.Point p = new java.awt.Point(pressedLocation);
			
			switch (handle)
			{
				
				case PieceEditorConstants.NORTHWEST_CLOSE: 
					d.width -= dx;
					d.height -= dy;
					p.x += dx;
					p.y += dy;
					break;
				
				case PieceEditorConstants.NORTHEAST_CLOSE: 
					d.width += dx;
					d.height -= dy;
					p.y += dy;
					break;
				
				case PieceEditorConstants.SOUTHWEST_CLOSE: 
					d.width -= dx;
					d.height += dy;
					p.x += dx;
					break;
				
				case PieceEditorConstants.SOUTHEAST_CLOSE: 
					d.width += dx;
					d.height += dy;
					break;
				
				case PieceEditorConstants.NORTH_CLOSE: 
					d.height -= dy;
					p.y += dy;
					break;
				
				case PieceEditorConstants.EAST_CLOSE: 
					d.width += dx;
					break;
				
				case PieceEditorConstants.SOUTH_CLOSE: 
					d.height += dy;
					break;
				
				case PieceEditorConstants.WEST_CLOSE: 
					d.width -= dx;
					p.x += dx;
					break;
				
				// MOVE_CLOSE is accepted without any change; any other unknown handle throws.
				case PieceEditorConstants.MOVE_CLOSE: 
					break;
				
				default: 
					throw new java.lang.RuntimeException("mouse exception");
				
			}
			
			rimPiece.getComponentPiece().dragBox(p.x, p.y, d.width, d.height);
			return true;
		}

		public virtual bool mouseMoved(BoardTransform transform, MouseEvent mouseEvent)
		{
			Point2D point = rimPiece.getBoardLayer().getDrawPoint(mouseEvent.getPoint(), transform);
			// The point is compared in board coordinates with the menu box as it is, unlike
			// doIsCloseEnough, which maps the box into display space.
			if (rimPiece.getMenuBox().contains(new Point((int) point.getX(), (int) point.getY())))
				rimPiece.menuEnter();
			else
				rimPiece.menuExit();
			return false;
		}
		
		public virtual bool mousePressed(BoardTransform transform, MouseEvent mouseEvent)
		{
			pressedX = mouseEvent.getX();
			pressedY = mouseEvent.getY();
			
			// These values must be saved before the handle is found, because mouseDragged resizes
			// from them.
			pressedSize = rimPiece.getComponentPiece().getSize();
			pressedLocation = rimPiece.getComponentPiece().getLocation();
			handle = this.isCloseEnough(transform, mouseEvent);
			if (handle == PieceEditorConstants.MOVE_CLOSE)
			{
				Point2D point = rimPiece.getBoardLayer().getDrawPoint(mouseEvent.getPoint(), transform);
				// Only a move hit tells the piece about the press, together with the side chosen
				// by getSide. Returning false leaves the event unconsumed.
				rimPiece.pressed(new Point((int) point.getX(), (int) point.getY()), getSide(transform, mouseEvent));
			}
			return false;
		}
		
		public virtual bool mouseReleased(BoardTransform transform, MouseEvent mouseEvent)
		{
			Point2D point = rimPiece.getBoardLayer().getDrawPoint(mouseEvent.getPoint(), transform);
			// A single click with no drag selects an unselected piece, or passes the click and
			// side to a piece that is already selected. dragged is already false on this path, so
			// returning early leaves no stale state.
			if (!dragged && mouseEvent.getClickCount() == 1)
			{
				if (rimPiece.isSelected())
				{
					rimPiece.click(new Point((int) point.getX(), (int) point.getY()), getSide(transform, mouseEvent));
					return true;
				}
				else
				{
					rimPiece.select();
					return true;
				}
			}
			dragged = false;
			
			// A move ends with finishDrag except on the second click of a double click. A release
			// after a corner resize makes no further call.
			if (handle == PieceEditorConstants.MOVE_CLOSE && mouseEvent.getClickCount() != 2)
			{
				rimPiece.finishDrag(new Point((int) point.getX(), (int) point.getY()));
			}
			return true;
		}
		
		public virtual void  setMoveOnly(bool value)
		{
			moveOnly = value;
		}
		
		public virtual void  setPiece(Piece piece)
		{
			// A piece of any other type is ignored and the current rim piece is kept.
			if (piece is RimPiece)
			{
				rimPiece = (RimPiece) piece;
			}
		}
		
		private RimPiece rimPiece;
		private bool moveOnly;
		private int pressedX;
		private int pressedY;
		private int handle;
		private java.awt.Dimension pressedSize;
		private java.awt.Point pressedLocation;
		private bool dragged;
	}
}
