using System;
using drasalix.chess.geom;

namespace drasalix.chess.tree
{
	/// <summary>
	/// Base class for tree layout caches. Subclasses keep the row bookkeeping, while this class
	/// holds the model, the selection model, the row height and node sizing, and derives preferred
	/// size from row bounds.
	/// </summary>
	public abstract class AbstractLayoutCache : RowMapper
	{

		/// <summary>
		/// When this is null, getNodeDimensions returns null.
		/// </summary>
		public NodeDimensions nodeDimensions;

		/// <summary> Model providing the tree nodes. </summary>
		public TreeModel treeModel;

		/// <summary>  For the cache to be an RowMapper for the selection its
		/// self we must know how to get hold of the current selection.
		/// </summary>
		public TreeSelectionModel treeSelectionModel;

		/// <summary> Is the root node visible? </summary>
		public bool rootVisible;

		/// <summary> Height to use for each row.  If this is <= 0 the renderer
		/// will be asked for each row.
		/// </summary>
		public int rowHeight;


		// Methods
		public abstract bool isExpanded(TreePath path);
		/// <summary>
		/// A non-null placeIn is passed in to be filled. getPreferredWidth hands back the previous
		/// row's rectangle to reuse it.
		/// </summary>
		public abstract java.awt.Rectangle getBounds(TreePath path, java.awt.Rectangle placeIn);
		public abstract TreePath getPathForRow(int row);
		public abstract int getRowForPath(TreePath path);
		public abstract TreePath getPathClosestTo(int x, int y);
		public abstract java.util.Enumeration getVisiblePathsFrom(TreePath path);
		public abstract int getVisibleChildCount(TreePath path);
		public abstract void setExpandedState(TreePath path, bool isExpanded);
		public abstract bool getExpandedState(TreePath path);
		public abstract int getRowCount();
		public abstract void invalidateSizes();
		public abstract void invalidatePathBounds(TreePath path);
		public abstract void treeNodesChanged(TreeModelEvent e);
		public abstract void treeNodesInserted(TreeModelEvent e);
		public abstract void treeNodesRemoved(TreeModelEvent e);
		public abstract void treeStructureChanged(TreeModelEvent e);

		public virtual void  setNodeDimensions(NodeDimensions nd)
		{
			nodeDimensions = nd;
		}

		public virtual NodeDimensions getNodeDimensions()
		{
			return nodeDimensions;
		}

		/// <summary> Sets the TreeModel that will provide the data.</summary>
		public virtual void  setModel(TreeModel newModel)
		{
			treeModel = newModel;
		}

		/// <summary> Returns the model providing information.</summary>
		public virtual TreeModel getModel()
		{
			return treeModel;
		}

		/// <summary> Determines whether or not the root node from
		/// the TreeModel is visible.
		/// </summary>
		public virtual void  setRootVisible(bool rootVisible)
		{
			this.rootVisible = rootVisible;
		}

		/// <summary>  Returns true if the root node of the tree is displayed. </summary>
		/// <seealso cref="setRootVisible">
		/// </seealso>
		public virtual bool isRootVisible()
		{
			return rootVisible;
		}

		/// <summary> Sets the height of each cell.  If the specified value
		/// is less than or equal to zero the current cell renderer is
		/// queried for each row's height.<p>
		/// The default value is zero.
		/// </summary>
		public virtual void  setRowHeight(int rowHeight)
		{
			this.rowHeight = rowHeight;
		}

		/// <summary> Returns the height of each row.  If the returned value is
		/// less than or equal to 0 the height for each row is
		/// determined by the renderer.
		/// </summary>
		public virtual int getRowHeight()
		{
			return rowHeight;
		}

		/// <summary> Updates the current selection model.</summary>
		public virtual void  setSelectionModel(TreeSelectionModel newLSM)
		{

			// Detach the old selection model before replacing it so it stops mapping rows through
			// this cache. Passing null only detaches.
			if (treeSelectionModel != null)
				treeSelectionModel.setRowMapper(null);
			treeSelectionModel = newLSM;
			if (treeSelectionModel != null)
				treeSelectionModel.setRowMapper(this);
		}

