/*
 * Draws and edits one external spring that links a side of a component to another component, a
 * bar, or the viewable border, and turns mouse gestures on it into model changes through the
 * editor's HelixBuilder. The SmartSpring holds hooks in a side-independent spring space where the
 * spring runs along x; resolve maps its points to board coordinates for this piece's side, and
 * unresolve maps board points back. update rebuilds the spring from the model connection, and drag
 * moves its free end to a preview target. finishDrag restores the spring with update, then commits
 * the target inside a component transaction. doubleClick toggles stretchiness.
 */
namespace drasalix.felix
{
	using System;
	using com.ms.vjsharp.cor;
	using com.ms.vjsharp.lang;
	using drasalix.chess;
	using drasalix.chess.geom;
	using drasalix.chess.graphics;
	using drasalix.helix;
	using drasalix.helix.core;
	
	public class ExternalPiece : drasalix.chess.AbstractPiece
	{
		/// <summary>
		/// Created on the first getEditor call and reused afterwards.
		/// </summary>
		private ExternalEditor externalEditor = null;
		private ComponentPiece component;
		private int side;
		/// <summary>
		/// Model connection for this side, fetched once in the constructor from the component's
		/// connected object.
		/// </summary>
		private drasalix.helix.core.ExternalConnection external;
		private EditorInterface felixEditor = null;
		/// <summary>
		/// Hooks, drag point and bounds of the spring, all in spring space; every point read from
		/// it goes through resolve before drawing or hit testing.
		/// </summary>
		private SmartSpring spring = new SmartSpring(drasalix.felix.ExternalPiece.RIM_SIZE);
		/// <summary>
		/// Recomputed on every draw from the editor's error set for this side's axis.
		/// </summary>
		private bool error = false;
		
        /// <summary>
        /// Margin used to pad bounds, to build the spring, and as the screen-distance limit in
        /// howCloseIsPoint.
        /// </summary>
        [JavaFlags(24)]
        public const int RIM_SIZE = 5;
		
		private const int RIM = 6;
		private const int OFFSET = 3;
		
		public ExternalPiece(ComponentPiece component, int side, EditorInterface felixEditor) : base()
		{
			this.felixEditor = felixEditor;
			this.component = component;
			this.side = side;
			this.external = component.getConnectedObject().getExternalConnection(side);
			// The piece starts hidden; pressed later hides and shows it again.
			this.hide();
		}
		
		virtual public void  copyIfReversible()
		{
			// Looks up the target's connection on the side this connection attaches to.
			// copyReversible is called on it only when the target is not a bar and that connection
			// points back at this component.
			drasalix.helix.core.ConnectedObject connectTo = this.external.getConnectToObject();
			if (connectTo != null && !connectTo.isBar())
			{
				drasalix.helix.core.ExternalConnection reverseCon = connectTo.getExternalConnection(this.external.getConnectionSide());
				if (reverseCon.getConnectToObject() == this.component.getConnectedObject())
					reverseCon.copyReversible();
			}
		}
		
		override public bool doesPointSelect(drasalix.chess.geom.Point2D point)
		{
			return false;
		}
		
		override public void  doubleClick()
		{
			// Switching stretchiness on also resets the length to 0; the mirror copy and
			// updateConnections follow in both cases.
			if (this.external.isStretchy())
				this.external.setStretchy(false);
			else
			{
				this.external.setStretchy(true);
				this.external.setLength(0);
			}
			this.copyIfReversible();
			this.component.updateConnections();
		}
		
