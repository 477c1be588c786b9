using com.ms.vjsharp.cor;

namespace drasalix.chess.graphics
{
	[JavaInterface]
	public interface CImageObserver
	{
		bool	imageUpdate	(CImage img, int infoflags, int x, int y, int width, int height);
	} // interface CImageObserver
	/// <summary>
	/// The constants of CImageObserver, kept in a class because .NET Framework takes none in an
	/// interface.
	/// </summary>
	public static class CImageObserverConstants
	{
		/// <summary>
		/// Distinct powers of two, so test infoflags with a bitwise AND.
		/// </summary>
		public const int WIDTH	= 1;
		public const int HEIGHT	= 2;
	}
} // namespace drasalix.chess.graphics
