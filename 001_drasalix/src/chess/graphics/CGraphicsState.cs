/*
 * Holds a GDI+ GraphicsState together with a pen, brush and font, and hands each back through a
 * getter; the no-argument constructor leaves all four null.
 */
#region

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using drasalix;
using drasalix.chess;
using drasalix.chess.graphics;
using drasalix.chess.geom;

#endregion

namespace drasalix.chess.graphics {
	public class CGraphicsState {
		private GraphicsState state;
		private Pen pen;
		private Brush brush;
		private Font font;

		public CGraphicsState() {}

		public CGraphicsState(GraphicsState state_, Pen pen_, Brush brush_, Font font_) {
			pen = pen_;
			brush = brush_;
			font = font_;

			state = state_;
			}

		/// <summary>
		/// Returns the stored GraphicsState itself, which is the token Graphics.Restore takes.
		/// </summary>
		public virtual GraphicsState get() {
			return state;
		}

		public virtual Pen getPen() {
			return pen;
		}

		public virtual Font getFont() {
			return font;
		}

		public virtual Brush getBrush() {
			return brush;
		}
	}
}
