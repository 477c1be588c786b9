/*
 * Keeps board layers in a two-level tree: an unnamed root holds group nodes whose user object is a
 * name string, and each group holds nodes whose user object is a BoardLayer. A
 * FixedHeightLayoutCache shares the same DefaultTreeModel. The set registers itself as the model's
 * listener, so every insertion or removal is passed on to the layout. The forward and reverse
 * iterators walk the layout's rows and return only the layer rows, so the order is group order
 * first, then position within the group. BoardLayerSizes is separate state that gathers a bounding
 * box and the smallest and largest sizes of visible pieces.
 */
namespace drasalix.chess
{
    using com.ms.vjsharp.cor;
    using com.ms.vjsharp.lang;
    
    using drasalix.chess.geom;
    using drasalix.chess.tree;
    using System;
    using System.Runtime.CompilerServices;
    
    [JavaInterfaces("1;drasalix/chess/tree/TreeModelListener;")]
    public class BoardLayerSet : TreeModelListener
    {
        /// <summary>
        /// Count of layers accepted by addLayer and prependLayer. Swaps, reorders and repeated adds
        /// of an already placed layer leave it unchanged, and nothing here lowers it.
        /// </summary>
        [JavaFlags(0)]
        public int layers;
        
        [JavaFlags(0)]
        public DefaultTreeModel treeModel;
        
        [JavaFlags(0)]
        public FixedHeightLayoutCache treeLayout;
        
        /// <summary>
        /// The layout is given the model before the listener is registered, so it sees every later
        /// change. The root starts with no user object, so getLeafNode never takes it for a group.
        /// </summary>
        [JavaFlags(0)]
        public BoardLayerSet()
        {
            layers = 0;
            this.treeModel = new DefaultTreeModel(((TreeNode)(new DefaultMutableTreeNode())));
            this.treeLayout = new FixedHeightLayoutCache();
            treeLayout.setModel(((TreeModel)(treeModel)));
            treeModel.addTreeModelListener(this);
        }
        
        /// <summary>
        /// Appends the layer as the last child of the named group, creating the group at the end of
        /// the root's children if no row carries that name. A layer whose getTreeNode is already
        /// non-null is not added again: that node is returned and the count stays the same. Marking
        /// the path to the new node expanded lets the layout list it among its rows, which
        /// getLeafNode and both iterators rely on.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public virtual TreeNode addLayer(BoardLayer layer, String leaf)
        {
            if ((layer.getTreeNode() != null))
            {
                return layer.getTreeNode();
            }
            layers++;
            DefaultMutableTreeNode leafNode = this.getLeafNode(leaf);
            DefaultMutableTreeNode newNode = new DefaultMutableTreeNode();
            newNode.setUserObject(layer);
            treeModel.insertNodeInto(newNode, leafNode, leafNode.getChildCount());
            treeLayout.setExpandedState(new TreePath(((Object[])(treeModel.getPathToRoot(((TreeNode)(newNode)))))), true);
            return newNode;
        }
        
        /// <summary>
        /// Finds a group by scanning the layout's rows and comparing string user objects with
        /// equals; if several rows match, the last one wins. Only nodes the layout currently lists
        /// as rows can be found. A miss appends a new, empty group at the end of the root's
        /// children.
        /// </summary>
        private DefaultMutableTreeNode getLeafNode(String leaf)
        {
            DefaultMutableTreeNode ret = null;
            for (int ii = 0; (ii < treeLayout.getRowCount()); ii++)
            {
                DefaultMutableTreeNode dmtn = ((DefaultMutableTreeNode)(treeLayout.getPathForRow(ii).getLastPathComponent()));
                if (dmtn.getUserObject() is string && ((string)(dmtn.getUserObject())).Equals(((Object)(leaf))))
                {
                    ret = dmtn;
                }
            }
            if ((ret == null))
            {
                DefaultMutableTreeNode node = new DefaultMutableTreeNode();
                node.setUserObject(leaf);
                DefaultMutableTreeNode root = ((DefaultMutableTreeNode)(treeModel.getRoot()));
                this.treeModel.insertNodeInto(node, root, root.getChildCount());
                ret = node;
            }
            return ret;
        }
        