		/// <summary>  Returns the current selection model.</summary>
		public virtual TreeSelectionModel getSelectionModel()
		{
			return treeSelectionModel;
		}

		/// <summary>  Returns the preferred height. </summary>
		public virtual int getPreferredHeight()
		{
			// The preferred height is the bottom edge of the last row. For example, y 80 and
			// height 20 give 100. It is 0 when there are no rows or no bounds.
			int rowCount = getRowCount();

			if (rowCount > 0)
			{
				java.awt.Rectangle bounds = getBounds(getPathForRow(rowCount - 1), null);

				if (bounds != null)
					return bounds.y + bounds.height;
			}
			return 0;
		}

		/// <summary> Returns the preferred width.</summary>
		/// <param name="bounds">the region the tree will be contained in.
		/// </param>
		public virtual int getPreferredWidth(java.awt.Rectangle bounds)
		{
			int rowCount = getRowCount();

			if (rowCount > 0)
			{
				// Asked early on about the max width. Only ask for the
				// first set of rows shown. This will still be fairly
				// accurate.
				TreePath firstVisPath;
				int endRow;

				// endRow is a pixel y limit, not a row index. The scan stops once a row starts at
				// or below the bottom of bounds.
				if (bounds != null)
				{
					firstVisPath = getPathClosestTo(bounds.x, bounds.y);
					endRow = bounds.height + bounds.y;
				}
				else
				{
					firstVisPath = getPathForRow(0);
					// With no bounds, MaxValue means the y check never ends the scan, so every row
					// from row 0 is measured.
					endRow = System.Int32.MaxValue;
				}

				java.util.Enumeration rows = getVisiblePathsFrom(firstVisPath);

				if (rows != null)
				{
					if (rows.hasMoreElements())
					{
						int maxWidth;

						java.awt.Rectangle bRow = getBounds((TreePath)rows.nextElement(), null);

						if (bRow != null)
							maxWidth = bRow.x + bRow.width;
						else
							maxWidth = 0;

						while (bRow != null && rows.hasMoreElements() &&
							(bRow.y < endRow))
						{
							// Passing bRow back lets getBounds refill one rectangle instead of
							// allocating one for each row.
							bRow = getBounds((TreePath)rows.nextElement(), bRow);
							if (bRow != null)
								maxWidth = Math.Max(maxWidth, bRow.x + bRow.width);
						}

						return maxWidth;
					}
				}
			}
			return 0;
		}

		/// <summary> Returns an array of all the currently visible
		/// rows. Any of the values in path may be null,
		/// and if so, the row for that path will be -1.
		/// </summary>
		public virtual int[] getRowsForPaths(TreePath[] paths)
		{
			// A null array gives null. Otherwise the result has one entry per path, in the same
			// order.
			if (paths == null)
				return null;

			int pathCount = paths.Length;
			int[] rows;
			int i;
			rows = new int[pathCount];

			for (i = 0; i < pathCount; i++)
				rows[i] = getRowForPath(paths[i]);

			return rows;
		}

		/// <summary> Returns the dimension the given node will be drawn
		/// at when expanded is true or false. If placeIn is non-null
		/// it is used (and returned as a convenience).
		/// </summary>
		public virtual java.awt.Rectangle getNodeDimensions(object value, int row, int depth, bool expanded, java.awt.Rectangle placeIn)
		{
			NodeDimensions nodeD = getNodeDimensions();

			if (nodeD != null)
				return nodeD.getNodeDimensions(value, row, depth, expanded, placeIn);
			return null;
		}

		/// <summary> Returns true if every row has the same, fixed height.</summary>
		public virtual bool isFixedRowHeight()
		{
			// A zero or negative height means each row's height comes from the renderer.
			return (rowHeight > 0);
		}


		// Classes
		public abstract class NodeDimensions
		{
			/// <summary>
			/// bounds may be filled and returned. Callers receive whatever this returns, including
			/// null.
			/// </summary>
			public abstract java.awt.Rectangle getNodeDimensions(object value, int row, int depth, bool expanded, java.awt.Rectangle bounds);
		}
	}
}
