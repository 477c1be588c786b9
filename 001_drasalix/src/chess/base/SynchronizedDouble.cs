/*
 * Holds one double shared between threads; getValue and setValue each lock the holder, so a read
 * never overlaps a write. A change built from the old value takes two separate calls, between
 * which another thread may set a new value.
 */
namespace drasalix.chess.@base
{
    public class SynchronizedDouble
    {
        private double doubleValue;
        public SynchronizedDouble()
        {
            doubleValue = 0;
        }

        public SynchronizedDouble(double value)
        {
            doubleValue = 0;
            doubleValue = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual double getValue()
        {
            return doubleValue;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual void setValue(double value)
        {
            doubleValue = value;
        }
    }
}
