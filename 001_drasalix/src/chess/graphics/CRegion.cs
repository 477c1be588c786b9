/*
 * Holds a GDI+ Region and returns it from get; the no-argument constructor leaves it null.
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
	public class CRegion {
		private Region region;

		public CRegion() {}

		public CRegion(Region region_) {
			region = region_;
		}

		public virtual Region get() {
			return region;
		}
	}
}
