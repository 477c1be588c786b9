namespace drasalix.chess.geom
{
	/// <summary>
	/// A width and a height in integer units.
	/// </summary>
	public class Dimension
	{
		public int width;
		public int height;

		public Dimension()
		{
		}

		public Dimension(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}
}
