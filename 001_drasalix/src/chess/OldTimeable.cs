/*
 * Declares a single tick callback that is passed an OldTimer.
 */
using com.ms.vjsharp.cor;

namespace drasalix.chess
{
	[JavaInterface]
	public interface OldTimeable
	{
		void tick(OldTimer timer);
	}
}
