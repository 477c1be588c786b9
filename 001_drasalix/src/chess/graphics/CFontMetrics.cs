namespace drasalix.chess.graphics
{
	/// <summary>
	/// A Font metrics cclass for .NET
	/// </summary>
	public class CFontMetrics
	{
		private CFont font;
		/// <summary>
		/// Measures at 96 dots per inch, as bitmaps and screens are drawn.
		/// </summary>
		private static readonly System.Drawing.Graphics measure = System.Drawing.Graphics.FromImage(new System.Drawing.Bitmap(1, 1));
		
		public CFontMetrics(CFont font)
		{
			this.font = font;
		}
		
		/// <summary>
		/// The width in pixels of the string as CGraphics.drawString lays it out.
		/// </summary>
		public virtual int stringWidth(string @string)
		{
			lock (measure)
				return (int) System.Math.Ceiling(measure.MeasureString(@string, font.get(), System.Drawing.PointF.Empty, System.Drawing.StringFormat.GenericTypographic).Width);
		}
		
		/// <summary>
		/// From the top of a line to its baseline, in pixels.
		/// </summary>
		public virtual int getAscent()
		{
			System.Drawing.FontFamily family = font.get().FontFamily;
			System.Drawing.FontStyle style = font.get().Style;
			lock (measure)
				return (int) System.Math.Round(font.get().GetHeight(measure) * family.GetCellAscent(style) / family.GetLineSpacing(style));
		}
		
		/// <summary>
		/// The line spacing in pixels.
		/// </summary>
		public virtual int getHeight()
		{
			lock (measure)
				return (int) System.Math.Ceiling(font.get().GetHeight(measure));
		}
	}
}
