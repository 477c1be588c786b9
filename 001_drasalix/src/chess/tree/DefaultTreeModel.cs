using System.Collections.Generic;

namespace drasalix.chess.tree
{
	/// <summary>
	/// A tree model over TreeNodes. Changes made through insertNodeInto and removeNodeFromParent are
	/// told to every TreeModelListener.
	/// </summary>
	public class DefaultTreeModel : TreeModel
	{
		private readonly TreeNode root;
		private readonly List<TreeModelListener> listeners = new List<TreeModelListener>();

		public DefaultTreeModel(TreeNode root)
		{
			this.root = root;
		}

		public virtual object getRoot() => root;

		public virtual object getChild(object parent, int index) => ((TreeNode)parent).getChildAt(index);

		public virtual int getChildCount(object parent) => ((TreeNode)parent).getChildCount();

		public virtual bool isLeaf(object node) => ((TreeNode)node).isLeaf();

		public virtual int getIndexOfChild(object parent, object child) => ((TreeNode)parent).getIndex((TreeNode)child);

		/// <summary>
		/// Gives the node at the end of the path a new user object.
		/// </summary>
		public virtual void valueForPathChanged(TreePath path, object newValue)
		{
			((MutableTreeNode)path.getLastPathComponent()).setUserObject(newValue);
			foreach (TreeModelListener listener in listeners.ToArray())
				listener.treeNodesChanged(new TreeModelEvent());
		}

		public virtual void addTreeModelListener(TreeModelListener l) => listeners.Add(l);

		public virtual void removeTreeModelListener(TreeModelListener l) => listeners.Remove(l);

		public virtual void insertNodeInto(MutableTreeNode child, MutableTreeNode parent, int index)
		{
			parent.insert(child, index);
			foreach (TreeModelListener listener in listeners.ToArray())
				listener.treeNodesInserted(new TreeModelEvent());
		}

		public virtual void removeNodeFromParent(MutableTreeNode node)
		{
			node.removeFromParent();
			foreach (TreeModelListener listener in listeners.ToArray())
				listener.treeNodesRemoved(new TreeModelEvent());
		}

		/// <summary>
		/// The nodes from the root down to the node, root first.
		/// </summary>
		public virtual TreeNode[] getPathToRoot(TreeNode node)
		{
			List<TreeNode> path = new List<TreeNode>();
			for (; node != null; node = node.getParent())
				path.Insert(0, node);
			return path.ToArray();
		}
	}
}
