/*
 * Declares board view callbacks: start, and configure with X and Y percentages.
 */
using com.ms.vjsharp.cor;

namespace drasalix.chess
{
	[JavaInterface]
	public interface BoardViewListener
	{
		void	boardViewConfigure	(double percentX, double percentY);
		void	boardViewStart		();
	}
}
