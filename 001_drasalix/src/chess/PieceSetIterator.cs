/*
 * Wraps a java.util.Iterator and casts each element it returns to Piece, giving PieceSet callers
 * typed access; hasNext and next pass straight through to the wrapped iterator, sharing its
 * position.
 */
namespace drasalix.chess
{
    using com.ms.vjsharp.cor;
    using com.ms.vjsharp.lang;
    using java.lang;
    using java.util;
    
    
    public class PieceSetIterator
    {
        
        private java.util.Iterator iterator;
        
        public PieceSetIterator(java.util.Iterator value)
        {
            this.iterator = value;
        }
        
        public virtual bool hasNext()
        {
            return this.iterator.hasNext();
        }
        
        public virtual Piece next()
        {
            // An element that is not a Piece makes the cast throw InvalidCastException.
            return (Piece)this.iterator.next();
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
