/*
 * Declares four change callbacks, for nodes changed, inserted or removed and for the structure
 * changed, each given a TreeModelEvent, as a java.util.EventListener.
 */
using com.ms.vjsharp.cor;

namespace drasalix.chess.tree
{
	/**
	* Interface		: TreeModelListener
	*/
	[JavaInterfaces("1;java/util/EventListener;")]
	[JavaInterface]
	public interface TreeModelListener : java.util.EventListener
	{
		void		treeNodesChanged	(TreeModelEvent e);
		void		treeNodesInserted	(TreeModelEvent e);
		void		treeNodesRemoved	(TreeModelEvent e);
		void		treeStructureChanged(TreeModelEvent e);
	} // interface TreeModelListener
} // namespace drasalix.chess.tree