        /// <summary>
        /// The iterator reads the live layout, so tree changes made while it is in use shift the
        /// rows it visits.
        /// </summary>
        [JavaFlags(0)]
        public virtual BoardLayerSetIterator iterator()
        {
            return new BoardLayerSetIterator(this.treeLayout);
        }
        
        /// <summary>
        /// Moves second so it sits directly after first, inside first's group even when second was
        /// in another group. Nothing changes when second already follows first. When both share a
        /// parent and second comes earlier, removing second shifts first down one place, so
        /// inserting at first's old index lands just after it. For example, first at 3 and second
        /// at 1 leaves first at 2 after the removal, and second is inserted at 3.
        /// </summary>
        public virtual void orderLayers(BoardLayer first, BoardLayer second)
        {
            MutableTreeNode firstNode = ((MutableTreeNode)(first.getTreeNode()));
            MutableTreeNode parent1 = ((MutableTreeNode)(firstNode.getParent()));
            int index1 = parent1.getIndex(firstNode);
            MutableTreeNode node = ((MutableTreeNode)(second.getTreeNode()));
            MutableTreeNode parent2 = ((MutableTreeNode)(node.getParent()));
            int index2 = parent2.getIndex(node);
            if ((parent1 == parent2) && ((index1 + 1) == index2))
            {
                return ;
            }
            treeModel.removeNodeFromParent(node);
            if ((parent1 == parent2) && (index1 > index2))
            {
                treeModel.insertNodeInto(node, parent1, index1);
            }
            else
            {
                treeModel.insertNodeInto(node, parent1, (index1 + 1));
            }
        }
        
        /// <summary>
        /// Like addLayer, but the layer becomes the first child of its group, so the forward
        /// iterator reaches it before the group's other layers.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public virtual TreeNode prependLayer(BoardLayer layer, String leaf)
        {
            if ((layer.getTreeNode() != null))
            {
                return layer.getTreeNode();
            }
            layers++;
            DefaultMutableTreeNode leafNode = this.getLeafNode(leaf);
            DefaultMutableTreeNode newNode = new DefaultMutableTreeNode();
            newNode.setUserObject(layer);
            treeModel.insertNodeInto(newNode, leafNode, 0);
            treeLayout.setExpandedState(new TreePath(((Object[])(treeModel.getPathToRoot(((TreeNode)(newNode)))))), true);
            return newNode;
        }
        
        /// <summary>
        /// Walks the same rows from last to first, yielding layers in the reverse order of
        /// iterator.
        /// </summary>
        [JavaFlags(0)]
        public virtual BoardLayerSetReverseIterator reverseIterator()
        {
            return new BoardLayerSetReverseIterator(this.treeLayout);
        }
        
        public virtual int size()
        {
            return layers;
        }
        
        /// <summary>
        /// Exchanges the tree positions of two layers, also across groups. Both nodes are removed
        /// before either is reinserted, and within one parent the smaller index is filled first so
        /// the second insertion index is still correct. With source at 1 and destination at 4 in
        /// [a,S,b,c,D,e], removal leaves [a,b,c,e]; D goes to 1 and then S to 4, giving
        /// [a,D,b,c,S,e].
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public virtual void swapLayers(BoardLayer source, BoardLayer destination)
        {
            MutableTreeNode node1 = ((MutableTreeNode)(source.getTreeNode()));
            MutableTreeNode parent1 = ((MutableTreeNode)(node1.getParent()));
            int index1 = parent1.getIndex(node1);
            MutableTreeNode node2 = ((MutableTreeNode)(destination.getTreeNode()));
            MutableTreeNode parent2 = ((MutableTreeNode)(node2.getParent()));
            int index2 = parent2.getIndex(node2);
            treeModel.removeNodeFromParent(node1);
            treeModel.removeNodeFromParent(node2);
            if ((parent2 == parent1) && (index1 < index2))
            {
                treeModel.insertNodeInto(node2, parent1, index1);
                treeModel.insertNodeInto(node1, parent2, index2);
            }
            else
            {
                treeModel.insertNodeInto(node1, parent2, index2);
                treeModel.insertNodeInto(node2, parent1, index1);
            }
        }
        
