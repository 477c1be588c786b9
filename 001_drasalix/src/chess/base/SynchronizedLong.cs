/*
 * Holds one long shared between threads; getValue and setValue each lock the holder, so a read
 * never sees half of a write. Reading and then setting are two separate locked calls.
 */
namespace drasalix.chess.@base
{
    public class SynchronizedLong
    {
        private long longValue;
        public SynchronizedLong()
        {
            longValue = 0;
        }

        public SynchronizedLong(long value)
        {
            longValue = 0;
            longValue = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual long getValue()
        {
            return longValue;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual void setValue(long value)
        {
            longValue = value;
        }
    }
}
