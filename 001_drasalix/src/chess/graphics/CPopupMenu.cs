#region

using System.Resources;
using System.Windows.Forms;
using drasalix;
using drasalix.chess;
using drasalix.chess.graphics;
using drasalix.chess.geom;

#endregion

namespace drasalix.chess.graphics {
	/// <summary>
	/// Wraps a ContextMenu; the listener and show methods do nothing, so menus are not shown
	/// through this class.
	/// </summary>
	public class CPopupMenu {
		public ContextMenu popupMenu;
		public CPopupMenu() {}

		public CPopupMenu(ContextMenu popupMenu_) {
			popupMenu = popupMenu_;
		}

		public virtual ContextMenu get() {
			return popupMenu;
		}

		public virtual void removeActionListener(BoardComponent component) {}

		public virtual void addActionListener(BoardComponent component) {}

		public virtual void show(BoardComponent component, int x, int y) {}
	}
}
