using System;
using drasalix.chess.geom;
using drasalix.chess.graphics;
using drasalix.chess.mouse;
namespace drasalix.chess.@base
{
	/// <summary>
	/// We take the popup events up to BoardView so that each piece doesn't have to register an
	/// actionListener
	/// </summary>
	public class BoardViewPopupMenu
	{
		/*package*/
		public BoardView view;
		private CPopupMenu popupMenu;
		private Piece menuPiece; // piece that is currenlty being edited
		public BoardViewPopupMenu(BoardView view)
		{
			this.view = null;
			popupMenu = null;
			this.view = view;
		}

		/// <summary>
		/// This is called by BoardView when an action is performed in one
		/// of the bits of menu and calls the right piece back
		/// </summary>
		/// <param name="event"></param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public virtual void actionPerformed(java.awt.@event.ActionEvent @event)
		{
			if (menuPiece != null)
			{
				menuPiece.popupAction(@event.getActionCommand());
				// The piece is cleared after one action, so a later action with no new popup goes
				// to no piece.
				menuPiece = null;
			}
		}

		/// <summary>
		/// Called from BoardView when the right mouse goes up to get the
		/// right menu for this mouse location
		/// </summary>
		/// <param name="event"></param>
		/// <param name="topPiece">piece under mouse, null for background menu</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public virtual void popup(MouseEvent @event, Piece topPiece)
		{
			CPopupMenu newPopupMenu = topPiece != null?topPiece.getPopupMenu():null;
			//can use == since both just the same object
			if (((Object)newPopupMenu) != (Object)popupMenu)
			{
				//remove old one
				if (popupMenu != null)
				{
					// The old menu is detached before it is removed, so its commands no longer
					// reach the view.
					popupMenu.removeActionListener(view.getComponent());
					// BoardView takes these up so don't need individual ones
					view.remove(popupMenu);
					popupMenu = null;
				}
				//add new one
				if (newPopupMenu != null)
				{
					popupMenu = newPopupMenu;
					view.add(popupMenu);
					popupMenu.addActionListener(view.getComponent());
				}
			}
			if (popupMenu != null)
			{
				// The piece is recorded only when a menu is shown; with no menu, actionPerformed
				// keeps the piece it had before.
				menuPiece = topPiece;
				popupMenu.show(view.getComponent(), @event.getX(), @event.getY());
			}
		}
		public virtual object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		public override String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
	} // class BoardViewPopupMenu
} // package drasalix.chess.base