		virtual public void  drag(drasalix.chess.geom.Point point)
		{
			// The drag point is stored in spring space, so it is unresolved first; draw resolves
			// it back.
			this.spring.setDragPoint(this.unresolve(point));
			drasalix.chess.Piece closest = this.felixEditor.getClosestPiece(this.component, this.side, point);
			// With no nearby piece, the end hooks onto the viewable border side the editor picks
			// for this point.
			if (closest == null)
				this.spring.setEnd(this.getBorderSpringHook(this.felixEditor.getBorderSide(this.side, point), this.side));
			else
			{
				int direction = Helix.NONE;
				drasalix.chess.geom.Rectangle2D rect = closest.getBoundingBox();
				// For a left or right side, the target's left and right edges compete, otherwise
				// its top and bottom edges. The nearer edge by point-to-segment distance wins, and
				// a tie goes to RIGHT or BOTTOM because the test is strict. Example: box x 100 to
				// 200 with the point at x 140 gives LEFT.
				if (this.side == Helix.LEFT || this.side == Helix.RIGHT)
				{
					drasalix.chess.geom.Line2D l1 = new drasalix.chess.geom.Line2D.Double(rect.getX(), rect.getY(), rect.getX(), rect.getMaxY());
					drasalix.chess.geom.Line2D l2 = new drasalix.chess.geom.Line2D.Double(rect.getMaxX(), rect.getY(), rect.getMaxX(), rect.getMaxY());
					direction = l1.ptSegDist(point) < l2.ptSegDist(point)?Helix.LEFT:Helix.RIGHT;
				}
				else
				{
					drasalix.chess.geom.Line2D l1 = new drasalix.chess.geom.Line2D.Double(rect.getX(), rect.getY(), rect.getMaxX(), rect.getY());
					drasalix.chess.geom.Line2D l2 = new drasalix.chess.geom.Line2D.Double(rect.getX(), rect.getMaxY(), rect.getMaxX(), rect.getMaxY());
					direction = l1.ptSegDist(point) < l2.ptSegDist(point)?Helix.TOP:Helix.BOTTOM;
				}
				// Components hook onto their justified box; anything else is treated as a bar and
				// hooks onto its line box.
				if (closest is ComponentPiece)
					this.spring.setEnd(this.getSpringHook(((ComponentPiece) closest).getJustifiedBox(), direction, this.side));
				else
					this.spring.setEnd(this.getSpringHook(((BarPiece) closest).getLineBox(), direction, this.side));
			}
			// Unlike update, these bounds get only the cross-axis RIM_SIZE padding from resolve,
			// not the extra all-round margin.
			this.setBoundingBox(this.resolve(this.spring.getBounds()));
		}
		
		override public void  draw(drasalix.chess.BoardContext context, drasalix.chess.geom.Rectangle2D bounds)
		{
			// Left and right sides check the horizontal error set, and top and bottom sides the
			// vertical one, keyed by this component's connected object.
			if (this.side == Helix.LEFT || this.side == Helix.RIGHT)
				this.error = this.felixEditor.getHorizontalErrors().contains((System.Object) this.component.getConnectedObject());
			else
				this.error = this.felixEditor.getVerticalErrors().contains((System.Object) this.component.getConnectedObject());
			// While dragging, a curve from the drag point to the drag end is drawn first, in the
			// drag colour.
			if (this.spring.doDrag())
				this.drawEdit(context, this.resolve(this.spring.getDragPoint()), this.resolve(this.spring.getDragCurve1()), this.resolve(this.spring.getDragCurve2()), this.resolve(this.spring.getDragEnd()));
			// The B to E polyline is drawn beneath the main A to B spring; drawDisjoint skips it
			// when B or C is null.
			this.drawDisjoint(context, this.resolve(this.spring.getB()), this.resolve(this.spring.getC()), this.resolve(this.spring.getD()), this.resolve(this.spring.getE()));
			bool isEditing = this.felixEditor.getEditSide() == this.side;
			// The spring is highlighted when the editor is editing this side or the piece is hit;
			// the last argument is 4 when hit and 1 otherwise.
			SpringDrawing.draw(context, this.resolve(this.spring.getA()), this.resolve(this.spring.getB()), isEditing || this.getHit(), this.external.isMinimumLength(), this.external.isPreferredLength(), this.external.isStretchy(), this.external.isLocked(), false, this.error, this.external.getLength(), this.external.getFlexibility(), this.isReversibleOrBorder(), !this.getHit()?1:4);
		}
		
		private void  drawDisjoint(drasalix.chess.BoardContext context, drasalix.chess.geom.Point p1, drasalix.chess.geom.Point p2, drasalix.chess.geom.Point p3, drasalix.chess.geom.Point p4)
		{
			// Needs at least two points; the third and fourth extend the path only when present.
			if (p1 == null || p2 == null)
				return ;
			
			// During a drag only the paint changes and the current stroke is kept; otherwise a
			// stroke in the loose colour is set, 6 when hit and 1 otherwise.
			if (this.spring.doDrag())
				context.setPaint(Colors.drag());
			else
				context.setStroke(new drasalix.chess.graphics.CBasicStroke(Colors.loose(), !this.getHit()?1:6));
			drasalix.chess.geom.GeneralPath path = new drasalix.chess.geom.GeneralPath();
			path.moveTo(p1.x, p1.y);
			path.lineTo(p2.x, p2.y);
			if (p3 != null)
				path.lineTo(p3.x, p3.y);
			if (p4 != null)
				path.lineTo(p4.x, p4.y);
			context.draw(path);
		}
		
