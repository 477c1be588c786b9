/*
 * Declares a tree model over plain objects: root, child by index, child count, leaf test, index of
 * a child, a changed path value, and adding or removing TreeModelListener instances.
 */
using System;
using com.ms.vjsharp.cor;

namespace drasalix.chess.tree
{
	/**
	* Interface		: TreeModel
	*/
	[JavaInterface]
	public interface TreeModel
	{
		Object		getRoot					();
		Object		getChild				(Object parent, int index);
		int			getChildCount			(Object parent);
		bool		isLeaf					(Object node);
		void		valueForPathChanged		(TreePath path, Object newValue);
		int			getIndexOfChild			(Object parent, Object child);
		void		addTreeModelListener	(TreeModelListener l);
		void		removeTreeModelListener	(TreeModelListener l);
	} // interface TreeModel
} // namespace drasalix.chess.tree
