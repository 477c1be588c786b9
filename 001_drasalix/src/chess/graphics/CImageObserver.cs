using com.ms.vjsharp.cor;

namespace drasalix.chess.graphics
{
	[JavaInterface]
	public interface CImageObserver
	{
		/// <summary>
		/// Distinct powers of two, so test infoflags with a bitwise AND.
		/// </summary>
		public const int WIDTH	= 1;
		public const int HEIGHT	= 2;
		bool	imageUpdate	(CImage img, int infoflags, int x, int y, int width, int height);
	} // interface CImageObserver
} // namespace drasalix.chess.graphics
