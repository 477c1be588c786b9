/*
 * Walks the rows of a FixedHeightLayoutCache from the last row to the first and hands out only the
 * BoardLayer objects held as user objects of the rows' tree nodes, skipping every other row. The
 * index is a row number that goToNextLayer leaves on a layer row or at -1, and hasNext tests for
 * that -1.
 */
using drasalix.chess.tree;
using System;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
namespace drasalix
{
    namespace chess
    {
        namespace @base
        {
            public class BoardLayerSetReverseIterator
            {
                private FixedHeightLayoutCache treeLayout;
                private int index;
                /// <summary>
                /// Starts at the last row and backs up to the nearest layer row; with zero rows, or
                /// no layer rows, index ends at -1 and hasNext is false at once.
                /// </summary>
                public BoardLayerSetReverseIterator(FixedHeightLayoutCache treeLayout)
                {
                    this.index = 0;
                    this.treeLayout = treeLayout;
                    int rowCount = treeLayout.getRowCount();
                    this.index = rowCount - 1;
                    this.goToNextLayer();
                }
                private DefaultMutableTreeNode getCurrentNode()
                {
                    DefaultMutableTreeNode lastPathComponent = (DefaultMutableTreeNode)treeLayout.getPathForRow(index).getLastPathComponent();
                    return lastPathComponent;
                }
                private void goToNextLayer()
                {
                    while (index >= 0 && !this.isCurrentNodeALayer())
                    {
                        index += -1;
                    }
                }
                public virtual bool hasNext()
                {
                    return index < 0 ? false : true;
                }
                private bool isCurrentNodeALayer()
                {
                    return this.getCurrentNode().getUserObject() is BoardLayer;
                }
                /// <summary>
                /// Returns the layer at index, then steps back past rows that are not layers; e.g.
                /// with five rows and layers at rows 4 and 2, calls return row 4, then row 2, and
                /// then hasNext is false.
                /// </summary>
                public virtual BoardLayer next()
                {
                    BoardLayer boardLayer = (BoardLayer)this.getCurrentNode().getUserObject();
                    index += -1;
                    this.goToNextLayer();
                    return boardLayer;
                }
                [JavaFlags(4227077)]
                [JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
                public virtual Object MemberwiseClone()
                {
                    ObjectImpl.clone(this);
                    return base.MemberwiseClone();
                }
                [JavaFlags(4227073)]
                public override String ToString()
                {
                    return ObjectImpl.jloToString(this);
                }
            }
        }
    }
}
