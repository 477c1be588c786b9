using drasalix.chess.graphics;

namespace drasalix.chess
{	
	/// <summary> A component blocker ensures that other threads and components can't
	/// interfere with the actions taken in a given component while the component
	/// blocker is in effect.
	/// </summary>
	public class ComponentBlocker
	{
		public BoardComponent component = null;
		public CCursor oldCursor;
		
		/// <summary> Create a component blocker on a given component.
		/// </summary>
		public ComponentBlocker(BoardComponent component)
		{
			
			this.component = component;
			if (component != null)
			{
				oldCursor = component.getCursor();
				// This saves the component's current cursor and shows the wait cursor. dispose puts
				// the saved cursor back.
				component.setCursor(new CCursor(CCursor.WAIT_CURSOR));
			}
		}
		
		/// <summary> Create a component blocker on a given component.  If the flag is set
		/// true, the blocker is placed on the enclosing top-level window, rather
		/// than the component.
		/// </summary>
		public ComponentBlocker(BoardComponent component, bool blockParentWindow)
		{
			
			if (blockParentWindow)
			{
				// The search climbs parents until it reaches a window. If none is found, component
				// ends up null and the blocker does nothing.
				while ((component != null) && (!component.isWindow()))
					component = component.getParent();
			}
			
			this.component = component;
			if (component != null)
			{
				oldCursor = component.getCursor();
				component.setCursor(new CCursor(CCursor.WAIT_CURSOR));
			}
		}
		
		/// <summary> Remove this component blocker.
		/// </summary>
		public virtual void  dispose()
		{
			// Disposing twice just restores the same saved cursor again. Nothing else is cleaned
			// up.
			if (component != null)
				component.setCursor(oldCursor);
		}
	}
}
