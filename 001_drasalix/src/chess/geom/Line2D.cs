namespace drasalix.chess.geom
{
	/// <summary>
	/// A line segment, with the segment and distance tests the pieces use for hit testing.
	/// </summary>
	public abstract class Line2D
	{
		public abstract double getX1();
		public abstract double getY1();
		public abstract double getX2();
		public abstract double getY2();

		/// <summary>
		/// Which side of the line through 1 and 2 the point lies on: 1, -1, or 0 when on it.
		/// </summary>
		private static int side(double x1, double y1, double x2, double y2, double px, double py)
		{
			double cross = (x2 - x1) * (py - y1) - (y2 - y1) * (px - x1);
			return cross > 0 ? 1 : cross < 0 ? -1 : 0;
		}

		/// <summary>
		/// Whether a point known to be on the line through 1 and 2 lies within the segment.
		/// </summary>
		private static bool within(double x1, double y1, double x2, double y2, double px, double py)
		{
			return px >= System.Math.Min(x1, x2) && px <= System.Math.Max(x1, x2) && py >= System.Math.Min(y1, y2) &&
				py <= System.Math.Max(y1, y2);
		}

		/// <summary>
		/// Whether the segments 1-2 and 3-4 meet; touching ends and overlaps count.
		/// </summary>
		public static bool linesIntersect(double x1, double y1, double x2, double y2, double x3, double y3, double x4, double y4)
		{
			int s1 = side(x1, y1, x2, y2, x3, y3), s2 = side(x1, y1, x2, y2, x4, y4);
			int s3 = side(x3, y3, x4, y4, x1, y1), s4 = side(x3, y3, x4, y4, x2, y2);
			if (s1 * s2 < 0 && s3 * s4 < 0)
				return true;
			return (s1 == 0 && within(x1, y1, x2, y2, x3, y3)) || (s2 == 0 && within(x1, y1, x2, y2, x4, y4)) ||
				(s3 == 0 && within(x3, y3, x4, y4, x1, y1)) || (s4 == 0 && within(x3, y3, x4, y4, x2, y2));
		}

		/// <summary>
		/// The squared distance from the point to the infinite line through 1 and 2.
		/// </summary>
		public static double ptLineDistSq(double x1, double y1, double x2, double y2, double px, double py)
		{
			double cross = (x2 - x1) * (py - y1) - (y2 - y1) * (px - x1);
			return cross * cross / ((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1));
		}

		public bool intersectsLine(double x1, double y1, double x2, double y2) =>
			linesIntersect(x1, y1, x2, y2, getX1(), getY1(), getX2(), getY2());

		/// <summary>
		/// The distance from the point to the nearest point of this segment.
		/// </summary>
		public double ptSegDist(Point2D p)
		{
			double dx = getX2() - getX1(), dy = getY2() - getY1();
			double length = dx * dx + dy * dy;
			double t = length == 0 ? 0 : ((p.getX() - getX1()) * dx + (p.getY() - getY1()) * dy) / length;
			t = System.Math.Max(0, System.Math.Min(1, t));
			double ex = getX1() + t * dx - p.getX(), ey = getY1() + t * dy - p.getY();
			return System.Math.Sqrt(ex * ex + ey * ey);
		}

		public class Double : Line2D
		{
			public double x1;
			public double y1;
			public double x2;
			public double y2;

			public Double(double x1, double y1, double x2, double y2)
			{
				this.x1 = x1;
				this.y1 = y1;
				this.x2 = x2;
				this.y2 = y2;
			}

			public Double(Point2D p1, Point2D p2) : this(p1.getX(), p1.getY(), p2.getX(), p2.getY())
			{
			}

			public override double getX1() => x1;
			public override double getY1() => y1;
			public override double getX2() => x2;
			public override double getY2() => y2;
		}
	}
}
