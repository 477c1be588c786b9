/*
 * Declares one setter taking page size, area size and position, each as two doubles.
 */
using com.ms.vjsharp.cor;
using drasalix.chess;

namespace drasalix.chess
{
	[JavaInterface]
	public interface Scrollable
	{
		void setValue(double pageWidth, double pageHeight, double areaWidth, double areaHeight, double xPosition, double yPosition);
	}
}
