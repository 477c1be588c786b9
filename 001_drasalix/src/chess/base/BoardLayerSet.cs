/*
 * Keeps board layers in a tree of named groups, hands out iterators over them and reorders them.
 * Each layer is held by a node whose user object is the layer, under a group node whose user
 * object is the group name, under one unnamed root. Iteration walks the rows of a layout cache,
 * not the model, so order is group order and then position within the group. The set listens to
 * its own model and forwards each change to the layout so its rows stay current.
 */
namespace drasalix.chess.@base
{
    public class BoardLayerSet
        : drasalix.chess.tree.TreeModelListener
    {
        /// <summary>
        /// Raised by each add or prepend of a new layer and never lowered here; size() returns it,
        /// and BoardBase uses it as the next layer number.
        /// </summary>
        public int layerCount;

        public drasalix.chess.tree.DefaultTreeModel treeModel;

        public drasalix.chess.tree.FixedHeightLayoutCache treeLayout;

        public BoardLayerSet()
        {
            layerCount = 0;
            treeModel = new drasalix.chess.tree.DefaultTreeModel(new drasalix.chess.tree.DefaultMutableTreeNode());
            treeLayout = new drasalix.chess.tree.FixedHeightLayoutCache();

            // The layout is bound to the model and the set registered as listener before any
            // insert; otherwise inserts would not reach the layout and iterators would miss them.
            treeLayout.setModel(treeModel);
            treeModel.addTreeModelListener(this);
        }

        /// <summary>
        /// Add a layer to this collection of layers.
        /// Synchronized version, safe for multiple threads.
        /// </summary>
        /// <param name="layer">Layer to draw on top of.</param>
        /// <param name="leaf">Name of the leaf node the layer is grouped under.</param>
        /// <returns>The node the layer is attached to.</returns>
        public virtual drasalix.chess.tree.TreeNode addLayer(BoardLayer layer, string leaf)
        {
            lock (this)
            {
                // A layer that already has a tree node is returned as it is and not counted again.
                if (layer.getTreeNode() != null)
                    return layer.getTreeNode();

                layerCount++;

                drasalix.chess.tree.DefaultMutableTreeNode currentLeaf = getLeafNode(leaf);
                drasalix.chess.tree.DefaultMutableTreeNode newNode = new drasalix.chess.tree.DefaultMutableTreeNode();

                newNode.setUserObject(layer);
                // Appended as the group's last child, so it comes last among its group in
                // iteration.
                treeModel.insertNodeInto(newNode, currentLeaf, currentLeaf.getChildCount());

                // Expands the path down to the new node; iterators walk only layout rows, so a
                // layer under a collapsed group would be skipped.
                treeLayout.setExpandedState(new drasalix.chess.tree.TreePath(treeModel.getPathToRoot(newNode)), true);
                return newNode;
            }
        }

        private drasalix.chess.tree.DefaultMutableTreeNode getLeafNode(string leaf)
        {
            drasalix.chess.tree.DefaultMutableTreeNode currentLeaf = null;
            // Finds the group by scanning rows for a string user object equal to leaf. There is no
            // break, so if two groups share a name the later row wins.
            for (int index = 0; index < treeLayout.getRowCount(); index++)
            {
                drasalix.chess.tree.DefaultMutableTreeNode node = (drasalix.chess.tree.DefaultMutableTreeNode)treeLayout.getPathForRow(index).getLastPathComponent();

                if (node.getUserObject() is string && ((string)node.getUserObject()).Equals(leaf))
                {
                    currentLeaf = node;
                }
            }

            // A null leaf never matches, since a null user object fails the string test, so each
            // call with null makes another group. New groups go last under the root.
            if (currentLeaf == null)
            {
                drasalix.chess.tree.DefaultMutableTreeNode newLeaf = new drasalix.chess.tree.DefaultMutableTreeNode();
                newLeaf.setUserObject(leaf);
                drasalix.chess.tree.DefaultMutableTreeNode root = (drasalix.chess.tree.DefaultMutableTreeNode)treeModel.getRoot();
                treeModel.insertNodeInto(newLeaf, root, root.getChildCount());
                currentLeaf = newLeaf;
            }

            return currentLeaf;
        }

        public virtual BoardLayerSetIterator iterator()
        {
            return new BoardLayerSetIterator(treeLayout);
        }

        /// <summary>
        /// Order/swap the layer position of two layers.
        /// The second layer is moved to directly after the first layer.
        /// </summary>
        /// <param name="first">The first layer to order</param>
        /// <param name="second">The second layer to order</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual void orderLayers(BoardLayer first, BoardLayer second)
        {
            drasalix.chess.tree.MutableTreeNode fromNode = (drasalix.chess.tree.MutableTreeNode)first.getTreeNode();
            drasalix.chess.tree.MutableTreeNode fromLeaf = (drasalix.chess.tree.MutableTreeNode)fromNode.getParent();
            int fromIndex = fromLeaf.getIndex(fromNode);

            drasalix.chess.tree.MutableTreeNode toNode = (drasalix.chess.tree.MutableTreeNode)second.getTreeNode();
            drasalix.chess.tree.MutableTreeNode toLeaf = (drasalix.chess.tree.MutableTreeNode)toNode.getParent();
            int toIndex = toLeaf.getIndex(toNode);

            // Already in place: second is the next sibling of first.
            if (fromLeaf == toLeaf  &&  fromIndex + 1 == toIndex)
                return;

            treeModel.removeNodeFromParent(toNode);
            // If second lay before first in the same group, removing it shifted first down by one,
            // so fromIndex now points just past first. Example: first at 3, second at 1; after
            // removal first is at 2 and second goes back in at 3. Otherwise, e.g. first at 1 and
            // second at 4, second goes in at 2. Across groups, second moves into first's group.
            if (fromLeaf == toLeaf  &&  fromIndex > toIndex)
                treeModel.insertNodeInto(toNode, fromLeaf, fromIndex);
            else
                treeModel.insertNodeInto(toNode, fromLeaf, fromIndex + 1);
        }

        /// <summary>
        /// Prepend/Draw a layer on the bottom of the list.
        /// </summary>
        /// <param name="layer">Layer to draw.</param>
        /// <param name="leaf">Name of the leaf node the layer is grouped under.</param>
        public virtual drasalix.chess.tree.TreeNode prependLayer(BoardLayer layer, string leaf)
        {
            lock (this)
            {
                if (layer.getTreeNode() != null)
                    return layer.getTreeNode();

                layerCount++;

                drasalix.chess.tree.DefaultMutableTreeNode currentLeaf = getLeafNode(leaf);

                drasalix.chess.tree.DefaultMutableTreeNode newNode = new drasalix.chess.tree.DefaultMutableTreeNode();
                newNode.setUserObject(layer);
                // Index 0 puts the layer first in its group, so iterators reach it first and
                // BoardBase draws it beneath the group's other layers.
                treeModel.insertNodeInto(newNode, currentLeaf, 0);

                treeLayout.setExpandedState(new drasalix.chess.tree.TreePath(treeModel.getPathToRoot(newNode)), true);
                return newNode;
            }
        }

        public virtual BoardLayerSetReverseIterator reverseIterator()
        {
            return new BoardLayerSetReverseIterator(treeLayout);
        }

        /// <summary>
        /// Figure how many layers are in this list.
        /// </summary>
        /// <returns>Number of layers in this list.</returns>
        public virtual int size()
        {
            return layerCount;
        }

        /// <summary>
        /// Swap the layer position of two layers.
        /// </summary>
        /// <param name="source">The source layer to swap.</param>
        /// <param name="destination">The destination layer to swap.</param>
        public virtual void swapLayers(BoardLayer source, BoardLayer destination)
        {
            lock (this)
            {
                drasalix.chess.tree.MutableTreeNode fromNode = (drasalix.chess.tree.MutableTreeNode)source.getTreeNode();
                drasalix.chess.tree.MutableTreeNode fromLeaf = (drasalix.chess.tree.MutableTreeNode)fromNode.getParent();
                int fromIndex = fromLeaf.getIndex(fromNode);

                drasalix.chess.tree.MutableTreeNode toNode = (drasalix.chess.tree.MutableTreeNode)destination.getTreeNode();
                drasalix.chess.tree.MutableTreeNode toLeaf = (drasalix.chess.tree.MutableTreeNode)toNode.getParent();
                int toIndex = toLeaf.getIndex(toNode);

                // Both nodes are removed before any insert, then the one bound for the lower index
                // goes in first so the second insert lands at its own index. Example: group
                // A,B,C,D,E, swapping B (1) and D (3): removal leaves A,C,E, D at 1 gives A,D,C,E,
                // then B at 3 gives A,D,C,B,E.
                treeModel.removeNodeFromParent(fromNode);
                treeModel.removeNodeFromParent(toNode);
                if (fromLeaf == toLeaf && fromIndex < toIndex)
                {
                    treeModel.insertNodeInto(toNode, fromLeaf, fromIndex);
                    treeModel.insertNodeInto(fromNode, toLeaf, toIndex);
                }
                else
                {
                    // Either the groups differ, so the indices are independent, or toIndex is the
                    // smaller and is filled first.
                    treeModel.insertNodeInto(fromNode, toLeaf, toIndex);
                    treeModel.insertNodeInto(toNode, fromLeaf, fromIndex);
                }
            }
        }

        /// <summary>
        /// Events are passed on unchanged so the layout's rows match the tree.
        /// </summary>
        public virtual void treeNodesChanged(drasalix.chess.tree.TreeModelEvent e)
        {
            treeLayout.treeNodesChanged(e);
        }

        public virtual void treeNodesInserted(drasalix.chess.tree.TreeModelEvent e)
        {
            treeLayout.treeNodesInserted(e);
        }

        public virtual void treeNodesRemoved(drasalix.chess.tree.TreeModelEvent e)
        {
            treeLayout.treeNodesRemoved(e);
        }

        public virtual void treeStructureChanged(drasalix.chess.tree.TreeModelEvent e)
        {
            treeLayout.treeStructureChanged(e);
        }
    }
}
