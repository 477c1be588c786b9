using System.Collections.Generic;

namespace drasalix.chess.tree
{
	/// <summary>
	/// A tree node holding a user object and an ordered list of children.
	/// </summary>
	public class DefaultMutableTreeNode : MutableTreeNode
	{
		private MutableTreeNode parent;
		private readonly List<TreeNode> childNodes = new List<TreeNode>();
		private object userObject;

		public DefaultMutableTreeNode()
		{
		}

		public virtual object getUserObject() => userObject;

		public virtual void setUserObject(object @object)
		{
			userObject = @object;
		}

		public virtual TreeNode getChildAt(int childIndex) => childNodes[childIndex];

		public virtual int getChildCount() => childNodes.Count;

		public virtual TreeNode getParent() => parent;

		/// <summary>
		/// The child's index, or -1 when it is not a child of this node.
		/// </summary>
		public virtual int getIndex(TreeNode node) => childNodes.IndexOf(node);

		public virtual bool getAllowsChildren() => true;

		public virtual bool isLeaf() => childNodes.Count == 0;

		public virtual java.util.Enumeration children() => new ListEnumeration(childNodes.ToArray());

		/// <summary>
		/// Moves the child here, before the child now at index; it leaves its old parent first.
		/// </summary>
		public virtual void insert(MutableTreeNode child, int index)
		{
			if (child.getParent() != null)
				child.removeFromParent();
			childNodes.Insert(index, child);
			child.setParent(this);
		}

		public virtual void remove(int index)
		{
			MutableTreeNode child = (MutableTreeNode)childNodes[index];
			childNodes.RemoveAt(index);
			child.setParent(null);
		}

		public virtual void remove(MutableTreeNode node) => remove(getIndex(node));

		public virtual void removeFromParent()
		{
			if (parent != null)
				parent.remove(this);
		}

		public virtual void setParent(MutableTreeNode newParent)
		{
			parent = newParent;
		}
	}
}
