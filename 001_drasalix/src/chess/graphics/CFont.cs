/*
 * Wraps a System.Drawing.Font and reads its name, size and style back for board code.
 */
using System.Drawing;

namespace drasalix.chess.graphics
{
	/// <summary>
	/// The font class for .NET
	/// </summary>
	public class CFont
	{
		private System.Drawing.Font font;
		/// <summary>
		/// The size is in points, the Font constructor's default unit.
		/// </summary>
		public CFont(string name, CFontStyle style, float size)
		{
			font = new System.Drawing.Font(name, size, style.get());
		}
		
		public CFont(System.Drawing.Font font)
		{
			this.font = font;
		}
		
		public virtual System.Drawing.Font get()
		{
			return font;
		}
		
		public virtual float getSize()
		{
			return font.Size;
		}
		
		public virtual string getName()
		{
			return font.Name;
		}
		
		public virtual CFontStyle getStyle()
		{
			return (new CFontStyle(font.Style));
		}
		
	}
}
