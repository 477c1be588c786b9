namespace drasalix.helix.core
{
	using System.Drawing;

	/// <summary>
	/// Writes what a chain works out into its objects, one axis at a time: WIDTH sets X or Width,
	/// any other orientation Y or Height, and the other axis keeps its value. The value is written
	/// at once, because Chain.optimise reads the location straight back.
	/// </summary>
	public class Sizer
	{
		public Sizer(Size dimension)
		{
		}

		public void setPosition(HelixObject o, int position, int orientation)
		{
			Point location = o.Location;
			if (orientation == Helix.WIDTH)
				location.X = position;
			else
				location.Y = position;
			o.Location = location;
		}

		public void setSize(HelixObject o, int length, int orientation)
		{
			Size size = o.Size;
			if (orientation == Helix.WIDTH)
				size.Width = length;
			else
				size.Height = length;
			o.Size = size;
		}
	}
}
