/*
 * A Windows Forms control whose Paint method draws nothing itself; it only invalidates the given
 * control, which asks Windows Forms to repaint that control later.
 */
#region

using System.ComponentModel;
using System.Windows.Forms;
using drasalix;
using drasalix.chess;
using drasalix.chess.graphics;
using drasalix.chess.geom;

#endregion

namespace drasalix.chess.graphics {
	[DesignerCategory("code")]
	[ToolboxItem(false)]
	public class CPainter : Control {
		public CPainter() {}

		public virtual void Paint(Control control, PaintEventArgs e) {
			control.Invalidate();
		}
	}
}
