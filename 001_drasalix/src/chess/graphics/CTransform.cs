/*
 * Holds a GDI+ Matrix used as an affine transform and returns it from get; the no-argument
 * constructor leaves it null.
 */
#region

using System.Drawing.Drawing2D;
using System.Windows.Forms;
using drasalix;
using drasalix.chess;
using drasalix.chess.graphics;
using drasalix.chess.geom;

#endregion

namespace drasalix.chess.graphics {
	public class CTransform {
		private Matrix transform;
		public CTransform() {}

		public CTransform(Matrix matrix) {
			transform = matrix;
		}

		public virtual Matrix get() {
			return transform;
		}
	}
}
