/*
 * Declares callbacks for a tree node expanding or collapsing, each given a TreeExpansionEvent, as
 * a java.util.EventListener.
 */
using com.ms.vjsharp.cor;


namespace drasalix.chess.tree
{
	/**
	* Interface		: TreeExpansionListener
	*/
	[JavaInterfaces("1;java/util/EventListener;")]
	[JavaInterface]
	public interface TreeExpansionListener : java.util.EventListener
	{
		void		treeExpanded	(TreeExpansionEvent @event);
		void		treeCollapsed	(TreeExpansionEvent @event);
	} // interface TreeExpansionListener
} // namespace drasalix.chess.tree
