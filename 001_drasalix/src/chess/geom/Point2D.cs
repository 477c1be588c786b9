/*
 * Point2D gives two storage precisions behind one double-based interface: Double keeps x and y as
 * doubles, Float keeps them as floats, and both read back as double through getX and getY.
 */
namespace drasalix.chess.geom
{
	/// <summary>
	/// A point in double coordinates; Double and Float keep it in the precision their names say.
	/// </summary>
	public abstract class Point2D
	{
		public abstract double getX();
		public abstract double getY();
		public abstract void setLocation(double x, double y);

		public class Double : Point2D
		{
			public double x;
			public double y;

			public Double()
			{
			}

			public Double(double x, double y)
			{
				this.x = x;
				this.y = y;
			}

			public override double getX() => x;
			public override double getY() => y;

			public override void setLocation(double x, double y)
			{
				this.x = x;
				this.y = y;
			}
		}

		public class Float : Point2D
		{
			public float x;
			public float y;

			public Float()
			{
			}

			public Float(float x, float y)
			{
				this.x = x;
				this.y = y;
			}

			public override double getX() => x;
			public override double getY() => y;

			public override void setLocation(double x, double y)
			{
				// The casts round to float, so a value set through Float and read back may differ
				// slightly from the double passed in.
				this.x = (float)x;
				this.y = (float)y;
			}
		}
	}
}
