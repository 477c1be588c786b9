namespace drasalix.chess.graphics
{
	/// <summary>
	/// A Font metrics cclass for .NET
	/// </summary>
	public class CFontMetrics
	{
		private CFont font;
		
		/// <summary>
		/// The font is not kept; every measurement below is a fixed estimate.
		/// </summary>
		public CFontMetrics(CFont font)
		{
		}
		
		/// <summary>
		/// Treats every character as 20 pixels wide, so "abc" measures 60 whatever the font.
		/// </summary>
		public virtual int stringWidth(string @string)
		{
			return @string.Length * 20;
		}
		
		public virtual int getAscent()
		{
			return 20;
		}
		
		public virtual int getHeight()
		{
			return 20;
		}
	}
}
