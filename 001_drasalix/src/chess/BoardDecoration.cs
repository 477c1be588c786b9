/*
 * Declares one draw method that paints on a BoardContext within bounds under a BoardTransform.
 */
using com.ms.vjsharp.cor;
using drasalix.chess;
using drasalix.chess.geom;
using drasalix.chess.graphics;
using drasalix.chess.mouse;

namespace drasalix.chess
{
	[JavaInterface]
	public interface BoardDecoration
	{
		void	draw			(BoardContext context, Rectangle2D bounds, BoardTransform transform);
	}
}
