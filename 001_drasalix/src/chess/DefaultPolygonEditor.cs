/*
 * Lets the user create and reshape a BoardShape's outline as a closed polygon or as an open
 * polyline with a fixed number of points, driven by mouse press and release. The points vector
 * holds the vertices in user coordinates, and after each release that changes them, updateShape
 * rebuilds the piece's path from that vector. A press either grabs a vertex within 5 screen pixels
 * (editIndex) or, when the shape itself is hit, starts a whole-shape move; the release then
 * commits the new vertex position or the translation. After create(), each release adds a vertex
 * until the polyline count is reached or the release lands near the first click. getEditType and
 * getEditPoint1/2 tell the caller what rubber-band feedback to draw for the current state.
 */
using System;

namespace drasalix.chess
{

public class DefaultPolygonEditor : PieceEditor
{
	public DefaultPolygonEditor()
	{
		points = new java.util.Vector();
		editIndex = -1;
		moveOnly = false;
		moving = false;
		creating = false;
		mouseDown = false;
		closed = false;
		// The value is compared with a squared screen distance, so a release closes the polygon
		// when it lands within about 4.1 pixels of the first click.
		closeDistance = 17;
	}

	public DefaultPolygonEditor(BoardShape boardShape) : this()
	{
		this.boardShape = boardShape;
		// A shape with no path gets an empty one; otherwise the vertex list and the closed flag
		// are rebuilt from the existing path's segments.
		if (creating == true || boardShape.getShape() == null)
			boardShape.setShape(new drasalix.chess.geom.GeneralPath());
		else
		{
			points.removeAllElements();
			closed = false;
			drasalix.chess.geom.PathIterator pathIterator = boardShape.getShape().getPathIterator(null);
			while (pathIterator.isDone() == false)
			{
				// A fresh array per segment, with room for a cubic segment's three points; quad and
				// cubic segments are ignored, so only their end of the list is kept.
				double[] coord = new double[6];
				switch (pathIterator.currentSegment(coord))
				{
				case drasalix.chess.geom.PathIteratorConstants.SEG_MOVETO:
				case drasalix.chess.geom.PathIteratorConstants.SEG_LINETO:
					points.addElement(new drasalix.chess.geom.Point2D.Double(coord[0], coord[1]));
					break;
				case drasalix.chess.geom.PathIteratorConstants.SEG_CLOSE:
					closed = true;
					break;
				}
				pathIterator.next();
			}
		}
	}

	public virtual void create()
	{
		points = new java.util.Vector();
		moving = false;
		creating = true;
		closed = false;
	}

	public virtual void drawSelected(BoardContext context, drasalix.chess.geom.Rectangle2D bounds)
	{
		if (boardShape.isSelected())
		{
			double scale = context.getBoardTransform().getRoughScale();
			// Dividing by the rough scale keeps each handle about 5 screen pixels wide at any
			// zoom; at scale 2 it is 2.5 user units, shifted back by 1 unit from the vertex.
			double size = 5 / scale;
			double offset = 2 / scale;
			BoardContext handleContext = context.create();
			handleContext.setPaint(drasalix.chess.graphics.CColor.black);

			java.util.Iterator iter = points.iterator();
			while (iter.hasNext())
			{
				drasalix.chess.geom.Point2D point = (drasalix.chess.geom.Point2D)iter.next();
				drasalix.chess.geom.Rectangle2D rect = new drasalix.chess.geom.Rectangle2D.Double(
					(float)point.getX() - offset, (float)point.getY() - offset, size, size);
				handleContext.fill(rect);
			}
			handleContext.dispose();
		}
	}

	public virtual drasalix.chess.geom.Rectangle2D getBoundingBox()
	{
		return boardShape.getBoundingBox();
	}

	public virtual PieceEditor getEditor()
	{
		return this;
	}

	/// <summary>
	/// Gives the fixed end of the rubber band: the last placed vertex while creating, otherwise the
	/// vertex before the grabbed one, wrapping from index 0 to the last vertex.
	/// </summary>
	public virtual drasalix.chess.geom.Point2D getEditPoint1()
	{
		if (creating && points.isEmpty() == false)
			return (drasalix.chess.geom.Point2D)points.lastElement();
		else if (editIndex >= 0)
		{
			if (polyline)
			{
				// Each end of a polyline has only one neighbour: the second vertex for the first
				// end, and the second-to-last vertex for the last end.
				if (editIndex == 0)
					return (drasalix.chess.geom.Point2D)points.elementAt(1);
				else if (editIndex == points.size() - 1)
					return (drasalix.chess.geom.Point2D)points.elementAt(points.size() - 2);
			}

			if (editIndex == 0)
				return (drasalix.chess.geom.Point2D)points.lastElement();
			else
				return (drasalix.chess.geom.Point2D)points.elementAt(editIndex - 1);
		}
		else
			return null;
	}

