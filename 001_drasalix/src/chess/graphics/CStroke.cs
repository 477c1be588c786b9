/*
 * Holds the GDI+ Pen that stands for a stroke and returns it from get.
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
	public class CStroke {
		private Pen pen;

		public CStroke(Pen pen_) {
			pen = pen_;
		}

		public virtual Pen get() {
			return pen;
		}
	}
}
