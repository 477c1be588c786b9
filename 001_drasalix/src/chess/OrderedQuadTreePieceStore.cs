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
    /// Piece store backed by a QuadTree for point and area lookups. The linked list records
    /// insertion order under its own lock.
    /// </summary>
    [JavaInterfaces("1;drasalix/chess/PieceStore;")]
    public class OrderedQuadTreePieceStore : PieceStore
    {
        
        private java.util.List pieces;
        
        private @base.QuadTree quadTree;
        
        /// <summary>
        /// Set by randomise and reconfigure; the rebuild is deferred until the next lookup.
        /// </summary>
        private bool randomiseRequired;
        
        [JavaFlags(0)]
        public OrderedQuadTreePieceStore() : 
                base()
        {
            this.pieces = new java.util.LinkedList();
            this.quadTree = new @base.QuadTree();
            this.randomiseRequired = false;
        }
        
        public virtual void add(Piece piece)
        {
            drasalix.chess.OrderedQuadTreePieceStore.Entry entry = new OrderedQuadTreePieceStore.Entry(this);
            entry.piece = piece;
            object piecesLock = pieces;
            Monitor.Enter(piecesLock);
            try
            {
                // Index taken under the list lock, so it equals the list position at insertion
                // time.
                entry.index = this.pieces.size();
                this.pieces.add((object)piece);
            }
            finally
            {
                Monitor.Exit(piecesLock);
            }
            // Inserted into the tree outside the list lock; the tree has no lock of its own here.
            this.quadTree.insert(entry, piece.getBoundingBox());
        }
        
        private void doRandomiseIfRequired()
        {
            if (!(this.randomiseRequired))
                return;
            // Rebuilds the tree with the same pieces in random insertion order. Because add
            // appends to the list, each rebuild adds the pieces to it again.
            java.util.Vector all = this.quadTree.getAll();
            this.randomiseRequired = false;
            this.quadTree = new @base.QuadTree();
            while (all.size() > 0)
            {
                // Gives a random index in 0..size-1, since Math.random is below 1.
                int index = Utilities.doubleToInt(all.size() * java.lang.Math.random());
                this.add((drasalix.chess.Piece)all.elementAt(index));
                all.removeElementAt(index);
            }
        }
        
        public virtual java.util.Iterator iterator(Point2D point)
        {
            this.doRandomiseIfRequired();
            return this.quadTree.findAtPoint(point).iterator();
        }
        
        public virtual java.util.Iterator iterator(Point2D point, float minimumWidth, float minimumHeight)
        {
            this.doRandomiseIfRequired();
            return this.quadTree.findAtPoint(point, minimumWidth, minimumHeight).iterator();
        }
        
        public virtual java.util.Iterator iterator(Rectangle2D rectangle)
        {
            this.doRandomiseIfRequired();
            return this.quadTree.findTouchingBox(rectangle).iterator();
        }
        
        public virtual java.util.Iterator iterator(Rectangle2D rectangle, float minimumWidth, float minimumHeight)
        {
            this.doRandomiseIfRequired();
            return this.quadTree.findTouchingBox(rectangle, minimumWidth, minimumHeight).iterator();
        }
        
        /// <summary>
        /// Does not trigger a pending randomise, so it visits the tree as it stands.
        /// </summary>
        public virtual void operateOnAll(PieceStoreOperation operation)
        {
            this.quadTree.operateOnAll(new OrderedQuadTreePieceStore.QuadOperation(this, operation));
        }
        
        public virtual void randomise()
        {
            this.randomiseRequired = true;
        }
        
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
                this.pieces.remove((object)removePiece);
            }
            finally
            {
                Monitor.Exit(piecesLock);
            }
            // Rebuilds the tree without every entry equal by reference to removePiece. This also
            // shuffles the order and appends the survivors to the list again.
            java.util.Vector all = this.quadTree.getAll();
            this.quadTree = new @base.QuadTree();
            while (all.size() > 0)
            {
                int num = Utilities.doubleToInt(all.size() * java.lang.Math.random());
                Piece piece = (Piece)all.elementAt(num);
                if (piece != removePiece)
                    this.add((drasalix.chess.Piece)all.elementAt(num));
                all.removeElementAt(num);
            }
        }
        
        /// <summary>
        /// Counts tree entries, not list entries.
        /// </summary>
        public virtual int size()
        {
            return this.quadTree.size();
        }
        
        public virtual java.util.Iterator slowIterator()
        {
            return this.quadTree.getAll().iterator();
        }
        
        public virtual java.util.Iterator slowIteratorUnOrdered()
        {
            return this.quadTree.getAll().iterator();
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
                if (outer == null)
                    throw new java.lang.NullPointerException();
                this.operation = operation;
            }
            
            public override void operate(object @object)
            {
                this.operation.operate((drasalix.chess.Piece)@object);
            }
        }
        
        [InnerAttribute, JavaFlags(34)]
        private class Entry
        {
            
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
