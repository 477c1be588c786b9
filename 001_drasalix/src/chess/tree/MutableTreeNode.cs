/*
 * Extends TreeNode with changes: insert a child at an index, remove by index or by node, set the
 * user object, set the parent and detach from it.
 */
using System;
using com.ms.vjsharp.cor;

namespace drasalix.chess.tree
{
	/**
	* Interface		: MutableTreeNode
	*/
	[JavaInterfaces("1;drasalix/chess/tree/TreeNode;")]
	[JavaInterface]
	public interface MutableTreeNode : TreeNode
	{
		void		insert			(MutableTreeNode child, int index);
		void		remove			(int index);
		void		remove			(MutableTreeNode node);
		void		setUserObject	(Object @object);
		void		removeFromParent();
		void		setParent		(MutableTreeNode newParent);
	} // interface MutableTreeNode
} // namespace drasalix.chess.tree
