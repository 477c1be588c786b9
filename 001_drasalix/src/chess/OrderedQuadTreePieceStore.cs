/*
 * Keeps pieces in a quad tree keyed by bounding box and answers point and area queries with the
 * hits sorted into add order. Each add wraps the piece in an Entry that carries a running index.
 * Before answering, each of the four queries rebuilds the tree if randomise or reconfigure asked
 * for it, reinserting the entries in random order at their pieces' current boxes. Query hits are
 * copied out of the tree's Vector, sorted by index and returned as a fresh iterator. Removal
 * rebuilds the tree without the removed piece, and the linked list is changed only by add and
 * remove, each under the list's lock.
 */
using System.ComponentModel;
using System.Threading;

namespace drasalix.chess
{
    using com.ms.vjsharp.cor;
    using com.ms.vjsharp.lang;
    using com.ms.vjsharp.util;
    using java.lang;
    using java.util;
    using drasalix.chess.geom;
    
    
    /// <summary>
    /// Piece store backed by a QuadTree for point and area lookups, whose entries answer in the
    /// order the pieces were added. The linked list records the pieces under its own lock.
    /// </summary>
    [JavaInterfaces("1;drasalix/chess/PieceStore;")]
    public class OrderedQuadTreePieceStore : PieceStore
    {
        
        /// <summary>
        /// Every piece added, in add order, kept alongside the tree; add and remove change it only
        /// while holding its monitor.
        /// </summary>
        private java.util.List pieces;
        
        /// <summary>
        /// Stores Entry wrappers, not bare pieces, and is replaced by a new instance on every
        /// rebuild and every remove.
        /// </summary>
        private @base.QuadTree quadTree;
        
        /// <summary>
        /// Set by randomise and reconfigure and cleared by doRandomiseIfRequired; the four point
        /// and area queries check it, while operateOnAll, size and the slow iterators do not.
        /// </summary>
        private bool randomiseRequired;
        
        /// <summary>
        /// Counts every add, so each entry's index is unique, also after removals, and later entries
        /// sort after earlier ones.
        /// </summary>
        private int added;
        
        [JavaFlags(0)]
        public OrderedQuadTreePieceStore() : 
                base()
        {
            // Starts with an empty list and tree and no rebuild pending; added starts at zero, so
            // the first entry gets index 0.
            this.pieces = new java.util.LinkedList();
            this.quadTree = new @base.QuadTree();
            this.randomiseRequired = false;
        }
        
        public virtual void add(Piece piece)
        {
            // The tree holds this wrapper rather than the piece, so query hits can be sorted back
            // into add order; adding the same piece twice makes two entries with different
            // indices.
            drasalix.chess.OrderedQuadTreePieceStore.Entry entry = new OrderedQuadTreePieceStore.Entry(this);
            entry.piece = piece;
            object piecesLock = pieces;
            Monitor.Enter(piecesLock);
            try
            {
                // Index taken under the list lock.
                entry.index = this.added++;
                this.pieces.add((object)piece);
            }
            finally
            {
                Monitor.Exit(piecesLock);
            }
            // The tree insert runs after the lock is released and uses the piece's box as it is
            // now; a later change of box reaches the tree only through a rebuild flagged by
            // reconfigure.
            this.quadTree.insert(entry, piece.getBoundingBox());
        }
        
        /// <summary>
        /// The pieces of the entries found, in the order they were added.
        /// </summary>
        private java.util.Iterator ordered(java.util.Vector entries)
        {
            // The Vector holds the Entry objects the tree returned; an empty Vector gives an empty
            // array and an empty iterator.
            Entry[] found = new Entry[entries.size()];
            entries.copyInto(found);
            // Indices are unique, so the sort has one result: entries with indices 5, 2 and 7
            // yield their pieces in the order 2, 5, 7.
            global::System.Array.Sort(found, (a, b) => a.index.CompareTo(b.index));
            java.util.Vector result = new java.util.Vector();
            foreach (Entry entry in found)
                result.addElement(entry.piece);
            return result.iterator();
        }
        
        private void doRandomiseIfRequired()
        {
            if (!(this.randomiseRequired))
                return;
            // Rebuilds the tree with the same entries, at their pieces' current boxes, in random
            // insertion order; each entry keeps its index.
            java.util.Vector all = this.quadTree.getAll();
            // The flag is cleared before the rebuild, so the rebuild runs once per request however
            // many queries follow.
            this.randomiseRequired = false;
            this.quadTree = new @base.QuadTree();
            while (all.size() > 0)
            {
                // Math.random lies in [0,1), scaled by the count of entries still waiting to
                // choose one of them.
                int index = Utilities.doubleToInt(all.size() * java.lang.Math.random());
                Entry entry = (Entry)all.elementAt(index);
                this.quadTree.insert(entry, entry.piece.getBoundingBox());
                // Dropping the chosen entry shrinks the pool, so the loop ends once each entry has
                // been inserted once.
                all.removeElementAt(index);
            }
        }
        
        /// <summary>
        /// All four queries take the same path: apply any pending rebuild, ask the tree, then sort
        /// the hits by index.
        /// </summary>
        public virtual java.util.Iterator iterator(Point2D point)
        {
            this.doRandomiseIfRequired();
            return this.ordered(this.quadTree.findAtPoint(point));
        }
        
