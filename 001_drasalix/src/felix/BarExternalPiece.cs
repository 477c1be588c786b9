/*
 * Draws and edits one side's external connection of a bar as a spring. The spring runs from the
 * bar's handle box to either a neighbour bar or the edge of the viewable area. The SmartSpring
 * works in a frame that does not depend on the side; resolve and unresolve map its points to and
 * from board coordinates by mirroring for LEFT and swapping axes for TOP and BOTTOM. update
 * rebuilds both spring ends from the current connection, and drag moves a temporary end toward the
 * closest bar or border. finishDrag writes the new connection through the editor's builder inside
 * a transaction. When the neighbour connects back to this bar, copyReversible keeps the two
 * connections in step.
 */
using System;
using com.ms.vjsharp.util;
using com.ms.vjsharp.lang;
using drasalix.chess;
using drasalix.chess.geom;
using drasalix.helix;
using drasalix.helix.core;
using GeneralPath = drasalix.chess.geom.GeneralPath;
using Rectangle = drasalix.chess.geom.Rectangle;

namespace drasalix.felix
{

	public class BarExternalPiece:AbstractPiece
	{
		/// <summary>
		/// The connection is copied only when the neighbour's connection on the attached side
		/// points back to this bar's object. A connection to the border has no neighbour and is
		/// left alone.
		/// </summary>
		virtual public void copyIfReversible()
		{
			ConnectedObject neighbor = external.getConnectToObject();
			if (neighbor != null)
			{
				ExternalConnection reverseExternal =
					neighbor.getExternalConnection(external.getConnectionSide());
				if (reverseExternal.getConnectToObject() == barPiece.getConnectedObject())
					reverseExternal.copyReversible();
			}
		}
		public override bool doesPointSelect(Point2D point)
		{
			return false;
		}
		virtual public void click(Point mouseLocation)
		{
			felixEditor.sideClicked(barPiece, side, mouseLocation);
		}
		/// <summary>
		/// Turning stretchy on also resets the length to 0. Afterwards the reverse connection is
		/// synced and connections are recomputed, so both ends show the change.
		/// </summary>
		public override void doubleClick()
		{
			if (external.isStretchy())
				external.setStretchy(false);
			else
			{
				external.setStretchy(true);
				external.Length = 0;
			}
			copyIfReversible();
			barPiece.updateConnections();
		}
		virtual public void drag(Point point)
		{
			// The drag point is stored in the spring frame, but the closest-piece and border
			// lookups use the board point. When a bar is found, the end hooks onto its opposite
			// face; a RIGHT connection, for example, lands on the neighbour's LEFT face.
			spring.setDragPoint(unresolve(point));
			BarPiece bar = (BarPiece) felixEditor.getClosestPiece(barPiece, side, point);
			if (bar == null)
				spring.setEnd(getBorderSpringHook(
					felixEditor.getBorderSide(side, point), side));
			else
				spring.setEnd(getSpringHook(bar.getBox(),
					Helix.opposite(side), side));
			setBoundingBox(resolve(spring.getBounds()));
		}
		public override void draw(BoardContext context, Rectangle2D bounds)
		{
			// LEFT and RIGHT sides check the horizontal error set, and TOP and BOTTOM check the
			// vertical one. The result is passed on to SpringDrawing.
			bool reverseError = false;
			if (side == Helix.LEFT || side == Helix.RIGHT)
				reverseError =
					felixEditor.getHorizontalErrors().contains(barPiece.getConnectedObject());
			else
				reverseError =
					felixEditor.getVerticalErrors().contains(barPiece.getConnectedObject());
			// Drawing order is: the drag curve while dragging, then the loose segments B–E, then
			// the spring A–B on top.
			if (spring.doDrag())
				drawEdit(context, resolve(spring.getDragPoint()),
					resolve(spring.getDragCurve1()),
					resolve(spring.getDragCurve2()), resolve(spring.getDragEnd()));
			drawDisjoint(context, resolve(spring.getB()), resolve(spring.getC()), resolve(spring.getD()), resolve(spring.getE()));

			// The spring is highlighted when the editor is editing this side or the piece is hit.
			// The last argument is 2 when hit and 1 otherwise.
			bool edited = felixEditor.getEditSide() == side;
			SpringDrawing.draw(context, resolve(spring.getA()),
				resolve(spring.getB()), edited || getHit(), external.isMinimumLength(), external.isPreferredLength(),
				external.isStretchy(), external.isLocked(), false, reverseError,
				external.getLength(), external.getFlexibility(), isReversibleOrBorder(),
				getHit() ? 2 : 1);
		}
		private void  drawDisjoint(BoardContext context, Point p1, Point p2, Point p3, Point p4)
		{
			// The first two points are required; p3 and p4 are optional, so the path has one to
			// three segments.
			if (p1 == null || p2 == null)
				return ;
			if (spring.doDrag())
				context.setPaint(Colors.drag());
			else
				context.setPaint(Colors.loose());
			GeneralPath path = new GeneralPath();
			path.moveTo(p1.x, p1.y);
			path.lineTo(p2.x, p2.y);
			if (p3 != null)
				path.lineTo(p3.x, p3.y);
			if (p4 != null)
				path.lineTo(p4.x, p4.y);
			context.draw(path);
		}
		private void  drawEdit(BoardContext context, Point start, Point curve1, Point curve2, Point end)
		{
			context.setPaint(Colors.drag());
			GeneralPath path = new GeneralPath();
			path.moveTo(start.x, start.y);
			// This is a single cubic curve with two control points. All four points must be
			// non-null, which holds because draw calls it only while spring.doDrag() is true.
			path.curveTo(curve1.x, curve1.y, curve2.x, curve2.y, end.x, end.y);
			context.draw(path);
		}