		private void  drawEdit(drasalix.chess.BoardContext context, drasalix.chess.geom.Point start, drasalix.chess.geom.Point curve1, drasalix.chess.geom.Point curve2, drasalix.chess.geom.Point end)
		{
			context.setPaint(Colors.drag());
			drasalix.chess.geom.GeneralPath path = new drasalix.chess.geom.GeneralPath();
			path.moveTo(start.x, start.y);
			// Cubic curve from start to end, bent by the two control points.
			path.curveTo(curve1.x, curve1.y, curve2.x, curve2.y, end.x, end.y);
			context.draw(path);
		}
		
		virtual public void  finishDrag(drasalix.chess.geom.Point point)
		{
			// A release without a drag in progress does nothing, which lets ExternalEditor call
			// this on every release.
			if (!this.spring.doDrag())
				return ;
			try
			{
				// Clearing the drag point and calling update first puts the spring back on the
				// model's current target before the new connection is built.
				this.spring.setDragPoint(null);
				this.update();
				// The model changes from here to endTransaction run inside one component
				// transaction, and an exception goes to cancelTransaction instead.
				this.getComponentPiece().startTransaction("External Connection");
				drasalix.chess.Piece closest = this.felixEditor.getClosestPiece(this.component, this.side, point);
				drasalix.helix.HelixBuilder builder = this.felixEditor.getBuilder();
				drasalix.helix.HelixObject fromObj = this.component.getConnectedObject().getObject();
				if (closest == null)
					builder.connectToBorder(fromObj, this.side, this.felixEditor.getBorderSide(this.side, point));
				else
				{
					drasalix.chess.geom.Rectangle2D rect = closest.getBoundingBox();
					drasalix.helix.HelixObject toObj = null;
					if (closest is BarPiece)
						toObj = ((BarPiece) closest).getConnectedObject().getObject();
					else
						toObj = ((ComponentPiece) closest).getConnectedObject().getObject();
					// This is the same nearer-edge test as in drag, so the committed edge matches
					// the preview, and a change to one belongs in both. The connection is made one
					// way; the reverse side is touched only by copyIfReversible.
					if (this.side == Helix.LEFT || this.side == Helix.RIGHT)
					{
						drasalix.chess.geom.Line2D l1 = new drasalix.chess.geom.Line2D.Double(rect.getX(), rect.getY(), rect.getX(), rect.getMaxY());
						drasalix.chess.geom.Line2D l2 = new drasalix.chess.geom.Line2D.Double(rect.getMaxX(), rect.getY(), rect.getMaxX(), rect.getMaxY());
						if (l1.ptSegDist(point) < l2.ptSegDist(point))
							builder.connectOneWay(fromObj, this.side, toObj, Helix.LEFT);
						else
							builder.connectOneWay(fromObj, this.side, toObj, Helix.RIGHT);
					}
					else
					{
						drasalix.chess.geom.Line2D l1 = new drasalix.chess.geom.Line2D.Double(rect.getX(), rect.getY(), rect.getMaxX(), rect.getY());
						drasalix.chess.geom.Line2D l2 = new drasalix.chess.geom.Line2D.Double(rect.getX(), rect.getMaxY(), rect.getMaxX(), rect.getMaxY());
						if (l1.ptSegDist(point) < l2.ptSegDist(point))
							builder.connectOneWay(fromObj, this.side, toObj, Helix.TOP);
						else
							builder.connectOneWay(fromObj, this.side, toObj, Helix.BOTTOM);
					}
				}
				this.copyIfReversible();
				if (this.external.isFixedLengthOnly())
					this.getComponentPiece().updateConnectionsAndHold();
				else
					this.getComponentPiece().updateConnections();
				this.getComponentPiece().endTransaction();
			}
			catch (System.Exception exception)
			{
				// The exception is wrapped as a Java throwable, and its message becomes the cancel
				// reason.
				java.lang.Throwable wrapped = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(exception);
				this.getComponentPiece().cancelTransaction(((System.Exception) wrapped).Message);
			}
		}
		
