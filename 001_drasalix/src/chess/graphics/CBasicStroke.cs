using System.Drawing;

namespace drasalix.chess.graphics
{
	/// <summary>
	/// A solid stroke of a given colour and width.
	/// </summary>
	public class CBasicStroke : CStroke
	{
		/// <summary>
		/// The colour of the previous stroke, at the new width.
		/// </summary>
		public CBasicStroke(CStroke previous, int width) : base(new Pen(previous.get().Color, width))
		{
		}

		public CBasicStroke(CColor color, float width) : base(new Pen(color.get(), width))
		{
		}
	}
}
