/*
 * Records regions of a board view that need redrawing: one main rectangle and four minor ones
 * indexed by the LOST_ constants. Each update pads a new rectangle by five pixels, clips it to a
 * given draw area and merges it into the stored rectangle for that slot. The translate methods
 * move stored rectangles in place, and the clear methods drop them. Every public method is
 * synchronized on the instance, so all of them read and change the rectangles under one lock.
 * getArea and getMainArea return the stored objects themselves.
 */
using System; using System.Runtime.CompilerServices; using drasalix.chess.graphics; using drasalix.chess.geom; using com.ms.vjsharp.cor;

namespace drasalix.chess.@base
{
	
	[JavaFlags(32)]
	public class BoardViewInvalidAreas: Object
	{
		/// <summary>
		/// Length of invalidAreas and bound of every loop over it, one slot per LOST_ constant.
		/// </summary>
		private const sbyte AREAS = 4;
		/// <summary>
		/// Padding added on each side of every new rectangle in updateInvalidArea.
		/// </summary>
		private const int INVALID_EXTRA = 5;
		/// <summary>
		/// The minor areas: the strips a pan uncovers at each edge of the draw area.
		/// </summary>
		public const int LOST_LEFT = 0;
		public const int LOST_RIGHT = 1;
		public const int LOST_TOP = 2;
		public const int LOST_BOTTOM = 3;
		/// <summary>
		/// A null entry means that strip has nothing to redraw.
		/// </summary>
		private Rectangle[] invalidAreas;
		/// <summary>
		/// Starts as a new Rectangle, but becomes null after clearAll.
		/// </summary>
		private Rectangle mainArea;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public virtual void clearAll()
		{
			this.clearMinorAreas();
			this.mainArea = null;
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual void clearMinorAreas()
		{
			for (int i = 0; i < AREAS; i++)
			{
				this.invalidAreas[i] = null;
			}
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public virtual bool dump()
		{
			bool result = false;
			if (this.mainArea != null)
			{
                java.lang.System.@out.print("main:" + this.mainArea.x + "," + this.mainArea.y + "," + this.mainArea.width + "," + this.mainArea.height + ":");
				result = true;
			}
			for (int i = 0; i < AREAS; i++)
			{
				if (this.invalidAreas[i] != null)
				{
                    Rectangle rectangle = this.invalidAreas[i];
					java.lang.System.@out.print("a " + i + ":" + rectangle.x + "," + rectangle.y + "," + rectangle.width + "," + rectangle.height + ":");
					result = true;
				}
			}
			if (result)
			{
				java.lang.System.@out.println();
			}
			return result;
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public virtual Rectangle getArea(int areaNumber)
		{
            return this.invalidAreas[areaNumber];
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual Rectangle getMainArea()
		{
            return this.mainArea;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void invalidateAndClearLostArea(CGraphics graphics, int areaNumber, int x, int y, int width, int height, Rectangle drawArea)
		{
			Rectangle newInval = new Rectangle();
			newInval.setBounds(x, y, width, height);
			Rectangle invalidArea = null;
			if (this.invalidAreas[areaNumber] != null)
			{
				invalidArea = new Rectangle(this.invalidAreas[areaNumber]);
			}
			this.invalidAreas[areaNumber] = this.updateInvalidArea(invalidArea, newInval, drawArea);
			graphics.setColor(CColor.white);
			graphics.fillRect(x, y, width, height);
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public virtual void setMainArea(Rectangle rectangle)
		{
            this.mainArea = new Rectangle(rectangle);
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual void translateMainArea(int x, int y)
		{
            if (this.mainArea != null)
			{
                this.mainArea.translate(x, y);
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void translateMinorAreas(int x, int y)
		{
			for (int i = 0; i < AREAS; i++)
			{
				if (this.invalidAreas[i] != null)
				{
					this.invalidAreas[i].translate(x, y);
				}
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void updateArea(int areaNumber, int x, int y, int width, int height, Rectangle drawArea)
		{
			Rectangle newInval = new Rectangle();
			newInval.setBounds(x, y, width, height);
			Rectangle invalidArea = null;
			if (this.invalidAreas[areaNumber] != null)
			{
				invalidArea = new Rectangle(this.invalidAreas[areaNumber]);
			}
			this.invalidAreas[areaNumber] = this.updateInvalidArea(invalidArea, newInval, drawArea);
		}

		/// <summary>
		/// Pads newInval by INVALID_EXTRA on each side, clips it to drawArea and unions it into
		/// invalidArea. A rectangle wholly outside drawArea leaves invalidArea unchanged, which may
		/// be null. Example: 10,10,20,20 within -70,-70,540,440 becomes 5,5,30,30.
		/// </summary>
		private Rectangle updateInvalidArea(Rectangle invalidArea, Rectangle newInval, Rectangle drawArea)
		{
			int left = newInval.x - INVALID_EXTRA;
			int top = newInval.y - INVALID_EXTRA;
			int right = newInval.x + newInval.width + INVALID_EXTRA;
			int bottom = newInval.y + newInval.height + INVALID_EXTRA;
			int x = drawArea.x;
			int y = drawArea.y;
			int maxX = drawArea.x + drawArea.width;
			int maxY = drawArea.y + drawArea.height;
			// Each edge is clamped to drawArea, with an early return once the padded rectangle
			// lies wholly past one side; left -80 against drawArea x -70 becomes -70. A rectangle
			// whose left edge equals maxX passes and ends with zero width.
			if (left < x)
			{
				left = x;
			}
			if (left > maxX)
			{
				return invalidArea;
			}
			if (right > maxX)
			{
				right = maxX;
			}
			if (right < x)
			{
				return invalidArea;
			}
			if (top < y)
			{
				top = y;
			}
			if (top > maxY)
			{
				return invalidArea;
			}
			if (bottom > maxY)
			{
				bottom = maxY;
			}
			if (bottom < y)
			{
				return invalidArea;
			}
			Rectangle r = null;
			// The first rectangle for a slot is stored as it is; later ones are merged with union.
			if (invalidArea == null)
			{
				invalidArea = new Rectangle();
				invalidArea.setBounds(left, top, right - left, bottom - top);
			}
			else
			{
				r = new Rectangle(left, top, right - left, bottom - top);
				invalidArea = invalidArea.union(r);
			}
			return invalidArea;
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public virtual void updateMainArea(int x, int y, int width, int height, Rectangle drawArea)
		{
            Rectangle newInval = new Rectangle();
			newInval.setBounds(x, y, width, height);
            Rectangle invalidArea = null;
            if (this.mainArea != null)
            {
                invalidArea = new Rectangle(this.mainArea);
            }
            this.mainArea = this.updateInvalidArea(invalidArea, newInval, drawArea);
		}

        [JavaFlags(0)]
		public BoardViewInvalidAreas()
		{
			// Every minor slot starts null.
			this.invalidAreas = new Rectangle[AREAS];
			this.mainArea = new Rectangle();
		}

		[JavaFlags(4227077)][JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		[JavaFlags(4227073)]
		public override System.String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
	}
}