	/// <summary>
	/// Gives the other neighbour of the grabbed vertex, wrapping from the last vertex to the first;
	/// together with getEditPoint1 this gives both lines to draw while dragging.
	/// </summary>
	public virtual drasalix.chess.geom.Point2D getEditPoint2()
	{
		if (creating)
			return null;
		else if (editIndex >= 0)
		{
			if (editIndex == points.size() - 1)
				return (drasalix.chess.geom.Point2D)points.firstElement();
			else
				return (drasalix.chess.geom.Point2D)points.elementAt(editIndex + 1);
		}
		else
			return null;
	}

	/// <summary>
	/// While creating, the first vertex is a plain click; after that a line runs from the last
	/// vertex, as LINE while the button is held and as CLICK_LINE otherwise.
	/// </summary>
	public virtual int getEditType()
	{	if (creating)
			if (points.size() == 0)
				return PieceEditorConstants.CLICK;
			else if (mouseDown)
				return PieceEditorConstants.LINE;
			else
				return PieceEditorConstants.CLICK_LINE;
		else if (editIndex >= 0)
		{
			// Dragging an end of a line returns LINE instead of DOUBLE_LINE.
			if (polyline)
				if (editIndex == 0 || editIndex == points.size() - 1)
					return PieceEditorConstants.LINE;
			return PieceEditorConstants.DOUBLE_LINE;
		}
		else if (moving)
			return PieceEditorConstants.SHAPE;
		else
			return PieceEditorConstants.CLICK;
	}

	public virtual bool getMoveOnly()
	{
		return moveOnly;
	}

	public virtual drasalix.chess.geom.Shape getMoveShape()
	{
		return boardShape.getShape();
	}

	/// <summary>
	/// Runs the same nearest-vertex search as mousePressed, but only reports which handle or move
	/// feedback applies and changes no state.
	/// </summary>
	public virtual int isCloseEnough(BoardTransform transform, drasalix.chess.mouse.MouseEvent @event)
	{
		if (creating)
			return PieceEditorConstants.NOT_CLOSE;
			
		if (moveOnly == false)
		{
			int mx = @event.getX(),
				my = @event.getY();

			int closest = -1;
			double closestDist = double.MaxValue;
			int i = 0;
			drasalix.chess.geom.Point2D screenPoint = new drasalix.chess.geom.Point2D.Double();
			java.util.Iterator iter = points.iterator();
			while (iter.hasNext())
			{
				drasalix.chess.geom.Point2D point = (drasalix.chess.geom.Point2D)iter.next();
				point = transform.transform(point, screenPoint);
				double dist = Math.Pow(point.getX() - mx, 2) + Math.Pow(point.getY() - my, 2);
				if (closestDist > dist)
				{
					closestDist = dist;
					closest = i;
				}
				i++;
			}
			// 25 is a squared distance, so a vertex counts only within 5 screen pixels.
			if (closestDist < 25)
			{
				drasalix.chess.geom.Point2D point = (drasalix.chess.geom.Point2D)points.elementAt(closest);
				drasalix.chess.geom.Rectangle2D bounds = boardShape.getBoundingBox();
				// The vertex's position among the bounding box's thirds selects the compass
				// direction, and the sign of the y scale decides whether north or south is up; a
				// vertex in the left and top thirds with a positive y scale gives NORTHWEST_CLOSE.
				double x3 = bounds.getWidth() / 3, y3 = bounds.getHeight() / 3;
				if (point.getX() < bounds.getX() + x3)
				{
					if (point.getY() < bounds.getY() + y3)
						return transform.getScaleY() > 0 ? PieceEditorConstants.NORTHWEST_CLOSE : PieceEditorConstants.SOUTHWEST_CLOSE;
					else if (point.getY() > bounds.getY() + y3 * 2)
						return transform.getScaleY() < 0 ? PieceEditorConstants.NORTHWEST_CLOSE : PieceEditorConstants.SOUTHWEST_CLOSE;
					else
						return PieceEditorConstants.WEST_CLOSE;
				}
				else if (point.getX() > bounds.getX() + x3 + x3)
				{
					if (point.getY() < bounds.getY() + y3)
						return transform.getScaleY() > 0 ? PieceEditorConstants.NORTHEAST_CLOSE : PieceEditorConstants.SOUTHEAST_CLOSE;
					else if (point.getY() > bounds.getY() + y3 * 2)
						return transform.getScaleY() < 0 ? PieceEditorConstants.NORTHEAST_CLOSE : PieceEditorConstants.SOUTHEAST_CLOSE;
					else
						return PieceEditorConstants.EAST_CLOSE;
				}
				else if ((transform.getScaleY() < 0) ^ (point.getY() < bounds.getCenterY()))
					return PieceEditorConstants.NORTH_CLOSE;
				else
					return PieceEditorConstants.SOUTH_CLOSE;
			}
		}

		// When no vertex is near, the whole shape is hit-tested, against its outline or its
		// interior according to getSelectOnLine.
		drasalix.chess.geom.Point2D mousePoint = userPoint(transform, @event);
		if (mousePoint != null)
			if (boardShape.getSelectOnLine())
			{
				double result = boardShape.howCloseIsPoint(mousePoint, transform);
				if (result >= 0)
					return PieceEditorConstants.MOVE_CLOSE;
			}
			else if (boardShape.contains(mousePoint))
				return PieceEditorConstants.MOVE_CLOSE;

		return PieceEditorConstants.NOT_CLOSE;
	}

