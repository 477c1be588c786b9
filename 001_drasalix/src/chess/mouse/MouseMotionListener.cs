/*
 * Declares drag and move callbacks, each given a MouseEvent, as a java.util.EventListener.
 */
using com.ms.vjsharp.cor;

namespace drasalix.chess.mouse
{
	/**
	* Interface		: MouseMotionListener
	*/
	[JavaInterfaces("1;java/util/EventListener;")]
	[JavaInterface]
	public interface MouseMotionListener : java.util.EventListener
	{
		void mouseDragged(MouseEvent e);
		void mouseMoved	 (MouseEvent e);
	} // interface MouseMotionListener
} // namespace drasalix.chess.mouse
