/*
 * Holds a GDI+ Brush in a public field and returns it from get; the no-argument constructor leaves
 * it null.
 */
#region

using System.Drawing;
using System.Windows.Forms;
using drasalix;
using drasalix.chess;
using drasalix.chess.graphics;
using drasalix.chess.geom;

#endregion

namespace drasalix.chess.graphics {
	public class CPaint {
		public Brush brush;
		public CPaint() {}

		public CPaint(Brush brush_) {
			brush = brush_;
		}

		public virtual Brush get() {
			return brush;
		}
	}
}
