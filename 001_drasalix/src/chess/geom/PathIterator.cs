using com.ms.vjsharp.cor;
using drasalix.chess.geom;

namespace drasalix.chess.geom
{
	[JavaInterface]
	public interface PathIterator
	{
		int		getWindingRule	();
		bool	isDone			();
		void	next			();
		int		currentSegment	(float[] coords);
		int		currentSegment	(double[] coords);
	} // interface PathIterator
	/// <summary>
	/// The constants of PathIterator, kept in a class because .NET Framework takes none in an
	/// interface.
	/// </summary>
	public static class PathIteratorConstants
	{
		/// <summary>
		/// Winding and segment codes overlap in value, both starting at 0. Compare each only within
		/// its own group.
		/// </summary>
		public const int	WIND_EVEN_ODD	= 0;
		public const int	WIND_NON_ZERO	= 1;
		public const int	SEG_MOVETO		= 0;
		public const int	SEG_LINETO		= 1;
		public const int	SEG_QUADTO		= 2;
		public const int	SEG_CUBICTO		= 3;
		public const int	SEG_CLOSE		= 4;
	}
} // namespace drasalix.chess.geom
