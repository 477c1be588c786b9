using System.Drawing;

namespace drasalix.chess.graphics
{
	/// <summary>
	/// A style of font for .NET
	/// </summary>
	public class CFontStyle
	{
		private System.Drawing.FontStyle style;
		
		/// <summary>
		/// Leaves the style at its default, FontStyle.Regular.
		/// </summary>
		public CFontStyle()
		{
		}
		
		public CFontStyle(System.Drawing.FontStyle style)
		{
			this.style = style;
		}
		
		public virtual System.Drawing.FontStyle get()
		{
			return style;
		}
	}
}