	public virtual bool isCreating()
	{
		return creating;
	}

	public virtual bool isEditable()
	{
		return true;
	}

	public virtual bool isEditing()
	{
		if (creating || moving || editIndex >= 0)
			return true;
		else
			return false;
	}

	public virtual bool mouseDragged(BoardTransform transform, drasalix.chess.mouse.MouseEvent @event)
	{
		return false;
	}

	public virtual bool mouseMoved(BoardTransform transform, drasalix.chess.mouse.MouseEvent @event)
	{
		return false;
	}

	public virtual bool mousePressed(BoardTransform transform, drasalix.chess.mouse.MouseEvent @event)
	{
		// Set before the creating check, because getEditType reads it during creation.
		mouseDown = true;
		
		if (creating)
			return false;

		int mx = @event.getX(),
			my = @event.getY();

		// Every press clears any earlier grab or move before testing again.
		editIndex = -1;
		moving = false;

		if (moveOnly == false)
		{
			int closest = -1;
			double closestDist = double.MaxValue;
			int i = 0;
			drasalix.chess.geom.Point2D screenPoint = new drasalix.chess.geom.Point2D.Double();
			java.util.Iterator iter = points.iterator();
			while (iter.hasNext())
			{
				drasalix.chess.geom.Point2D point = (drasalix.chess.geom.Point2D)iter.next();
				point = transform.transform(point, screenPoint);
				double dist = Math.Pow(point.getX() - mx, 2) + Math.Pow(point.getY() - my, 2);
				if (closestDist > dist)
				{
					closestDist = dist;
					closest = i;
				}
				i++;
			}
			if (closestDist < 25)
			{
				// The grabbed vertex is replaced only on release, because mouseDragged does
				// nothing.
				editIndex = closest;
				return false;
			}
		}

		drasalix.chess.geom.Point2D mousePoint = userPoint(transform, @event);
		if (mousePoint != null)
			if (boardShape.getSelectOnLine())
			{
				double result = boardShape.howCloseIsPoint(mousePoint, transform);
				if (result >= 0 && mousePoint != null)
				{
					moving = true;
					// The press point in user coordinates; on release the move is measured from
					// this point.
					moveStartPoint = mousePoint;
				}
			}
			else if (boardShape.contains(userPoint(transform, @event)))
			{
				moving = true;
				moveStartPoint = mousePoint;
			}

		return false;
	}