		private SpringHook getBorderSpringHook(int side)
		{
			// Builds a hook on the viewable area's edge in spring space. For LEFT and RIGHT, x is
			// the edge column and top and bottom span the full height; for TOP and BOTTOM, x holds
			// the edge row and top and bottom span the width. Example: width 800 and height 600
			// with RIGHT give x 799, top 0, bottom 599. Any other side throws
			// IllegalArgumentException.
			int x1 = 0;
			int y1 = 0;
			int x2 = (this.felixEditor.getViewableWidth() - 1);
			int y2 = (this.felixEditor.getViewableHeight() - 1);
			SpringHook hook = new SpringHook();
			switch (side)
			{
				
				case Helix.LEFT:  hook.x = x1; hook.top = y1; hook.bottom = y2; break;
				
				case Helix.RIGHT:  hook.x = x2; hook.top = y1; hook.bottom = y2; break;
				
				case Helix.TOP:  hook.x = y1; hook.top = x1; hook.bottom = x2; break;
				
				case Helix.BOTTOM:  hook.x = y2; hook.top = x1; hook.bottom = x2; break;
				
				default:  throw new java.lang.IllegalArgumentException("Unknown side for getting spring hook"); 
			}
			return hook;
		}

		private SpringHook getBorderSpringHook(int side, int direction)
		{
			// x is mirrored for the direction the same way resolve mirrors it, so resolving the
			// hook gives back its board position. Example: width 800, side LEFT, direction LEFT
			// gives x 800, which resolves to 0.
			SpringHook hook = this.getBorderSpringHook(side);
			if (direction == Helix.LEFT)
				hook.x = (this.felixEditor.getViewableWidth() - hook.x);
			if (direction == Helix.TOP)
				hook.x = (this.felixEditor.getViewableHeight() - hook.x);
			return hook;
		}
		
		private SpringHook getBarSpringHook(drasalix.helix.HelixBar bar, int side, int direction)
		{
			// Takes the span from the border hook and replaces x with the bar's distance shifted
			// by the scroll position, then mirrors it for LEFT and TOP. Example: distance 100,
			// scroll x 20 and width 800 with direction LEFT give 800 - 120 = 680.
			SpringHook hook = this.getBorderSpringHook(side);
			hook.x = bar.getDistance();
			if (direction == Helix.RIGHT)
				hook.x += this.felixEditor.getScrollPositionX();
			if (direction == Helix.LEFT)
			{
				hook.x += this.felixEditor.getScrollPositionX();
				hook.x = (this.felixEditor.getViewableWidth() - hook.x);
			}
			if (direction == Helix.BOTTOM)
				hook.x += this.felixEditor.getScrollPositionY();
			if (direction == Helix.TOP)
			{
				hook.x += this.felixEditor.getScrollPositionY();
				hook.x = (this.felixEditor.getViewableHeight() - hook.x);
			}
			return hook;
		}
		
		virtual public ComponentPiece getComponentPiece()
		{
			return this.component;
		}
		
		override public drasalix.chess.PieceEditor getEditor()
		{
			if (this.externalEditor == null)
				this.externalEditor = new ExternalEditor(this);
			return this.externalEditor;
		}
		
		[JavaFlags(0)]
		virtual public drasalix.helix.core.ExternalConnection getExternal()
		{
			return this.external;
		}
		
		virtual public EditorInterface getFelixEditor()
		{
			return this.felixEditor;
		}
		
		private static SpringHook getSpringHook(java.awt.Rectangle rectangle, int side)
		{
			// LEFT and TOP hooks sit one unit before the box origin, and RIGHT and BOTTOM hooks at
			// origin plus size. Example: a box at (10, 20) sized 30 by 40 gives LEFT x 9 spanning
			// 20 to 60, and RIGHT x 40.
			int x1 = rectangle.x;
			int y1 = rectangle.y;
			int x2 = rectangle.x + rectangle.width;
			int y2 = rectangle.y + rectangle.height;
			SpringHook hook = new SpringHook();
			switch (side)
			{
				
				case Helix.LEFT:  hook.x = x1 - 1; hook.top = y1; hook.bottom = y2; break;
				
				case Helix.RIGHT:  hook.x = x2; hook.top = y1; hook.bottom = y2; break;
				
				case Helix.TOP:  hook.x = y1 - 1; hook.top = x1; hook.bottom = x2; break;
				
				case Helix.BOTTOM:  hook.x = y2; hook.top = x1; hook.bottom = x2; break;
				
				default:  throw new java.lang.IllegalArgumentException("Unknown side for getting spring hook"); 
			}
			return hook;
		}
		
