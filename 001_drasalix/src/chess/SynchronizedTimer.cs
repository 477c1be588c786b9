/*
 * Holds one OldTimer reference whose getValue and setValue are synchronized on the instance, so
 * threads see each other's writes. TimerThread keeps a static one as the head of its timer queue,
 * and each TimerTickThread keeps one for the timer it is ticking, with null meaning empty or idle.
 */
using System.Runtime.CompilerServices;

namespace drasalix.chess
{
    using com.ms.vjsharp.cor;
    using com.ms.vjsharp.lang;
    
    
    [JavaFlags(32)]
    public class SynchronizedTimer
    {
        
        /// <summary>
        /// Public field; writes made through it directly skip the lock that getValue and setValue
        /// take.
        /// </summary>
        [JavaFlags(0)]
        public OldTimer timer;
        
        [JavaFlags(0)]
        public SynchronizedTimer()
        {
            this.timer = null;
        }
        
        [JavaFlags(0)]
        public SynchronizedTimer(OldTimer value)
        {
            this.timer = value;
        }
        
        [JavaFlags(32), MethodImpl(MethodImplOptions.Synchronized)]
        public virtual OldTimer getValue()
        {
            return this.timer;
        }
        
        [JavaFlags(32), MethodImpl(MethodImplOptions.Synchronized)]
        public virtual void setValue(OldTimer value)
        {
            this.timer = value;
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
