using System;
using drasalix.chess.graphics;
using drasalix.chess.geom;
namespace drasalix.chess.@base
{
	/// <summary>
	/// Panner holds the amount to pan and manipulates the parts of the pan rectangles
	/// that are involved in the panning
	/// If lots of rectangles become invalid then they are made the whole window in
	/// recording InvalidAreas
	/// 
	/// </summary>
	public class BoardViewPanner
	{
		/*package*/
		public BoardViewBuffer buffer;
		/*package*/
		public BoardViewInvalidAreas invalidAreas;
		public BoardViewPanner()
		{
			// Both translates start at the origin, so the first pan is the whole current
			// translate.
			pan = new Point();
			lastTranslate = new Point2D.Double();
			lastMainTranslate = new Point2D.Double();
		}

		/// <summary>
		/// Calculates how much we need to pan new areas by
		/// Also translates the non pan main invalid area, which doesn't include the pane
		/// pan is never more than the size of the component minus the scroll bar
		/// </summary>
		/// <param name="currentTranslate">the whole translate we should be at</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public virtual void calculatePanAndMoveInvalidArea(Point2D.Double currentTranslate)
		{
			//how many pixels we have panned in x and y
			pan.x = com.ms.vjsharp.util.Utilities.doubleToInt(currentTranslate.x - lastTranslate.x);
			// The pan is measured against lastTranslate, which only panDirectDraw moves forward,
			// so pans keep adding up until a direct draw copies the screen; e.g. last x 10 and
			// current x 25 gives pan.x 15.
			pan.y = com.ms.vjsharp.util.Utilities.doubleToInt(currentTranslate.y - lastTranslate.y);
			// The main area is measured against its own last translate, so it moves only by what
			// changed since the previous call, not by the whole pan.
			invalidAreas.translateMainArea(com.ms.vjsharp.util.Utilities.doubleToInt(currentTranslate.x - lastMainTranslate.x), com.ms.vjsharp.util.Utilities.doubleToInt(currentTranslate.y - lastMainTranslate.y));
			setLastMainTranslate(currentTranslate);
		}

		/// <summary>
		/// Clears the minor invalidate areas. Need to do this after we have done
		/// draw complete so that redraw won't also try and do it since
		/// it doesn't have panx from the next invalidate
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public virtual void clearMinorInvalidAreas()
		{
			invalidAreas.clearMinorAreas();
		}

		/// <summary>
		/// after the last paint is complete the pan is now nothing
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public virtual void clearPan()
		{
			// After this hasPanned is false, so invalidateAndClearLostArea does nothing until the
			// next pan is calculated.
			pan.x = pan.y = 0;
		}

		public virtual Point2D.Double getLastMainTranslate()
		{
			return lastMainTranslate;
		}

