/*
 * Steps through the rows of a tree layout cache and returns only rows whose node holds a
 * BoardLayer, skipping root and group rows. The position always rests on a layer row or past the
 * end, so hasNext only compares it with the row count.
 */
namespace drasalix.chess.@base
{
    public class BoardLayerSetIterator
    {
        private drasalix.chess.tree.FixedHeightLayoutCache treeLayout;
        private int index = 0;

        public BoardLayerSetIterator(drasalix.chess.tree.FixedHeightLayoutCache treeLayout)
        {
            this.treeLayout = treeLayout;
            goToNextLayer();
        }

        private drasalix.chess.tree.DefaultMutableTreeNode getCurrentNode()
        {
            drasalix.chess.tree.TreePath path = treeLayout.getPathForRow(index);
            drasalix.chess.tree.DefaultMutableTreeNode node = (drasalix.chess.tree.DefaultMutableTreeNode)path.getLastPathComponent();
            return node;
        }

        private void goToNextLayer()
        {
            // Rows are read live, so changing the tree between calls shifts what later rows hold.
            while (index < treeLayout.getRowCount()  &&  !isCurrentNodeALayer())
            {
                index++;
            }
        }

        public virtual bool hasNext()
        {
            return index < treeLayout.getRowCount();
        }

        private bool isCurrentNodeALayer()
        {
            return getCurrentNode().getUserObject() is BoardLayer;
        }

        public virtual BoardLayer next()
        {
            // Call only after hasNext returns true; past the end there is no row to read.
            BoardLayer layer = (BoardLayer)getCurrentNode().getUserObject();
            index++;
            goToNextLayer();

            return layer;
        }
    }
}
