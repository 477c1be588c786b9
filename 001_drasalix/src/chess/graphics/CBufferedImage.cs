/*
 * Holds an off-screen 32-bit RGB bitmap for double buffering. getGraphics draws on it through a
 * CGraphics that keeps this image, so XOR drawing can invert its pixels one at a time with
 * xorPixel.
 */
using System.Drawing;
using System.Drawing.Imaging;
namespace drasalix.chess.graphics
{
	/// <summary>
	/// An Image like element for double buffering in .NET
	/// </summary>
	public class CBufferedImage
	{
		private System.Drawing.Bitmap image;
		public CBufferedImage()
		{
			
		}
		
		public CBufferedImage(CComponent component, int w, int h)
		{
			image = new System.Drawing.Bitmap(w, h, PixelFormat.Format32bppRgb);
		}
		
		public virtual CGraphics getGraphics()
		{
			return (new CGraphics(Graphics.FromImage(image), this));
		}
		
		public virtual void  flush()
		{
			image.Dispose();
		}
		
		public virtual System.Drawing.Image get()
		{
			return image;
		}
		
		public virtual void  xorPixel(int x, int y, int rgb)
		{
			// Points outside the bitmap are skipped. Example: 0xFF102030 XOR 0xFFFFFF gives
			// 0xFFEFDFCF, and a second XOR restores it.
			if (x < 0 || y < 0 || x >= image.Width || y >= image.Height)
				return;
			int p = getPixel(x, y);
			int v = p ^ rgb;
			setPixel(x, y, v);
		}
		
		public virtual int getPixel(int x, int y)
		{
			return (image.GetPixel(x, y).ToArgb());
		}
		
		public virtual void  setPixel(int x, int y, int rgb)
		{
			image.SetPixel(x, y, Color.FromArgb(rgb));
		}
	}
}
