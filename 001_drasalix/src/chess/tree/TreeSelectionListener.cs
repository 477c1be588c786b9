/*
 * Declares one callback for a tree selection change, given a TreeSelectionEvent, as a
 * java.util.EventListener.
 */
using com.ms.vjsharp.cor;

namespace drasalix.chess.tree
{
	/**
	* Interface		: TreeSelectionListener
	*/
	[JavaInterfaces("1;java/util/EventListener;")]
	[JavaInterface]
	public interface TreeSelectionListener : java.util.EventListener
	{
		void		valueChanged(TreeSelectionEvent e);
	} // interface TreeSelectionListener
} // namespace drasalix.chess.tree