	public virtual bool mouseReleased(BoardTransform transform, drasalix.chess.mouse.MouseEvent @event)
	{
		mouseDown = false;
		
		// The release point in user coordinates, used by every branch below.
		drasalix.chess.geom.Point2D point = userPoint(transform, @event);

		if (creating)
		{
			if (points.isEmpty())
			{
				// The first click's screen coordinates are kept for the close-the-polygon distance
				// test.
				firstX = @event.getX();
				firstY = @event.getY();
				points.addElement(point);
			}
			else if (polyline)
			{
				points.addElement(point);
				// For EditableLine, which sets a count of 2, the second release finishes creation.
				if (points.size() == polylinePoints)
				{
					creating = false;
					boardShape.createFinished(transform);
				}
			}
			else if (Math.Pow(firstX - @event.getX(), 2) + Math.Pow(firstY - @event.getY(), 2) < closeDistance)
			{
				// The closing release adds no vertex; closePath joins the last vertex back to the
				// first.
				creating = false;
				closed = true;
				boardShape.createFinished(transform);
			}
			else
				points.addElement(point);
			
			// Rebuilt after every creation release so the partial outline shows as it grows.
			updateShape();
			
			return true;
		}
		else if (editIndex >= 0)
		{
			points.setElementAt(point, editIndex);
			editIndex = -1;
			updateShape();
			return true;
		}
		else if (moving)
		{
			// The translation is the release point minus the press point in user space, applied in
			// place to every vertex; pressing at (10,10) and releasing at (13,8) moves each vertex
			// by (3,-2).
			double diffX = point.getX() - moveStartPoint.getX(),
				   diffY = point.getY() - moveStartPoint.getY();
			java.util.Iterator iter = points.iterator();
			while (iter.hasNext())
			{
				point = (drasalix.chess.geom.Point2D)iter.next();
				point.setLocation(point.getX() + diffX, point.getY() + diffY);
			}
			moving = false;
			updateShape();
			return true;
		}
		else
		{
			editIndex = -1;
			return false;
		}
	}

	public virtual void setMoveOnly(bool value)
	{
		moveOnly = value;
	}

	/// <summary>
	/// Starts the piece with an empty path; the vertex list is reset by create(), not here.
	/// </summary>
	public virtual void setPiece(Piece piece)
	{
		boardShape = (BoardShape)piece;
		boardShape.setShape(new drasalix.chess.geom.GeneralPath());
	}

	/// <summary>
	/// Switches to open-polyline mode, where creation ends after the given number of points instead
	/// of by returning to the first click.
	/// </summary>
	public virtual void setPolyline(int points)
	{
		polyline = true;
		polylinePoints = points;
	}

	/// <summary>
	/// Rebuilds the piece's path from the points, closed once the polygon has been closed.
	/// </summary>
	private void updateShape()
	{
		drasalix.chess.geom.GeneralPath path = new drasalix.chess.geom.GeneralPath();
		for (int i = 0; i < points.size(); i++)
		{
			drasalix.chess.geom.Point2D point = (drasalix.chess.geom.Point2D)points.elementAt(i);
			if (i == 0)
				path.moveTo(point.getX(), point.getY());
			else
				path.lineTo(point.getX(), point.getY());
		}
		if (closed)
			path.closePath();
		boardShape.setShape(path);
	}

	/// <summary>
	/// Converts a mouse position from screen to user coordinates; if the transform cannot be
	/// inverted, the result point is returned as it was constructed.
	/// </summary>
	private drasalix.chess.geom.Point2D userPoint(BoardTransform transform, drasalix.chess.mouse.MouseEvent @event)
	{
		drasalix.chess.geom.Point2D point = new drasalix.chess.geom.Point2D.Double(@event.getX(), @event.getY());
		drasalix.chess.geom.Point2D result = new drasalix.chess.geom.Point2D.Double();
		try
		{
			transform.inverseTransform(point, result);
		}
		catch (drasalix.chess.geom.NoninvertibleTransformException)
		{
		}
		return result;
	}



	private BoardShape boardShape;
	private java.util.Vector points;
	/// <summary>
	/// Screen coordinates of the first click made during creation.
	/// </summary>
	private int firstX, firstY;
	/// <summary>
	/// -1 means no vertex is grabbed; otherwise it is the index in points of the vertex being
	/// dragged.
	/// </summary>
	private int editIndex;
	private bool moveOnly;
	private bool moving;
	private drasalix.chess.geom.Point2D moveStartPoint;
	private bool creating;
	private bool mouseDown;
	private bool closed;
	/// <summary>
	/// Compared with the squared pixel distance between the first and the final click.
	/// </summary>
	private double closeDistance;
	private bool polyline;
	private int polylinePoints;
}

}
