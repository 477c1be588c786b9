/*
 * Holds distinct pieces in a HashSet and caches the union of their drawn bounds. Every method that
 * may change membership clears the cached box, and getBoundingBox recomputes it lazily for the
 * transform it is given. A box cached for one transform is therefore returned unchanged for a
 * later call with another transform, until the set changes. Iteration goes through
 * PieceSetIterator, which casts each element back to Piece.
 */
namespace drasalix.chess
{
    using com.ms.vjsharp.cor;
    using com.ms.vjsharp.lang;
    using java.lang;
    using java.util;
    using drasalix.chess.geom;
    
    
    public class PieceSet
    {
        
        private java.util.HashSet objects;
        
        /// <summary>
        /// Cached union; null when stale or when no piece returned bounds.
        /// </summary>
        private Rectangle2D boundingBox;
        
        public PieceSet()
        {
            this.objects = new java.util.HashSet();
            this.boundingBox = null;
        }
        
        public PieceSet(Piece @object)
        {
            this.objects = new java.util.HashSet();
            this.boundingBox = null;
            this.add(@object);
        }
        
        public PieceSet(PieceSet otherSet)
        {
            this.objects = new java.util.HashSet();
            this.boundingBox = null;
            this.add(otherSet);
        }
        
        public virtual void add(Piece @object)
        {
            this.objects.add((object)@object);
            this.boundingBox = null;
        }
        
        public virtual void add(PieceSet objects)
        {
            drasalix.chess.PieceSetIterator it = objects.iterator();
            while (it.hasNext())
                this.add(it.next());
            this.boundingBox = null;
        }
        
        public virtual bool contains(Piece @object)
        {
            return this.objects.contains((object)@object);
        }
        
        public virtual void empty()
        {
            this.objects.clear();
            this.boundingBox = null;
        }
        
        public virtual Rectangle2D getBoundingBox(BoardTransform transform)
        {
            if (this.boundingBox == null && !(this.isEmpty()))
            {
                drasalix.chess.PieceSetIterator it = this.iterator();
                // The first loop stops at the first piece with non-null bounds and clones them, so
                // the cached box is not the same object the piece returned.
                while (this.boundingBox == null && it.hasNext())
                {
                    Rectangle2D bounds = it.next().getDrawBoundsWithAdditional(transform);
                    if (bounds != null)
                        this.boundingBox = (Rectangle2D)bounds.MemberwiseClone();
                }
                // Continues from the same iterator, merging each later non-null bound into the
                // cached box.
                while (it.hasNext())
                {
                    Piece piece = it.next();
                    Rectangle2D bounds = piece.getDrawBoundsWithAdditional(transform);
                    if (bounds != null)
                        this.boundingBox = this.boundingBox.createUnion(bounds);
                }
                // A set with no non-null bounds leaves boundingBox null, and null is returned.
                if (this.boundingBox != null && java.lang.Double.isNaN(this.boundingBox.getX()))
                    throw new java.lang.RuntimeException("Nan on object boundary");
            }
            // The NaN check runs only when the box is rebuilt; later calls return the cached box
            // without it.
            return this.boundingBox;
        }
        
        public virtual bool hasObjects()
        {
            return this.objects.size() > 0;
        }
        
        /// <summary>
        /// Adds only pieces not yet present, so the cache survives when nothing new arrives,
        /// whereas add(PieceSet) always clears it.
        /// </summary>
        public virtual void insert(PieceSet insertObjects)
        {
            drasalix.chess.PieceSetIterator it = insertObjects.iterator();
            while (it.hasNext())
            {
                Piece piece = it.next();
                if (!(this.contains(piece)))
                    this.add(piece);
            }
        }
        
        public virtual bool isEmpty()
        {
            // XOR with true negates hasObjects.
            return this.hasObjects() ^ true;
        }
        
        public virtual drasalix.chess.PieceSetIterator iterator()
        {
            // Walks the HashSet directly, so the order is the HashSet's, not add order.
            return new PieceSetIterator(this.objects.iterator());
        }
        
        /// <summary>
        /// Clears the cache only when the piece was present; removing an absent piece keeps the
        /// cached box.
        /// </summary>
        public virtual bool remove(Piece @object)
        {
            if (this.objects.remove((object)@object))
            {
                this.boundingBox = null;
                return true;
            }
            else
                return false;
        }
        
        /// <summary>
        /// Goes through remove(Piece), so the cache is cleared only if at least one piece was
        /// present.
        /// </summary>
        public virtual void remove(PieceSet objects)
        {
            drasalix.chess.PieceSetIterator it = objects.iterator();
            while (it.hasNext())
                this.remove(it.next());
        }
        
        public virtual int size()
        {
            return this.objects.size();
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
