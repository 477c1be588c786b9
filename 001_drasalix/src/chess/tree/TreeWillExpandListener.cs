/*
 * Declares will-expand and will-collapse callbacks, each given a TreeExpansionEvent. Both are
 * marked with JavaThrownExceptions naming ExpandVetoException, so that exception is part of their
 * declared contract.
 */
using com.ms.vjsharp.cor;

namespace drasalix.chess.tree
{
	/**
	* Interface		: TreeWillExpandListener
	*/
	[JavaInterfaces("1;java/util/EventListener;")]
	[JavaInterface]
	public interface TreeWillExpandListener : java.util.EventListener
	{
		[JavaThrownExceptions("1;drasalix/chess/tree/ExpandVetoException;")]
		void treeWillExpand(TreeExpansionEvent @event);

		[JavaThrownExceptions("1;drasalix/chess/tree/ExpandVetoException;")]
		void treeWillCollapse(TreeExpansionEvent @event);
	} // interface TreeWillExpandListener
} // namespace drasalix.chess.tree
