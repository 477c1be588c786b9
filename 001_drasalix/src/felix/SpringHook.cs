using drasalix.chess;
using drasalix.chess.geom;
using drasalix.felix;

namespace drasalix.felix
{
	/**
	* Class 		: SpringHook
	*/
	public class SpringHook
	{
		/// <summary>
		/// Public fields only; nothing here ties top to bottom.
		/// </summary>
		public int	top, bottom, x;
	} // class SpringHook
} // namespace drasalix.felix
