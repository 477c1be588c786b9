namespace drasalix.chess.geom
{
	/// <summary>
	/// A rectangle in double coordinates. A point on the left or top edge is inside, one on the
	/// right or bottom edge is not, and a rectangle with no area contains and meets nothing.
	/// </summary>
	public abstract class Rectangle2D : RectangularShape
	{
		public abstract void setRect(double x, double y, double w, double h);

		public override bool contains(double x, double y)
		{
			double x0 = getX(), y0 = getY();
			return x >= x0 && y >= y0 && x < x0 + getWidth() && y < y0 + getHeight();
		}

		public override bool contains(double x, double y, double w, double h)
		{
			if (isEmpty() || w <= 0 || h <= 0)
				return false;
			double x0 = getX(), y0 = getY();
			return x >= x0 && y >= y0 && x + w <= x0 + getWidth() && y + h <= y0 + getHeight();
		}

		public override bool intersects(double x, double y, double w, double h)
		{
			if (isEmpty() || w <= 0 || h <= 0)
				return false;
			double x0 = getX(), y0 = getY();
			return x + w > x0 && y + h > y0 && x < x0 + getWidth() && y < y0 + getHeight();
		}

		/// <summary>
		/// A new rectangle holding both this one and r; neither is changed.
		/// </summary>
		public virtual Rectangle2D createUnion(Rectangle2D r)
		{
			Rectangle2D union = new Rectangle2D.Double(getX(), getY(), getWidth(), getHeight());
			union.add(r);
			return union;
		}

		/// <summary>
		/// Grows this rectangle to take in the point.
		/// </summary>
		public virtual void add(double x, double y)
		{
			double x1 = System.Math.Min(getMinX(), x), y1 = System.Math.Min(getMinY(), y);
			double x2 = System.Math.Max(getMaxX(), x), y2 = System.Math.Max(getMaxY(), y);
			setRect(x1, y1, x2 - x1, y2 - y1);
		}

		public void add(Point2D p) => add(p.getX(), p.getY());

		public void add(Rectangle2D r)
		{
			double x1 = System.Math.Min(getMinX(), r.getMinX()), y1 = System.Math.Min(getMinY(), r.getMinY());
			double x2 = System.Math.Max(getMaxX(), r.getMaxX()), y2 = System.Math.Max(getMaxY(), r.getMaxY());
			setRect(x1, y1, x2 - x1, y2 - y1);
		}

		public override Rectangle2D getBounds2D() => new Rectangle2D.Double(getX(), getY(), getWidth(), getHeight());

		/// <summary>
		/// The outline, clockwise on screen from the top left corner, and closed.
		/// </summary>
		public override PathIterator getPathIterator(AffineTransform at)
		{
			GeneralPath outline = new GeneralPath();
			outline.moveTo(getX(), getY());
			outline.lineTo(getMaxX(), getY());
			outline.lineTo(getMaxX(), getMaxY());
			outline.lineTo(getX(), getMaxY());
			outline.closePath();
			return outline.getPathIterator(at);
		}

		public class Double : Rectangle2D
		{
			public double x;
			public double y;
			public double width;
			public double height;

			public Double(double x, double y, double w, double h)
			{
				setRect(x, y, w, h);
			}

			public override double getX() => x;
			public override double getY() => y;
			public override double getWidth() => width;
			public override double getHeight() => height;

			public override void setRect(double x, double y, double w, double h)
			{
				this.x = x;
				this.y = y;
				width = w;
				height = h;
			}
		}

		public class Float : Rectangle2D
		{
			public float x;
			public float y;
			public float width;
			public float height;

			public Float(float x, float y, float w, float h)
			{
				setRect(x, y, w, h);
			}

			public override double getX() => x;
			public override double getY() => y;
			public override double getWidth() => width;
			public override double getHeight() => height;

			public override void setRect(double x, double y, double w, double h)
			{
				this.x = (float)x;
				this.y = (float)y;
				width = (float)w;
				height = (float)h;
			}

			public override Rectangle2D getBounds2D() => new Rectangle2D.Float(x, y, width, height);
		}
	}
}
