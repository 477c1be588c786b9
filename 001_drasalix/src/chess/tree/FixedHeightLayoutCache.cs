using System.Collections.Generic;

namespace drasalix.chess.tree
{
	/// <summary>
	/// A layout of a tree in rows of one height. The root is expanded and not shown, so its children
	/// are the first rows; a child's own children follow it only while it is expanded. The rows are
	/// built again from the model after each change.
	/// </summary>
	public class FixedHeightLayoutCache : AbstractLayoutCache
	{
		private readonly HashSet<object> expanded = new HashSet<object>();
		private readonly List<TreePath> rows = new List<TreePath>();

		public FixedHeightLayoutCache()
		{
		}

		public override void setModel(TreeModel newModel)
		{
			base.setModel(newModel);
			expanded.Clear();
			rebuild();
		}

		private void rebuild()
		{
			rows.Clear();
			if (treeModel != null)
				addRows(new List<object> { treeModel.getRoot() });
		}

		private void addRows(List<object> path)
		{
			object node = path[path.Count - 1];
			for (int index = 0; index < treeModel.getChildCount(node); index++)
			{
				List<object> childPath = new List<object>(path) { treeModel.getChild(node, index) };
				rows.Add(new TreePath(childPath.ToArray()));
				if (expanded.Contains(childPath[childPath.Count - 1]))
					addRows(childPath);
			}
		}

		/// <summary>
		/// Expanding a path expands every node on it, so the node at its end becomes a row.
		/// Collapsing closes only the last node.
		/// </summary>
		public override void setExpandedState(TreePath path, bool isExpanded)
		{
			if (isExpanded)
				expanded.UnionWith(path.getPath());
			else
				expanded.Remove(path.getLastPathComponent());
			rebuild();
		}

		public override bool isExpanded(TreePath path) => expanded.Contains(path.getLastPathComponent());

		/// <summary>
		/// Expanded, and shown as a row or the root.
		/// </summary>
		public override bool getExpandedState(TreePath path) =>
			isExpanded(path) && (getRowForPath(path) >= 0 || path.getLastPathComponent() == treeModel.getRoot());

		public override int getRowCount() => rows.Count;

		public override TreePath getPathForRow(int row) => row >= 0 && row < rows.Count ? rows[row] : null;

		/// <summary>
		/// The row of the path's last node, or -1 when it is not shown.
		/// </summary>
		public override int getRowForPath(TreePath path)
		{
			for (int row = 0; row < rows.Count; row++)
				if (rows[row].getLastPathComponent() == path.getLastPathComponent())
					return row;
			return -1;
		}

		public override TreePath getPathClosestTo(int x, int y)
		{
			if (rows.Count == 0)
				return null;
			int row = rowHeight > 0 ? y / rowHeight : 0;
			return rows[System.Math.Max(0, System.Math.Min(rows.Count - 1, row))];
		}

		/// <summary>
		/// The rows from the path's row to the last one, or null when the path is not shown.
		/// </summary>
		public override java.util.Enumeration getVisiblePathsFrom(TreePath path)
		{
			int row = getRowForPath(path);
			return row < 0 ? null : new ListEnumeration(rows.GetRange(row, rows.Count - row).ToArray());
		}

		/// <summary>
		/// The rows shown below the path's node, at any depth.
		/// </summary>
		public override int getVisibleChildCount(TreePath path)
		{
			int row = getRowForPath(path), count = 0;
			while (row >= 0 && row + 1 + count < rows.Count && rows[row + 1 + count].getPathCount() > rows[row].getPathCount())
				count++;
			return count;
		}

		/// <summary>
		/// The node's size from the NodeDimensions, placed at its row; null when it is not shown.
		/// </summary>
		public override java.awt.Rectangle getBounds(TreePath path, java.awt.Rectangle placeIn)
		{
			int row = getRowForPath(path);
			if (row < 0)
				return null;
			java.awt.Rectangle bounds = getNodeDimensions(path.getLastPathComponent(), row, path.getPathCount() - 2, isExpanded(path), placeIn);
			if (bounds != null)
			{
				bounds.y = row * rowHeight;
				bounds.height = rowHeight;
			}
			return bounds;
		}

		/// <summary>
		/// Sizes are asked of the NodeDimensions each time, so there is nothing kept to forget.
		/// </summary>
		public override void invalidateSizes()
		{
		}

		public override void invalidatePathBounds(TreePath path)
		{
		}

		public override void treeNodesChanged(TreeModelEvent e) => rebuild();

		public override void treeNodesInserted(TreeModelEvent e) => rebuild();

		public override void treeNodesRemoved(TreeModelEvent e) => rebuild();

		public override void treeStructureChanged(TreeModelEvent e) => rebuild();
	}

	/// <summary>
	/// An Enumeration over a fixed array.
	/// </summary>
	internal class ListEnumeration : java.util.Enumeration
	{
		private readonly object[] items;
		private int next;

		public ListEnumeration(object[] items)
		{
			this.items = items;
		}

		public bool hasMoreElements() => next < items.Length;

		public object nextElement() => items[next++];
	}
}