        public virtual java.util.Iterator iterator(Point2D point, float minimumWidth, float minimumHeight)
        {
            this.doRandomiseIfRequired();
            return this.ordered(this.quadTree.findAtPoint(point, minimumWidth, minimumHeight));
        }
        
        public virtual java.util.Iterator iterator(Rectangle2D rectangle)
        {
            this.doRandomiseIfRequired();
            return this.ordered(this.quadTree.findTouchingBox(rectangle));
        }
        
        public virtual java.util.Iterator iterator(Rectangle2D rectangle, float minimumWidth, float minimumHeight)
        {
            this.doRandomiseIfRequired();
            return this.ordered(this.quadTree.findTouchingBox(rectangle, minimumWidth, minimumHeight));
        }
        
        /// <summary>
        /// Visits pieces in the tree's own traversal order, not add order, and does not apply a
        /// pending rebuild first; QuadOperation unwraps each Entry.
        /// </summary>
        public virtual void operateOnAll(PieceStoreOperation operation)
        {
            this.quadTree.operateOnAll(new OrderedQuadTreePieceStore.QuadOperation(this, operation));
        }
        
        /// <summary>
        /// Only sets the flag; the shuffle happens at the next point or area query.
        /// </summary>
        public virtual void randomise()
        {
            this.randomiseRequired = true;
        }
        
        /// <summary>
        /// The argument is not used; the flagged rebuild reinserts every entry at its piece's
        /// current box, which picks up the changed piece.
        /// </summary>
        public virtual void reconfigure(Piece @object)
        {
            this.randomise();
        }
        
        public virtual void remove(Piece removePiece)
        {
            object piecesLock = pieces;
            Monitor.Enter(piecesLock);
            try
            {
                // java.util.List.remove drops only the first element equal to the piece.
                this.pieces.remove((object)removePiece);
            }
            finally
            {
                Monitor.Exit(piecesLock);
            }
            // Rebuilds the tree without every entry whose piece is removePiece by reference. This
            // also shuffles the tree; the survivors keep their indices.
            java.util.Vector all = this.quadTree.getAll();
            this.quadTree = new @base.QuadTree();
            while (all.size() > 0)
            {
                int index = Utilities.doubleToInt(all.size() * java.lang.Math.random());
                Entry entry = (Entry)all.elementAt(index);
                // Compared by reference, so a distinct but equal piece stays, and every entry of a
                // piece that was added more than once is dropped.
                if (entry.piece != removePiece)
                    this.quadTree.insert(entry, entry.piece.getBoundingBox());
                all.removeElementAt(index);
            }
        }
        
        /// <summary>
        /// Counts tree entries, so a piece added twice counts twice.
        /// </summary>
        public virtual int size()
        {
            return this.quadTree.size();
        }
        
        public virtual java.util.Iterator slowIterator()
        {
            return this.ordered(this.quadTree.getAll());
        }
        
        /// <summary>
        /// Gives the same add-ordered result as slowIterator.
        /// </summary>
        public virtual java.util.Iterator slowIteratorUnOrdered()
        {
            return this.ordered(this.quadTree.getAll());
        }
        
        [JavaThrownExceptions("1;java/lang/CloneNotSupportedException;"), JavaFlags(4227077)]
        public virtual object MemberwiseClone()
        {
            ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }
        
        [JavaFlags(4227073)]
        public override string ToString()
        {
            return ObjectImpl.jloToString(this);
        }
        
        [InnerAttribute, JavaFlags(34)]
        private class QuadOperation : @base.QuadTreeOperation
        {
            
            private PieceStoreOperation operation;
            
            [EditorBrowsable(EditorBrowsableState.Never), JavaFlags(32770)]
            private OrderedQuadTreePieceStore outer;
            
            [JavaFlags(0)]
            public QuadOperation(OrderedQuadTreePieceStore outer, PieceStoreOperation operation)
            {
                this.outer = outer;
                // The outer reference is stored before the check, and a null outer throws
                // NullPointerException.
                if (outer == null)
                    throw new java.lang.NullPointerException();
                this.operation = operation;
            }
            
            public override void operate(object @object)
            {
                this.operation.operate(((Entry)@object).piece);
            }
        }
        
        [InnerAttribute, JavaFlags(34)]
        private class Entry
        {
            
            /// <summary>
            /// Rank assigned by add from the store's counter; ordered sorts on it.
            /// </summary>
            [JavaFlags(0)]
            public int index;
            
            [JavaFlags(0)]
            public Piece piece;
            
            [EditorBrowsable(EditorBrowsableState.Never), JavaFlags(32770)]
            private OrderedQuadTreePieceStore outer;
            
            [JavaFlags(2)]
            public Entry(OrderedQuadTreePieceStore outer)
            {
                this.outer = outer;
                if (outer == null)
                    throw new java.lang.NullPointerException();
            }
            
            [JavaThrownExceptions("1;java/lang/CloneNotSupportedException;"), JavaFlags(4227077)]
            public virtual object MemberwiseClone()
            {
                ObjectImpl.clone(this);
                return base.MemberwiseClone();
            }
            
            [JavaFlags(4227073)]
            public override string ToString()
            {
                return ObjectImpl.jloToString(this);
            }
        }
    }
}
