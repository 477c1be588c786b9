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
	/// Wraps a ContextMenuStrip. Choosing an item tells the listening view, with the item's text as
	/// the action command, as a Java menu item's label is by default.
	/// </summary>
	public class CPopupMenu {
		public ContextMenuStrip popupMenu;
		/// <summary>
		/// The BoardView of the CBoardView the menu was last added to, or null.
		/// </summary>
		private java.awt.@event.ActionListener listener;
		public CPopupMenu() {}

		public CPopupMenu(ContextMenuStrip popupMenu_) {
			popupMenu = popupMenu_;
		}

		public virtual ContextMenuStrip get() {
			return popupMenu;
		}

		public virtual void removeActionListener(BoardComponent component) {
			listener = null;
		}

		public virtual void addActionListener(BoardComponent component) {
			listener = ((CBoardView) component.getComponent()).boardView;
		}

		/// <summary>
		/// x and y are in the component's pixels. Each item is hooked once, whenever it was added.
		/// </summary>
		public virtual void show(BoardComponent component, int x, int y) {
			foreach (ToolStripItem item in popupMenu.Items) {
				item.Click -= itemClicked;
				item.Click += itemClicked;
			}
			popupMenu.Show((Control) component.getComponent(), x, y);
		}

		private void itemClicked(object sender, System.EventArgs e) {
			if (listener != null)
				listener.actionPerformed(new java.awt.@event.ActionEvent(this, 1001, ((ToolStripItem) sender).Text));
		}
	}
}
