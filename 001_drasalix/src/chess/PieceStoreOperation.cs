/*
 * Abstract callback applied to one piece at a time; OrderedQuadTreePieceStore.operateOnAll wraps
 * it in a QuadOperation that passes it the piece of each tree entry.
 */
namespace drasalix.chess
{
    using com.ms.vjsharp.cor;
    using com.ms.vjsharp.lang;
    using java.lang;
    
    
    public abstract class PieceStoreOperation
    {
        
        /// <summary>
        /// Subclasses define the work per piece; calls follow the tree's traversal order.
        /// </summary>
        public abstract void operate(Piece @object);
        
        public PieceStoreOperation()
        {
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
