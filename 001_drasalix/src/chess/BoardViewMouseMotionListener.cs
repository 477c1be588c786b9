/*
 * Declares one callback that receives the pointer position as a Point2D.
 */
using com.ms.vjsharp.cor;
using drasalix.chess.geom;

namespace drasalix.chess
{
	[JavaInterface]
	public interface BoardViewMouseMotionListener
	{
		void mouseMoved(Point2D p);
	}
}
