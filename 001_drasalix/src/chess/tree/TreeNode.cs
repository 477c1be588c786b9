/*
 * Declares read access to a tree node: children by index or as an enumeration, child count,
 * parent, a child's index, and leaf and allows-children tests.
 */
using com.ms.vjsharp.cor;

namespace drasalix.chess.tree
{
	/**
	* Interface		: TreeNode
	*/
		[JavaInterface]
	public interface TreeNode
	{
		TreeNode				getChildAt		(int childIndex);
		int						getChildCount	();
		TreeNode				getParent		();
		int						getIndex		(TreeNode node);
		bool					getAllowsChildren();
		bool					isLeaf			();
		java.util.Enumeration	children		();
	} // interface TreeNode
} // namespace drasalix.chess.tree
