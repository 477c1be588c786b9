/*
 * Declares the clicked, pressed, released, entered and exited mouse callbacks, each given a
 * MouseEvent, as a java.util.EventListener.
 */
using com.ms.vjsharp.cor;

namespace drasalix.chess.mouse
{
	/**
	* Interface		: MouseListener
	*/
		[JavaInterfaces("1;java/util/EventListener;")]
		[JavaInterface]
	public interface MouseListener : java.util.EventListener
	{
		void	mouseClicked	(MouseEvent e);
		void	mousePressed	(MouseEvent e);
		void	mouseReleased	(MouseEvent e);
		void	mouseEntered	(MouseEvent e);
		void	mouseExited		(MouseEvent e);
	} // interface MouseListener
} // namespace drasalix.chess.mouse
