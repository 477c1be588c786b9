namespace drasalix.felix
{
	
	using Point = drasalix.chess.geom.Point;
	using Rectangle = drasalix.chess.geom.Rectangle;
	
	/// <summary> Used to track a spring.  Does various automatic mode functions.  The start and
	/// end both must be non-null before doing anything.
	/// </summary>
    public class SmartSpring
	{
		private const int NEAR = 11;
		private const int CURVE_AMOUNT = 27;
		private SpringHook start = null;
		private SpringHook end = null;
		private Point dragPoint = null;
		private int dropAmount = 15;
		private int rimSize = 0;
		/// <summary>
		/// setStart, setEnd and setDragPoint mark the path dirty, so it is worked out again on the
		/// next read.
		/// </summary>
		private bool dirty = true;
		/// <summary>code map
		/// A - end of red
		/// B - beginning of blue
		/// C - end of blue before drag
		/// D - beginning of red before drag
		/// E - end of red before drag
		/// 
		/// </summary>
		private Point a = new Point();
        private Point b = new Point();
        private Point c = null;
        private Point d = null;
        private Point e = null;
        private Point dragCurve1 = null;
        private Point dragCurve2 = null;
        private Point dragEnd = null;

		public SmartSpring(int rimSize)
		{
			this.rimSize = rimSize;
		}
		
		public virtual  bool doDrag()
		{
			return dragPoint != null;
		}
		
		public virtual Point getA()
		{
            update();
			return a;
		}
		
		public virtual Point getB()
		{
			update();
			return b;
		}
		
		public virtual Rectangle getBounds()
		{
			Rectangle size = new Rectangle(getA());
			size.add(getB());
			if (getC() != null)
				size.add(getC());
			if (getD() != null)
				size.add(getD());
			if (getE() != null)
				size.add(getE());
			if (getDragPoint() != null)
				size.add(getDragPoint());
			if (getDragCurve1() != null)
				size.add(getDragCurve1());
			if (getDragCurve2() != null)
				size.add(getDragCurve2());
			if (getDragEnd() != null)
				size.add(getDragEnd());
			return size;
		}
		
		public virtual Point getC()
		{
			update();
			return c;
		}
		
		public virtual Point getD()
		{
			update();
			return d;
		}

        // Used to determine how many pixels the spring will need to extend

		private int getDeltaSpring()
		{
			// A positive value means the end lies to the right of the start.
			return end.x - start.x;
		}

        public virtual Point getDragCurve1()
		{
			update();
			return dragCurve1;
		}

        public virtual Point getDragCurve2()
		{
			update();
            return dragCurve2;
		}

        public virtual Point getDragEnd()
		{
			update();
            return dragEnd;
		}

        public virtual Point getDragPoint()
		{
			return dragPoint;
		}

        public virtual Point getE()
		{
			update();
			return e;
		}

		public virtual void setDragPoint(Point dragPoint)
		{
			this.dragPoint = dragPoint;
			dirty = true;
		}

        public virtual void setEnd(SpringHook end)
		{
			this.end = end;
			dirty = true;
		}

        public virtual void setStart(SpringHook start)
		{
			this.start = start;
			dirty = true;
		}
		
		private void  update()
		{
			if (!dirty)
				return ;
			
			// reset some stuff
			c = null;
			d = null;
			e = null;
			
			// Calculate the start point.  This is a straight line from the start's anchor
			// x adds rimSize while y is the middle of the start
			a.x = start.x + rimSize;
			a.y = (start.top + start.bottom) / 2;
			b.y = a.y;
			
			// With NEAR 11, ends 12 or more pixels to the right get a forward spring; anything
			// nearer or behind the start loops back.
			if (getDeltaSpring() > NEAR)
			{
				// If it's far enough away draw a forward curving spring			
				updateForwardSpring();
			}
			else
			{
				// If it's near then draw a backward curving spring
				updateBackwardSpring();
			}
			updateDrag();
			dirty = false;
		}
		
		// The spring must curve backwards	
		private void  updateBackwardSpring()
		{
			// start
			b.x = start.x + 22;
			c = new Point();
			c.x = b.x;
			
			// get the y middle of the end
			int middle = (end.top + end.bottom) / 2;
			
			// get the shortest path from the start to the end.
			bool onTop = a.y < middle;
			int moveAmount = onTop?(end.top - a.y):(a.y - end.bottom);
			
			// When the vertical gap is larger than dropAmount, the path goes straight to the end's
			// middle height. Otherwise it drops dropAmount pixels past the start's edge and closes
			// with a short vertical leg to the end edge when there is one.
			if (moveAmount > dropAmount)
			{
				// Draw a straight line if there is room
				if (dragPoint == null)
				{
					c.y = middle;
					d = new Point(end.x, c.y);
				}
				else
				{
					c.y = dragPoint.y;
					d = dragPoint;
				}
			}
			else
			{
				d = new Point();
				if (onTop)
				{
					c.y = start.bottom + dropAmount;
					d.y = c.y;
					if (dragPoint == null)
					{
						d.x = end.x;
						if (end.bottom < d.y)
							e = new Point(end.x, end.bottom);
					}
					else
					{
						d.x = dragPoint.x;
						e = dragPoint;
					}
				}
				else
				{
					c.y = start.top - dropAmount;
					d.y = c.y;
					if (dragPoint == null)
					{
						d.x = end.x;
						if (end.top > d.y)
							e = new Point(end.x, end.top);
					}
					else
					{
						d.x = dragPoint.x;
						e = dragPoint;
					}
				}
			}
		}
		
		private void  updateDrag()
		{
			if (dragPoint == null)
			{
				// No curve for the spring.
				dragCurve1 = null;
				dragCurve2 = null;
				dragEnd = null;
			}
			else
			{
				dragEnd = new Point();
				dragEnd.x = end.x;
				dragCurve1 = new Point();
				dragCurve2 = new Point();
				// The control points sit at one-third and two-thirds of the way between the drag
				// point and the end x, lifted CURVE_AMOUNT pixels above the reference y. With
				// dragPoint.x 30 and end.x 90, they come to 50 and 70.
				dragCurve1.x = ((2 * dragPoint.x) + dragEnd.x) / 3;
				dragCurve2.x = (dragPoint.x + (2 * dragEnd.x)) / 3;
				// The curve ends on the end's nearest edge, or at the drag height when that height
				// lies within the end.
				if (dragPoint.y > end.bottom)
				{
					dragEnd.y = end.bottom;
					dragCurve1.y = end.bottom - CURVE_AMOUNT;
				}
				else if (dragPoint.y < end.top)
				{
					dragEnd.y = end.top;
					dragCurve1.y = dragPoint.y - CURVE_AMOUNT;
				}
				else
				{
					dragEnd.y = dragPoint.y;
					dragCurve1.y = dragPoint.y - CURVE_AMOUNT;
				}
				dragCurve2.y = dragCurve1.y;
			}
		}
		
		// calculate a forward conected spring
		private void  updateForwardSpring()
		{
			if (dragPoint == null)
			{
				// Straight line to end
				b.x = end.x;
				// A closing vertical leg is added only when the start height lies outside the
				// end's top-to-bottom span.
				if (a.y < end.top)
					c = new Point(end.x, end.top);
				else if (a.y > end.bottom)
					c = new Point(end.x, end.bottom);
			}
			else
			{
				b.x = dragPoint.x;
				c = dragPoint;
			}
		}
	}
}
