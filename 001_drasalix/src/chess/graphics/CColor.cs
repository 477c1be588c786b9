using System.Drawing;

namespace drasalix.chess.graphics
{
	/// <summary>
	/// An aid to porting JAVA code to .NET 
	/// </summary>
	public class CColor
	{
		/// <summary>
		/// Shared instances; callers must not rely on being able to change them, since the wrapped
		/// colour is never replaced.
		/// </summary>
		public static readonly CColor white = new CColor(255, 255, 255);
		public static readonly CColor black = new CColor(0, 0, 0);
		System.Drawing.Color color;
		
		public CColor(int r, int g, int b)
		{
			color = Color.FromArgb(r, g, b);
		}
		
		public CColor(System.Drawing.Color color)
		{
			this.color = color;
		}
		
		/// <summary>
		/// Adds 0x10 to each of red, green and blue on the packed value, so 0x404040 becomes
		/// 0x505050. A channel at 0xF0 or above carries into the next one, and blue 0xF8 spills
		/// into green.
		/// </summary>
		public virtual CColor darker()
		{
			int c = this.color.ToArgb();
			c += 0x101010;
			
			return (new CColor(System.Drawing.Color.FromArgb(c)));
		}
		
		public virtual System.Drawing.Color get()
		{
			return color;
		}
	}
}