		public virtual Point2D.Double getLastTranslate()
		{
			return lastTranslate;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public virtual Point getPan()
		{
			// A copy is returned so callers can't change the pan without taking the lock.
			return new Point(pan);
		}

		/// <summary>
		/// Has a translate been performed since setTranslate was last sent down to swing
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public virtual bool hasPanned()
		{
			return !(pan.x == 0 && pan.y == 0);
		}

		/// <summary>
		/// Invalidates and clears the lost area. Clears is ignored in the case
		/// of direct draw where the background is not needed. The clearing is
		/// performed in the fancy draw method of BoardViewBuffer - so drawToGraphics
		/// doesn't have to do it
		/// </summary>
		/// <param name="graphics"></param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		/*package*/
		public virtual void invalidateAndClearLostArea(CGraphics graphics)
		{
			if (!hasPanned())
			{
				return ;
			}
			//calculate how much to invalidate and clear
			Rectangle drawRect = buffer.getDrawArea();
			if (pan.x < 0)
			{
				// A negative x pan moves the picture left, so the strip that opens up is on the
				// right edge, -pan.x pixels wide.
				invalidAreas.invalidateAndClearLostArea(graphics, BoardViewInvalidAreas.LOST_RIGHT, drawRect.x + drawRect.width + pan.x, drawRect.y, - pan.x, drawRect.height, drawRect);
			}
			else if (pan.x > 0)
			{
				// A positive x pan opens up a strip of pan.x pixels on the left edge.
				invalidAreas.invalidateAndClearLostArea(graphics, BoardViewInvalidAreas.LOST_LEFT, drawRect.x, drawRect.y, pan.x, drawRect.height, drawRect);
			}
			//changed from else if
			if (pan.y < 0)
			{
				// The y checks are not chained to the x ones, so a diagonal pan clears both a
				// column and a row.
				invalidAreas.invalidateAndClearLostArea(graphics, BoardViewInvalidAreas.LOST_BOTTOM, drawRect.x, drawRect.y + drawRect.height + pan.y, drawRect.width, - pan.y, drawRect);
			}
			else if (pan.y > 0)
			{
				invalidAreas.invalidateAndClearLostArea(graphics, BoardViewInvalidAreas.LOST_TOP, drawRect.x, drawRect.y, drawRect.width, pan.y, drawRect);
			}
		}

		/// <summary>
		/// If we are panning and we are doing direct draw then
		/// we copy the direct draw area(off screen buffer) to the visible one
		/// adjusting the invalid areas to take account of how much we have copied
		/// by
		/// </summary>
		/// <param name="graphics"></param>
		/// <param name="viewSize"></param>
		/// <param name="currentTranslate"></param>
		/*package*/
		public virtual void panDirectDraw(CGraphics graphics, Dimension viewSize, Point2D.Double currentTranslate)
		{
			//copy the area that is stil valid
			graphics.copyArea(0, 0, viewSize.width, viewSize.height, pan.x, pan.y);
			//then move the invalid rectangles too
			invalidAreas.translateMainArea(pan.x, pan.y);
			// Minor areas move too, so the area still to be redrawn lines up with the pixels after
			// the copy.
			invalidAreas.translateMinorAreas(pan.x, pan.y);
			//now clear and invalidate the parts that aren't overlapping with the
			//original image - the bits that have become visible
			lastTranslate.x = currentTranslate.x;
			// lastTranslate is set before the lost area is worked out, but the pan itself stays
			// until clearPan, so the strip sizes use the pan that was just copied.
			lastTranslate.y = currentTranslate.y;
			// This runs after the copy, so the cleared strips aren't written over by copied
			// pixels.
			invalidateAndClearLostArea(graphics);
		}

		/// <summary>
		/// Final ify the last translation to be the current one
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public virtual void setLastAndMainTranslate(Point2D.Double pan)
		{
			// Both translates are set to the same point, so the next pan and the next main-area
			// shift are each measured from here.
			lastMainTranslate.x = lastTranslate.x = pan.x;
			lastMainTranslate.y = lastTranslate.y = pan.y;
		}

		public virtual void setLastMainTranslate(Point2D.Double newLastMainTranslate)
		{
			// A copy is stored, since setLastAndMainTranslate writes into the stored point and the
			// caller may reuse its own.
			lastMainTranslate = new Point2D.Double(newLastMainTranslate.x, newLastMainTranslate.y);
		}

		public virtual void setLastTranslate(Point2D.Double newLastTranslate)
		{
			lastTranslate = new Point2D.Double(newLastTranslate.x, newLastTranslate.y);
		}

		/*package*/
		public virtual void setup(BoardViewBuffer buffer, BoardViewInvalidAreas invalidAreas)
		{
			this.buffer = buffer;
			this.invalidAreas = invalidAreas;
		}

		/// <summary>
		/// very simple just holds the amount panned
		/// </summary>
		private Point pan;
		private Point2D.Double lastTranslate;
		private Point2D.Double lastMainTranslate;
		public virtual object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		public override String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
	} // class BoardViewPanner
} // package drasalix.chess.base