		private SpringHook getSpringHook(java.awt.Rectangle rectangle, int side, int direction)
		{
			// Applies the same direction mirroring as the two-argument border hook, here to a box
			// hook.
			SpringHook hook = drasalix.felix.ExternalPiece.getSpringHook(rectangle, side);
			if (direction == Helix.LEFT)
				hook.x = (this.felixEditor.getViewableWidth() - hook.x);
			if (direction == Helix.TOP)
				hook.x = (this.felixEditor.getViewableHeight() - hook.x);
			return hook;
		}
		
		override public double howCloseIsPoint(drasalix.chess.geom.Point2D point, drasalix.chess.BoardTransform transform)
		{
			double answer = - 1;
			// The distance is the minimum over segments A-B, B-C, C-D and D-E, stopping at the
			// first missing point.
			drasalix.chess.geom.Point p1 = this.resolve(this.spring.getA());
			drasalix.chess.geom.Point p2 = this.resolve(this.spring.getB());
			drasalix.chess.geom.Point p3 = this.resolve(this.spring.getC());
			drasalix.chess.geom.Point p4 = this.resolve(this.spring.getD());
			drasalix.chess.geom.Point p5 = this.resolve(this.spring.getE());
			answer = new drasalix.chess.geom.Line2D.Double(p1, p2).ptSegDist(point);
			if (p3 != null)
			{
				answer = System.Math.Min(answer, new drasalix.chess.geom.Line2D.Double(p2, p3).ptSegDist(point));
				if (p4 != null)
				{
					answer = System.Math.Min(answer, new drasalix.chess.geom.Line2D.Double(p3, p4).ptSegDist(point));
					if (p5 != null)
						answer = System.Math.Min(answer, new drasalix.chess.geom.Line2D.Double(p4, p5).ptSegDist(point));
				}
			}
			// The board distance is scaled to screen size and compared with RIM_SIZE: inside the
			// limit the unscaled distance is returned, otherwise -1. Example: distance 2 at scale
			// 2 gives 4, under 5, so 2 is returned; at scale 3 it gives 6, so -1.
			double d = answer * transform.getRoughScale();
			if (d < drasalix.felix.ExternalPiece.RIM_SIZE)
				return answer;
			else
				return  - 1;
		}
		
		virtual public bool isReversible()
		{
			// True when the target's connection on the attachment side points back at this
			// component. Unlike isReversibleOrBorder, bars are not excluded, and having no target
			// gives false.
			drasalix.helix.core.ConnectedObject connectTo = this.external.getConnectToObject();
			if (connectTo != null)
			{
				drasalix.helix.core.ExternalConnection reverseCon = connectTo.getExternalConnection(this.external.getConnectionSide());
				if (reverseCon.getConnectToObject() == this.component.getConnectedObject())
					return true;
			}
			return false;
		}
		
		virtual public bool isReversibleOrBorder()
		{
            drasalix.helix.core.ConnectedObject connectTo = this.external.getConnectToObject();
			// A border target or a bar counts as true; a component target counts only when its
			// reverse connection points back here.
			if (connectTo != null && !connectTo.isBar())
			{
				drasalix.helix.core.ExternalConnection reverseCon = connectTo.getExternalConnection(this.external.getConnectionSide());
				if (reverseCon.getConnectToObject() == this.component.getConnectedObject())
					return true;
                else
                    return false;
			}
			else
				return true;
		}
		
		virtual public void  pressed()
		{
			this.felixEditor.selectSide(this.component, this.side);
			this.getComponentPiece().piecePressed();
			this.hide();
			this.show();
		}

        virtual public void click(drasalix.chess.geom.Point mouseLocation)
        {
            this.felixEditor.sideClicked(this.component, this.side, mouseLocation);
        }
		
		/// <summary>
		/// Maps a spring-space point to board space for this side as a new point, leaving the
		/// argument unchanged; null maps to null. RIGHT is the identity, LEFT mirrors x across the
		/// viewable width, BOTTOM swaps x and y, and TOP maps (x, y) to (y, height - x). Example:
		/// height 600 with TOP maps (100, 50) to (50, 500).
		/// </summary>
		private drasalix.chess.geom.Point resolve(drasalix.chess.geom.Point springPoint)
		{
			if (springPoint == null)
				return null;
			else
			{
				springPoint = new drasalix.chess.geom.Point(springPoint);
				switch (this.side)
				{
					
					case Helix.LEFT: 
						springPoint.x = this.felixEditor.getViewableWidth() - springPoint.x;
						break;
					
					case Helix.RIGHT: 
						break;
					
					case Helix.TOP: 
						int temp = springPoint.x;
						springPoint.x = springPoint.y;
						springPoint.y = this.felixEditor.getViewableHeight() - temp;
						break;
					
					case Helix.BOTTOM: 
						int temp2 = springPoint.x;
						springPoint.x = springPoint.y;
						springPoint.y = temp2;
						break;
					
					default: 
						throw new java.lang.RuntimeException("resolve exception");
					
				}
				return springPoint;
			}
		}
		