		// This is where felixEditor creates a connection for this side
		virtual public void finishDrag(Point point)
		{
			// Clearing the drag point ends doDrag, and update rebuilds the spring before the
			// connection is changed.
			if (!spring.doDrag())
				return ;
			spring.setDragPoint(null);
			update();
            try
            {
                // All builder changes and connection updates sit between start and end. Any
                // exception cancels the transaction with the exception's message instead of ending
                // it.
                getBarPiece().startTransaction("Guide Connection");
                BarPiece bar = (BarPiece)felixEditor.getClosestPiece(barPiece, side, point);
                HelixBuilder builder = felixEditor.getBuilder();
                HelixObject thisOne = barPiece.getConnectedObject().Object;
                // As in drag: with no nearby bar, this side connects to the border. Otherwise it
                // makes a one-way connection to the neighbour's opposite side.
                if (bar == null)
                    builder.connectToBorder(thisOne, side, felixEditor.getBorderSide(side, point));
                else
                {
                    HelixObject neighbor = bar.getConnectedObject().getObject();
                    builder.connectOneWay(thisOne, side, neighbor, Helix.opposite(side));
                }
                copyIfReversible();
                // Connections that only allow a fixed length use updateConnectionsAndHold instead
                // of updateConnections.
                if (external.isFixedLengthOnly())
                    getBarPiece().updateConnectionsAndHold();
                else
                    getBarPiece().updateConnections();
                getBarPiece().endTransaction();
            }
            catch (Exception e)
            {
                getBarPiece().cancelTransaction(e.Message);
            }
		}
		private SpringHook getBorderSpringHook(int side)
		{
			int x1 = 0;
			int y1 = 0;
			int x2 = felixEditor.getViewableWidth();
			int y2 = felixEditor.getViewableHeight();
			SpringHook hook = new SpringHook();

			// When inside is set, the hook spans exactly the viewable area; otherwise it reaches 9
			// units past each end. For TOP and BOTTOM, x holds a y value and top/bottom hold x
			// values, matching the spring frame. For example, at 800x600, an inside LEFT hook is x
			// 0, top 0, bottom 601.
			if (inside)
			{
				switch (side)
				{
					
					case Helix.LEFT: 
						hook.x = x1;
						hook.top = y1;
						hook.bottom = y2 + 1;
						break;
					
					case Helix.RIGHT: 
						hook.x = x2;
						hook.top = y1;
						hook.bottom = y2 + 1;
						break;
					
					case Helix.TOP: 
						hook.x = y1;
						hook.top = x1;
						hook.bottom = x2 + 1;
						break;
					
					case Helix.BOTTOM: 
						hook.x = y2 - 1;
						hook.top = x1 + 1;
						hook.bottom = x2;
						break;
					
					default: 
						throw new java.lang.IllegalArgumentException("Unknown side for getting spring hook");
					
				}
			}
			else
			{
				switch (side)
				{
					
					case Helix.LEFT: 
						hook.x = x1;
						hook.top = y1 - 9;
						hook.bottom = y2 + 9 + 1;
						break;
					
					case Helix.RIGHT: 
						hook.x = x2 ;
						hook.top = y1 - 9;
						hook.bottom = y2 + 9 + 1;
						break;
					
					case Helix.TOP: 
						hook.x = y1;
						hook.top = x1 - 9;
						hook.bottom = x2 + 9 + 1;
						break;
					
					case Helix.BOTTOM: 
						hook.x = y2;
						hook.top = x1 - 9 + 1 ;
						hook.bottom = x2 + 9;
						break;
					
					default: 
						throw new java.lang.IllegalArgumentException("Unknown side for getting spring hook");
					
				}
			}
			return hook;
		}
		/// <summary>
		/// For a LEFT direction, x is mirrored across the viewable width; for TOP, across the
		/// height. RIGHT and BOTTOM are left as they are. For example, at width 800 a LEFT hook x
		/// of 0 becomes 800, and resolve maps it back to 0.
		/// </summary>
		private SpringHook getBorderSpringHook(int side, int direction)
		{
			SpringHook hook = getBorderSpringHook(side);
			if (direction == Helix.LEFT)
				hook.x = felixEditor.getViewableWidth() - hook.x;
			if (direction == Helix.TOP)
				hook.x = felixEditor.getViewableHeight() - hook.x;

			return hook;
		}
		virtual public BarPiece getBarPiece()
		{
			return barPiece;
		}
		public override PieceEditor getEditor()
		{
			if (externalEditor == null)
				externalEditor = new BarExternalEditor(this);
			return externalEditor;
		}
		virtual public ExternalConnection getExternal()
		{
			return external;
		}
		virtual public EditorInterface getFelixEditor()
		{
			return felixEditor;
		}
		/// <summary>
		/// The hook is the rectangle's face on the given side. x is the face coordinate, one less
		/// for LEFT and TOP, and top/bottom give the face's extent. For example, the rectangle
		/// (10,20,30,40) gives LEFT x 9, top 20, bottom 60, and BOTTOM x 60, top 10, bottom 40.
		/// </summary>
		private static SpringHook getSpringHook(Rectangle rectangle, int side)
		{
			int x1 = rectangle.x;
			int y1 = rectangle.y;
			int x2 = rectangle.x + rectangle.width;
			int y2 = rectangle.y + rectangle.height;
			SpringHook hook = new SpringHook();
			switch (side)
			{
				
				case Helix.LEFT: 
					hook.x = x1 - 1;
					hook.top = y1;
					hook.bottom = y2;
					break;
				
				case Helix.RIGHT: 
					hook.x = x2;
					hook.top = y1;
					hook.bottom = y2;
					break;
				
				case Helix.TOP: 
					hook.x = y1 - 1;
					hook.top = x1;
					hook.bottom = x2;
					break;
				
				case Helix.BOTTOM: 
					hook.x = y2;
					hook.top = x1;
					hook.bottom = x2;
					break;
				
				default: 
					throw new java.lang.IllegalArgumentException("Unknown side for getting spring hook");
				
			}
			return hook;
		}
		private SpringHook getSpringHook(Rectangle rectangle, int side, int direction)
		{
			SpringHook hook = getSpringHook(rectangle, side);

			if (direction == Helix.LEFT)
				hook.x = felixEditor.getViewableWidth() - hook.x;
			if (direction == Helix.TOP)
				hook.x = felixEditor.getViewableHeight() - hook.x;
			return hook;
		}
		/// <summary>
		/// The distance from the point to segment A–B counts only if, scaled by the rough scale, it
		/// stays under 4. For example, a distance of 3 is returned at scale 1 but gives -1 at scale
		/// 2.
		/// </summary>
		public override double howCloseIsPoint(Point2D point, BoardTransform transform)
		{
			double distance = -1;
			Point a = resolve(spring.getA());
			Point b = resolve(spring.getB());
			distance = new Line2D.Double(a, b).ptSegDist(point);
			double roughDistance = distance * transform.getRoughScale();
			if (roughDistance < 4)
				return distance;
			return - 1;
		}
		virtual public bool isReversible()
		{
			ConnectedObject neighbor = external.getConnectToObject();
			if (neighbor != null)
			{
				ExternalConnection reverseExternal =
					neighbor.getExternalConnection(external.getConnectionSide());
				if (reverseExternal.getConnectToObject() == barPiece.getConnectedObject())
					return true;
			}
			return false;
		}
		/// <summary>
		/// Works like isReversible, except that a connection with no neighbour (one to the border)
		/// also returns true.
		/// </summary>
		virtual public bool isReversibleOrBorder()
		{
			ConnectedObject neighbor = external.getConnectToObject();
			if (neighbor != null)
			{
				ExternalConnection reverseExternal =
					neighbor.getExternalConnection(external.getConnectionSide());
				if (reverseExternal.getConnectToObject() == barPiece.getConnectedObject())
					return true;
				else
					return false;
			}
			else
				return true;
		}
		virtual public void pressed()
		{
			felixEditor.selectSide(barPiece, side);
			getBarPiece().updateConnections();
		}
		/// <summary>
		/// RIGHT is unchanged, LEFT mirrors x across the width, TOP maps (x,y) to (y, height−x),
		/// and BOTTOM swaps the axes. The work is done on a copy. For example, at height 600 a TOP
		/// point (100,50) becomes (50,500), and unresolve turns it back into (100,50).
		/// </summary>
		private Point resolve(Point springPoint)
		{
			if (springPoint == null)
				return null;
			springPoint = new Point(springPoint);
			switch (side)
			{
				case Helix.LEFT: 
					springPoint.x = felixEditor.getViewableWidth() - springPoint.x;
					break;
				
				case Helix.RIGHT: 
					break;
				
				case Helix.TOP: 
					int temp = springPoint.x;
					springPoint.x = springPoint.y;
					springPoint.y = felixEditor.getViewableHeight() - temp;
					break;
				
				case Helix.BOTTOM: 
					temp = springPoint.x;
					springPoint.x = springPoint.y;
					springPoint.y = temp;
					break;
				
				default: 
					throw new java.lang.RuntimeException("resolve exception");
				
			}
			return springPoint;
		}
		/// <summary>
		/// Both corners are resolved and then joined, so a flip that reverses the corner order
		/// still gives a valid rectangle, which is then grown by 5 on every side. For example, at
		/// width 800 LEFT maps (100,0,50,20) to (650,0,50,20) and then to (645,-5,60,30).
		/// </summary>
		private Rectangle resolve(Rectangle rectangle)
		{
			Rectangle tempRect = new Rectangle(resolve(new Point(rectangle.x, rectangle.y)));
			tempRect.add(resolve(new Point(rectangle.x + rectangle.width,
				rectangle.y + rectangle.height)));
			return new Rectangle(tempRect.x - 5, tempRect.y - 5, tempRect.width + 10, tempRect.height + 10);
		}
		private Point unresolve(Point springPoint)
		{
			if (springPoint == null)
				return null;
			springPoint = new Point(springPoint);
			switch (side)
			{
				case Helix.LEFT: 
					springPoint.x = felixEditor.getViewableWidth() - springPoint.x;
					break;
				
				case Helix.RIGHT: 
					break;
				
				case Helix.TOP: 
					int temp = springPoint.x;
					springPoint.x = felixEditor.getViewableHeight() - springPoint.y;
					springPoint.y = temp;
					break;
				
				case Helix.BOTTOM: 
					temp = springPoint.x;
					springPoint.x = springPoint.y;
					springPoint.y = temp;
					break;
				
				default: 
					throw new java.lang.RuntimeException("unresolve exception");
				
			}
			return springPoint;
		}
		virtual public void update()
		{
			// The start hooks to the bar's own handle box. The end goes to the neighbour's handle
			// box, or to the border when there is no neighbour or the neighbour has no piece in
			// the editor.
			spring.setStart(getSpringHook(barPiece.getHandleBox(), side, side));
			ConnectedObject neighbor = external.getConnectToObject();
			if (neighbor == null)
				spring.setEnd(getBorderSpringHook(external.getConnectionSide(),
					side));
			else
			{
				BarPiece neighborPiece = felixEditor.getBarPiece((HelixBar) neighbor.getObject());
				if (neighborPiece == null)
					spring.setEnd(getBorderSpringHook(external.getConnectionSide(),
						side));
				else
					spring.setEnd(getSpringHook(neighborPiece.getHandleBox(),
						external.getConnectionSide(), side));
			}
			// On top of resolve's margin of 5, the box grows by another 5, so it reaches 10 past
			// the spring bounds on each side.
			Rectangle r = resolve(spring.getBounds());
			setBoundingBox(new Rectangle(r.x-5, r.y-5, r.width+10, r.height+10));
		}
		
		public BarExternalPiece(BarPiece barPiece, int side, EditorInterface felixEditor)
		{
            // A null bar is rejected before anything else reads it. The connection for this side
            // is taken from the bar's connected object, and the piece starts hidden.
            this.externalEditor = null;
            this.felixEditor = null;
            this.spring = new SmartSpring(0);
            this.inside = true;
            if (barPiece == null)
                throw new java.lang.NullPointerException("Null bar piece");
			this.felixEditor = felixEditor;
			this.barPiece = barPiece;
			this.side = side;
			this.external = barPiece.getConnectedObject().getExternalConnection(side);
			hide();
		}
		private BarExternalEditor externalEditor;
		private BarPiece barPiece;
		private int side;
		private ExternalConnection external;
		private EditorInterface felixEditor;
		private SmartSpring spring;
		private bool inside;
		private const int OFFSET = 3;
		public const int RIM_SIZE = 5;
	}
}
