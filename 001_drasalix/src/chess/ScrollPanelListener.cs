/*
 * Receives a Scrollable and X and Y scroll percentages.
 */
using com.ms.vjsharp.cor;

namespace drasalix.chess
{
	[JavaInterface]
	public interface ScrollPanelListener
	{
		void	setScrollable		(Scrollable theScrollPanel);
		void	setScrollPercentage	(double percentX, double percentY);
	}
}
