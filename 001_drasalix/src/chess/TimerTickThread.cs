/*
 * Runs timer ticks on a small pool of reusable threads. TimerThread hands a due timer to call,
 * which pops a parked thread from the pool list and wakes it, or starts a new thread if none is
 * parked. Each thread's run ticks the timer's owner and then, holding the queue lock, decides
 * whether to requeue or stop the timer. returnToPool then parks the thread for the next timer or,
 * when MAX_POOL_SIZE threads are already parked, lets it end.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;

namespace drasalix.chess
{
    using com.ms.vjsharp.cor;
    using com.ms.vjsharp.lang;
    using java.lang;
    
    
    [JavaFlags(32)]
    public class TimerTickThread : java.lang.Thread
    {
        
        /// <summary>
        /// call locks this Class object, and returnToPool locks ObjectImpl.getClass(this), to guard
        /// pool and curPoolSize.
        /// </summary>
        [JavaFlags(32778)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private static java.lang.Class classLiteral = java.lang.Class.FromType(typeof(TimerTickThread));
        
        [JavaFlags(24)]
        public const int MAX_POOL_SIZE = 3;
        
        /// <summary>
        /// Number of threads parked in pool; raised when one parks and lowered by that thread once
        /// it wakes.
        /// </summary>
        [JavaFlags(8)]
        public static int curPoolSize;
        
        /// <summary>
        /// Head of a stack of parked threads linked through next; call pops from it and
        /// returnToPool pushes onto it.
        /// </summary>
        [JavaFlags(8)]
        public static TimerTickThread pool;
        
        [JavaFlags(0)]
        public TimerTickThread next;
        
        [JavaFlags(0)]
        public SynchronizedTimer timer;
        
        /// <summary>
        /// The timer's sleepUntil at handoff; run compares it after the tick to detect a
        /// reschedule.
        /// </summary>
        [JavaFlags(0)]
        public long lastSleepUntil;
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        [JavaFlags(44)]
        public static TimerTickThread call(OldTimer timer, long sleepUntil)
        {
            object classLock = drasalix.chess.TimerTickThread.classLiteral;
            Monitor.Enter(classLock);
            try
            {
                TimerTickThread thread = drasalix.chess.TimerTickThread.pool;
                if (thread == null)
                {
                    // A new thread gets its timer before start, so run finds it non-null from its
                    // first step.
                    thread = new TimerTickThread();
                    thread.timer.setValue(timer);
                    thread.lastSleepUntil = sleepUntil;
                    thread.start();
                }
                else
                {
                    // curPoolSize is not lowered here; the woken thread does that itself in
                    // returnToPool.
                    drasalix.chess.TimerTickThread.pool = drasalix.chess.TimerTickThread.pool.next;
                    thread.timer.setValue(timer);
                    thread.lastSleepUntil = sleepUntil;
                    // The parked thread's monitor is held for the notify; that is the lock
                    // returnToPool waits on.
                    object threadLock = thread;
                    Monitor.Enter(threadLock);
                    try
                    {
                        ObjectImpl.notify(thread);
                    }
                    finally
                    {
                        Monitor.Exit(threadLock);
                    }
                }
                return thread;
            }
            finally
            {
                Monitor.Exit(classLock);
            }
        }
        
        private bool returnToPool()
        {
            object classLock = ObjectImpl.getClass(this);
            Monitor.Enter(classLock);
            try
            {
                // Pool already full: returning false ends run's loop and the thread finishes.
                if (drasalix.chess.TimerTickThread.curPoolSize >= drasalix.chess.TimerTickThread.MAX_POOL_SIZE)
                    return false;
                this.next = drasalix.chess.TimerTickThread.pool;
                drasalix.chess.TimerTickThread.pool = this;
                drasalix.chess.TimerTickThread.curPoolSize++;
                // Cleared under the pool lock, so the wait below blocks until call supplies a
                // timer.
                this.timer.setValue(null);
            }
            finally
            {
                Monitor.Exit(classLock);
            }
            // Checked under this thread's lock, which call holds to notify, so a timer handed over
            // just before the wait is not missed; re-checked after each wake so that spurious wakes
            // and interrupts keep the thread parked.
            object threadLock = this;
            Monitor.Enter(threadLock);
            try
            {
                while (this.timer.getValue() == null)
                {
                    try
                    {
                        ObjectImpl.wait(this);
                    }
                    catch (InterruptedException)
                    {
                    }
                }
            }
            finally
            {
                Monitor.Exit(threadLock);
            }
            object countLock = ObjectImpl.getClass(this);
            Monitor.Enter(countLock);
            try
            {
                // Counted down once the thread has left the pool.
                drasalix.chess.TimerTickThread.curPoolSize += -1;
            }
            finally
            {
                Monitor.Exit(countLock);
            }
            return true;
        }
        
        public override void run()
        {
            do
            {
                // Only a timer with an owner is ticked; the requeue or stop below runs either way.
                if (this.timer.getValue().owner != null)
                    this.timer.getValue().owner.tick(this.timer.getValue());
                // The lock order is the TimerThread monitor first, then this thread's timer
                // holder, so requeue's queue edits cannot interleave with TimerThread.run's reads.
                object queueLock = drasalix.chess.TimerThread.timerThread;
                Monitor.Enter(queueLock);
                try
                {
                    object timerLock = this.timer;
                    Monitor.Enter(timerLock);
                    try
                    {
                        // A changed sleepUntil means the timer was rescheduled or stopped elsewhere
                        // while ticking, and it is left as that made it. Otherwise a repeating
                        // timer is requeued and a one-shot timer, now done, is stopped.
                        if (this.lastSleepUntil == this.timer.getValue().sleepUntil.getValue())
                        {
                            // requeue recomputes sleepUntil from the interval and relinks the
                            // timer into the queue guarded by the monitor taken above.
                            if (this.timer.getValue().repeats)
                                drasalix.chess.TimerThread.requeue(this.timer.getValue());
                            else
                                this.timer.getValue().stop();
                        }
                    }
                    finally
                    {
                        Monitor.Exit(timerLock);
                    }
                }
                finally
                {
                    Monitor.Exit(queueLock);
                }
            }
             while (this.returnToPool());
        }
        
        [JavaFlags(0)]
        public TimerTickThread() : 
                base()
        {
            this.next = null;
            // Each thread keeps one holder for its whole life; only the value inside it changes
            // between ticks.
            this.timer = new drasalix.chess.SynchronizedTimer();
        }
        
        [JavaThrownExceptions("1;java/lang/CloneNotSupportedException;"), JavaFlags(4227077)]
        public override object MemberwiseClone()
        {
            ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }
    }
}