        /// <summary>
        /// The four listener callbacks hand each model event to the layout unchanged, which keeps
        /// its row count and row-to-path mapping in step with the model.
        /// </summary>
        public virtual void treeNodesChanged(TreeModelEvent e)
        {
            treeLayout.treeNodesChanged(e);
        }
        
        public virtual void treeNodesInserted(TreeModelEvent e)
        {
            treeLayout.treeNodesInserted(e);
        }
        
        public virtual void treeNodesRemoved(TreeModelEvent e)
        {
            treeLayout.treeNodesRemoved(e);
        }
        
        public virtual void treeStructureChanged(TreeModelEvent e)
        {
            treeLayout.treeStructureChanged(e);
        }
        
        [JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        [JavaFlags(4227077)]
        public virtual Object MemberwiseClone()
        {
            ObjectImpl.clone(((Object)(this)));
            return base.MemberwiseClone();
        }
        
        [JavaFlags(4227073)]
        public override string ToString()
        {
            return ObjectImpl.jloToString(((Object)(this)));
        }
    }
    
    /// <summary>
    /// Forward walk over the layout's rows that yields only rows whose user object is a BoardLayer,
    /// skipping the root and group rows.
    /// </summary>
    public class BoardLayerSetIterator
    {
        private FixedHeightLayoutCache treeLayout;
        
        /// <summary>
        /// Row of the next layer to return, or the row count once none remain.
        /// </summary>
        private int index;
        
        /// <summary>
        /// The constructor already skips non-layer rows, so hasNext is correct before the first
        /// next. With no layer rows, index reaches the row count and hasNext is false at once.
        /// </summary>
        public BoardLayerSetIterator(FixedHeightLayoutCache treeLayout)
        {
            this.index = 0;
            this.treeLayout = treeLayout;
            this.goToNextLayer();
        }
        
        private DefaultMutableTreeNode getCurrentNode()
        {
            return ((DefaultMutableTreeNode)(this.treeLayout.getPathForRow(this.index).getLastPathComponent()));
        }
        
        private void goToNextLayer()
        {
            while ((this.index < this.treeLayout.getRowCount()) 
                        && this.isCurrentNodeALayer() == false)
            {
                index++;
            }
        }
        
        /// <summary>
        /// Compares with the live row count, so rows added or removed during the walk change the
        /// result.
        /// </summary>
        public virtual bool hasNext()
        {
            return (this.index < this.treeLayout.getRowCount());
        }
        
        private bool isCurrentNodeALayer()
        {
            return (this.getCurrentNode().getUserObject() as BoardLayer) != null;
        }
        
        /// <summary>
        /// Returns the layer at the current row, then moves ahead to the following layer row. Call
        /// it only while hasNext is true, because the current row is read without a bounds check.
        /// </summary>
        public virtual BoardLayer next()
        {
            BoardLayer ret = ((BoardLayer)(this.getCurrentNode().getUserObject()));
            index++;
            this.goToNextLayer();
            return ret;
        }
        
        [JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        [JavaFlags(4227077)]
        public virtual Object MemberwiseClone()
        {
            ObjectImpl.clone(((Object)(this)));
            return base.MemberwiseClone();
        }
        
        [JavaFlags(4227073)]
        public override string ToString()
        {
            return ObjectImpl.jloToString(((Object)(this)));
        }
    }
    
    /// <summary>
    /// Same walk as BoardLayerSetIterator, running from the last row down to row 0.
    /// </summary>
    public class BoardLayerSetReverseIterator
    {
        private FixedHeightLayoutCache treeLayout;
        
        private int index;
        
