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
		/// As in Java, red, green and blue are each scaled by 0.7, so 0x646464 becomes 0x464646;
		/// alpha is kept.
		/// </summary>
		public virtual CColor darker()
		{
			return (new CColor(System.Drawing.Color.FromArgb(color.A, (int) (color.R * 0.7), (int) (color.G * 0.7), (int) (color.B * 0.7))));
		}
		
		public virtual System.Drawing.Color get()
		{
			return color;
		}
	}
}
