namespace drasalix.chess.geom
{
	/// <summary>
	/// The border widths of a container, one per side.
	/// </summary>
	public class Insets
	{
		public int top;
		public int left;
		public int bottom;
		public int right;

		public Insets(int top, int left, int bottom, int right)
		{
			this.top = top;
			this.left = left;
			this.bottom = bottom;
			this.right = right;
		}
	}
}