        /// <summary>
        /// Starts at the last row; with no rows, index becomes -1 and hasNext is false at once.
        /// </summary>
        public BoardLayerSetReverseIterator(FixedHeightLayoutCache treeLayout)
        {
            this.index = 0;
            this.treeLayout = treeLayout;
            index = (this.treeLayout.getRowCount() - 1);
            goToNextLayer();
        }
        
        private DefaultMutableTreeNode getCurrentNode()
        {
            return ((DefaultMutableTreeNode)(this.treeLayout.getPathForRow(this.index).getLastPathComponent()));
        }
        
        private void goToNextLayer()
        {
            while ((this.index >= 0) 
                        && this.isCurrentNodeALayer() == false)
            {
                index += -1;
            }
        }
        
        public virtual bool hasNext()
        {
            return (this.index >= 0);
        }
        
        private bool isCurrentNodeALayer()
        {
            return (this.getCurrentNode().getUserObject() as BoardLayer) != null;
        }
        
        /// <summary>
        /// Returns the current layer and moves down to the previous layer row, or to -1 when none
        /// is left.
        /// </summary>
        public virtual BoardLayer next()
        {
            BoardLayer ret = ((BoardLayer)(this.getCurrentNode().getUserObject()));
            index += -1;
            this.goToNextLayer();
            return ret;
        }
        
        [JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        [JavaFlags(4227077)]
        public virtual Object MemberwiseClone()
        {
            ObjectImpl.clone(((Object)(this)));
            return base.MemberwiseClone();
        }
        
        [JavaFlags(4227073)]
        public override string ToString()
        {
            return ObjectImpl.jloToString(((Object)(this)));
        }
    }
    
    /// <summary>
    /// Gathers figures for visible pieces: the union of their bounding boxes, plus the smallest and
    /// largest single width and height. A flag records whether the figures are current; callers set
    /// it with setSizesUptoDate and clear it with invalidate, and nothing here sets it to true by
    /// itself.
    /// </summary>
    [JavaFlags(32)]
    public class BoardLayerSizes
    {
        private float largestWidth;
        
        private float largestHeight;

        private float smallestWidth;
        
        private float smallestHeight;

        private bool sizesUpToDate;

        private Rectangle2D boundingBox;
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        [JavaFlags(32)]
        public virtual bool areSizesUptoDate()
        {
            return this.sizesUpToDate;
        }
        