		private drasalix.chess.geom.Rectangle resolve(drasalix.chess.geom.Rectangle rectangle)
		{
			// Two opposite corners are resolved and Rectangle.add builds the box that encloses
			// them, since mirroring or swapping can reorder the corners.
			drasalix.chess.geom.Rectangle answer = new drasalix.chess.geom.Rectangle(this.resolve(new drasalix.chess.geom.Point(rectangle.x, rectangle.y)));
			answer.add(this.resolve(new drasalix.chess.geom.Point(rectangle.x + rectangle.width, rectangle.y + rectangle.height)));
			// The padding goes across the spring's run: vertical for LEFT and RIGHT, horizontal
			// otherwise.
			if (this.side == Helix.LEFT || this.side == Helix.RIGHT)
				return new drasalix.chess.geom.Rectangle(answer.x, answer.y - drasalix.felix.ExternalPiece.RIM_SIZE, answer.width, answer.height + 2 * drasalix.felix.ExternalPiece.RIM_SIZE);
			else
				return new drasalix.chess.geom.Rectangle(answer.x - drasalix.felix.ExternalPiece.RIM_SIZE, answer.y, answer.width + 2 * drasalix.felix.ExternalPiece.RIM_SIZE, answer.height);
		}
		
		/// <summary>
		/// Inverse of resolve for this side. Example: height 600 with TOP maps (50, 500) back to
		/// (600 - 500, 50) = (100, 50).
		/// </summary>
		private drasalix.chess.geom.Point unresolve(drasalix.chess.geom.Point springPoint)
		{
			if (springPoint == null)
				return null;
			else
			{
				springPoint = new drasalix.chess.geom.Point(springPoint);
				switch (this.side)
				{
					
					case Helix.LEFT: 
						springPoint.x = this.felixEditor.getViewableWidth() - springPoint.x;
						break;
					
					case Helix.RIGHT: 
						break;
					
					case Helix.TOP: 
						int temp = springPoint.x;
						springPoint.x = this.felixEditor.getViewableHeight() - springPoint.y;
						springPoint.y = temp;
						break;
					
					case Helix.BOTTOM: 
						int temp2 = springPoint.x;
						springPoint.x = springPoint.y;
						springPoint.y = temp2;
						break;
					
					default: 
						throw new java.lang.RuntimeException("unresolve exception");
					
				}
				return springPoint;
			}
		}
		
		virtual public void  update()
		{
			// The start hook sits on this component's justified box, facing its own side.
			this.spring.setStart(this.getSpringHook(this.component.getJustifiedBox(), this.side, this.side));
			// The end goes on the viewable border when there is no target, on a bar's line, or on
			// the target component's justified box, each at the connection side the model records.
			drasalix.helix.core.ConnectedObject toObj = this.external.getConnectToObject();
			if (toObj == null)
			{
				this.spring.setEnd(this.getBorderSpringHook(this.external.getConnectionSide(), this.side));
			}
			else if (toObj.isBar())
				this.spring.setEnd(this.getBarSpringHook((drasalix.helix.HelixBar) toObj.getObject(), this.external.getConnectionSide(), this.side));
			else
			{
				java.awt.Rectangle rect = ComponentPiece.getJustifiedBox(toObj);
				this.spring.setEnd(this.getSpringHook(rect, this.external.getConnectionSide(), this.side));
			}
			drasalix.chess.geom.Rectangle rect2 = this.resolve(this.spring.getBounds());
			// Adds RIM_SIZE on every side on top of resolve's padding, so the final margin is 2 *
			// RIM_SIZE across the spring and RIM_SIZE along it; with RIM_SIZE 5 that is 10 and 5.
			this.setBoundingBox(new drasalix.chess.geom.Rectangle(rect2.x - drasalix.felix.ExternalPiece.RIM_SIZE, rect2.y - drasalix.felix.ExternalPiece.RIM_SIZE, rect2.width + 2 * drasalix.felix.ExternalPiece.RIM_SIZE, rect2.height + 2 * drasalix.felix.ExternalPiece.RIM_SIZE));
		}
	}
}
