namespace drasalix.chess.geom
{
	/// <summary>
	/// A rectangle in integer coordinates, such as an area of device pixels.
	/// </summary>
	public class Rectangle : Rectangle2D
	{
		public int x;
		public int y;
		public int width;
		public int height;

		public Rectangle()
		{
		}

		public Rectangle(int x, int y, int width, int height)
		{
			setBounds(x, y, width, height);
		}

		public Rectangle(Rectangle r) : this(r.x, r.y, r.width, r.height)
		{
		}

		public Rectangle(Point p, Dimension d) : this(p.x, p.y, d.width, d.height)
		{
		}

		/// <summary>
		/// An empty rectangle at the point, which add can then grow.
		/// </summary>
		public Rectangle(Point p) : this(p.x, p.y, 0, 0)
		{
		}

		public override double getX() => x;
		public override double getY() => y;
		public override double getWidth() => width;
		public override double getHeight() => height;

		public void setBounds(int x, int y, int width, int height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		/// <summary>
		/// Takes the smallest integer rectangle that holds the given one.
		/// </summary>
		public override void setRect(double x, double y, double w, double h)
		{
			int x1 = (int)System.Math.Floor(x), y1 = (int)System.Math.Floor(y);
			setBounds(x1, y1, (int)System.Math.Ceiling(x + w) - x1, (int)System.Math.Ceiling(y + h) - y1);
		}

		public void translate(int dx, int dy)
		{
			x += dx;
			y += dy;
		}

		public Rectangle union(Rectangle r)
		{
			int x1 = System.Math.Min(x, r.x), y1 = System.Math.Min(y, r.y);
			return new Rectangle(x1, y1, System.Math.Max(x + width, r.x + r.width) - x1, System.Math.Max(y + height, r.y + r.height) - y1);
		}

		/// <summary>
		/// The overlap of the two; when they do not overlap, its width or height is 0 or less.
		/// </summary>
		public Rectangle intersection(Rectangle r)
		{
			int x1 = System.Math.Max(x, r.x), y1 = System.Math.Max(y, r.y);
			return new Rectangle(x1, y1, System.Math.Min(x + width, r.x + r.width) - x1, System.Math.Min(y + height, r.y + r.height) - y1);
		}
	}
}