        /// <summary>
        /// Folds every remaining piece from the iterator into the figures. The first loop runs only
        /// while no box is held; it seeds the box with a clone of the first visible piece's box, so
        /// the stored box is not that piece's rectangle. The second loop unions each further
        /// visible piece and widens the extremes. Visible pieces 10 by 20 at (0,0) and 5 by 40 at
        /// (30,0) give box (0,0,35,40), widths 5 to 10 and heights 20 to 40. Hidden pieces are
        /// skipped.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        [JavaFlags(32)]
        public virtual void ensureSizesUpToDate(PieceSetIterator iterator)
        {
            for (
                ;
                (this.boundingBox == null 
                            && iterator.hasNext());
                )
            {
                Piece piece = iterator.next();
                if (piece.isVisible())
                {
                    this.boundingBox = ((Rectangle2D)(piece.getBoundingBox().MemberwiseClone()));
                    this.smallestWidth = this.largestWidth = ((float)(this.boundingBox.getWidth()));
                    this.smallestHeight = this.largestHeight = ((float)(this.boundingBox.getHeight()));
                }
            }
            for (
                ;
                iterator.hasNext();
                )
            {
                Piece piece = iterator.next();
                if (piece.isVisible())
                {
                    // The union grows the box; the extremes come from each piece's own size.
                    this.boundingBox = this.boundingBox.createUnion(piece.getBoundingBox());
                    if ((piece.getBoundingBox().getWidth() < this.smallestWidth))
                    {
                        this.smallestWidth = ((float)(piece.getBoundingBox().getWidth()));
                    }
                    if ((piece.getBoundingBox().getWidth() > this.largestWidth))
                    {
                        this.largestWidth = ((float)(piece.getBoundingBox().getWidth()));
                    }
                    if ((piece.getBoundingBox().getHeight() < this.smallestHeight))
                    {
                        this.smallestHeight = ((float)(piece.getBoundingBox().getHeight()));
                    }
                    if ((piece.getBoundingBox().getHeight() > this.largestHeight))
                    {
                        this.largestHeight = ((float)(piece.getBoundingBox().getHeight()));
                    }
                }
            }
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        [JavaFlags(32)]
        public virtual Rectangle2D getBoundingBox()
        {
            return this.boundingBox;
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        [JavaFlags(32)]
        public virtual float getLargestHeight()
        {
            return this.largestHeight;
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        [JavaFlags(32)]
        public virtual float getLargestWidth()
        {
            return this.largestWidth;
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        [JavaFlags(32)]
        public virtual void invalidate()
        {
            this.sizesUpToDate = false;
        }
        
        /// <summary>
        /// Clearing the box makes the next ensureSizesUpToDate or updateSizesOnAdd reseed from its
        /// first visible piece, which also resets the four extremes. Otherwise both methods only
        /// extend the old values.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        [JavaFlags(32)]
        public virtual void setBoundingBoxToNull()
        {
            this.boundingBox = null;
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        [JavaFlags(32)]
        public virtual void setSizesUptoDate(bool value)
        {
            this.sizesUpToDate = value;
        }
        
        /// <summary>
        /// Extends the figures with newly added pieces using the same two-loop pass, but only while
        /// they are marked current; otherwise it returns at once and changes nothing. An empty set
        /// also changes nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        [JavaFlags(32)]
        public virtual void updateSizesOnAdd(PieceSet addedObjects)
        {
            if (this.sizesUpToDate == false)
            {
                return ;
            }
            if (addedObjects.hasObjects())
            {
                PieceSetIterator iterator = addedObjects.iterator();
                for (
                    ;
                    (this.boundingBox == null 
                                && iterator.hasNext());
                    )
                {
                    Piece piece = iterator.next();
                    if (piece.isVisible())
                    {
                        this.boundingBox = ((Rectangle2D)(piece.getBoundingBox().MemberwiseClone()));
                        this.smallestWidth = this.largestWidth = ((float)(this.boundingBox.getWidth()));
                        this.smallestHeight = this.largestHeight = ((float)(this.boundingBox.getHeight()));
                    }
                }
                for (
                    ;
                    iterator.hasNext();
                    )
                {
                    Piece piece = iterator.next();
                    if (piece.isVisible())
                    {
                        this.boundingBox = this.boundingBox.createUnion(piece.getBoundingBox());
                        if ((piece.getBoundingBox().getWidth() < this.smallestWidth))
                        {
                            this.smallestWidth = ((float)(piece.getBoundingBox().getWidth()));
                        }
                        if ((piece.getBoundingBox().getWidth() > this.largestWidth))
                        {
                            this.largestWidth = ((float)(piece.getBoundingBox().getWidth()));
                        }
                        if ((piece.getBoundingBox().getHeight() < this.smallestHeight))
                        {
                            this.smallestHeight = ((float)(piece.getBoundingBox().getHeight()));
                        }
                        if ((piece.getBoundingBox().getHeight() > this.largestHeight))
                        {
                            this.largestHeight = ((float)(piece.getBoundingBox().getHeight()));
                        }
                    }
                }
            }
        }
        
        [JavaFlags(0)]
        public BoardLayerSizes()
        {
            this.sizesUpToDate = false;
        }
        
        [JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        [JavaFlags(4227077)]
        public virtual Object MemberwiseClone()
        {
            ObjectImpl.clone(((Object)(this)));
            return base.MemberwiseClone();
        }
        
        [JavaFlags(4227073)]
        public override string ToString()
        {
            return ObjectImpl.jloToString(((Object)(this)));
        }
    }
}
