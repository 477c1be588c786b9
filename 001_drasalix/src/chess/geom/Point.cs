namespace drasalix.chess.geom
{
	/// <summary>
	/// A point in integer coordinates, such as a device pixel.
	/// </summary>
	public class Point : Point2D
	{
		public int x;
		public int y;

		public Point()
		{
		}

		public Point(int x, int y)
		{
			this.x = x;
			this.y = y;
		}

		public Point(Point p) : this(p.x, p.y)
		{
		}

		public override double getX() => x;
		public override double getY() => y;

		/// <summary>
		/// Rounds each coordinate to the nearest integer, halves upwards.
		/// </summary>
		public override void setLocation(double x, double y)
		{
			this.x = com.ms.vjsharp.util.Utilities.doubleToInt(System.Math.Floor(x + 0.5));
			this.y = com.ms.vjsharp.util.Utilities.doubleToInt(System.Math.Floor(y + 0.5));
		}
	}
}
