/*
 * Two-state flag telling whether dragging is unlocked or locked.
 */
namespace Drasalix.RapidLayout {

    public enum DragLock
    {
		Unlocked, Locked
	}
}
