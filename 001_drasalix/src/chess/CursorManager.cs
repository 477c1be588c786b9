/*
 * Tracks a named cursor mode for one component, with a two-deep history of earlier modes and a
 * count of nested blocks. enterMode pushes the history, exitMode pops it, and while blocked the
 * wait cursor shows whatever the mode. setComponent must come before any mode or block call, since
 * every cursor change goes to that component.
 */
using System;
using drasalix.chess.graphics;

namespace drasalix.chess
{
	/// <summary> This class manages cursor setting, blocking, and restoration.
	/// </summary>
	
	public class CursorManager
	{
		public drasalix.chess.graphics.BoardComponent component;
		public ComponentBlocker parentBlocker;
		/// <summary>
		/// All four start as Normal; mode is the one shown and mainMode is the last one set by
		/// enterMode.
		/// </summary>
		public System.String previousMode, previousPreviousMode, mode, mainMode;
		/// <summary>
		/// Number of unmatched block calls; the window blocker exists only while this is above
		/// zero.
		/// </summary>
		public int blockCount;
		
		public CursorManager()
		{
			previousMode = "Normal";
			previousPreviousMode = "Normal";
			mode = "Normal";
			mainMode = "Normal";
			blockCount = 0;
		}

		public virtual drasalix.chess.graphics.CCursor getCursor(System.String mode)
		{
			// Block and Wait share the wait cursor, and Normal and Default share the default cursor.
			// Any other mode name gives a null cursor.
			if (mode.Equals("Block"))
				return new drasalix.chess.graphics.CCursor(drasalix.chess.graphics.CCursor.WAIT_CURSOR);
			else if (mode.Equals("Wait"))
				return new drasalix.chess.graphics.CCursor(drasalix.chess.graphics.CCursor.WAIT_CURSOR);
			else if (mode.Equals("Normal"))
				return new drasalix.chess.graphics.CCursor(drasalix.chess.graphics.CCursor.DEFAULT_CURSOR);
			else if (mode.Equals("Default"))
				return new drasalix.chess.graphics.CCursor(drasalix.chess.graphics.CCursor.DEFAULT_CURSOR);
            return null;
		}
		
		public virtual void  setComponent(drasalix.chess.graphics.BoardComponent aComponent)
		{
			component = aComponent;
			enterMode(mode);
		}
		
		private void  setToMode(System.String cursorMode)
		{
			// While blocked, the wait cursor shows but the requested mode is still recorded, so
			// unblock restores it.
			if (blockCount > 0)
				component.setCursor(getCursor("Block"));
			else
				component.setCursor(getCursor(cursorMode));
			mode = cursorMode;
		}
		
		public virtual void block()
		{
			blockCount++;
			// Only the first of several nested blocks creates the window blocker.
			if (blockCount == 1)
				parentBlocker = new ComponentBlocker(component, true);
			setToMode(mode);
		}
		
        public virtual void  enterMode(System.String newMode)
		{
			previousPreviousMode = previousMode;
			previousMode = mode;
			mainMode = newMode;
			setToMode(newMode);
		}
		
        /// <summary>
        /// Leaves mainMode and the history alone, so exitMode with this name does nothing.
        /// </summary>
        public virtual void  enterSubMode(System.String newMode)
		{
			setToMode(newMode);
		}
		
		/// <summary> Stop doing something which normally caused us to set to oldMode.
		/// </summary>
        public virtual void  exitMode(System.String oldMode)
		{
			// Matches by reference, not text. After enterMode("Select") and enterMode("Pan"),
			// exitMode("Pan") shows Select and both history names become Normal.
			if (System.Object.ReferenceEquals(mainMode, oldMode))
			{
				mainMode = previousMode;
				setToMode(previousMode);
				previousMode = previousPreviousMode;
				previousPreviousMode = "Normal";
			}
		}
		
		public virtual void  unblock()
		{
			blockCount--;
			// Only the last matching unblock disposes the window blocker, which restores the
			// window's saved cursor.
			if (blockCount == 0)
			{
				parentBlocker.dispose();
				parentBlocker = null;
			}
			setToMode(mode);
		}
	}
}
