/*
 * Runs one background thread that fires OldTimer objects from a linked queue kept sorted by
 * sleepUntil, earliest first. enqueue, dequeue and requeue edit the queue; when the head changes
 * they set notified and wake the thread, which then recomputes its wait for the new head. When a
 * wait ends without such a notice, run pops the head and hands it to TimerTickThread.call, which
 * ticks it on a pooled thread and requeues a repeating timer. enqueue and dequeue wake the thread
 * stored in timerThread, which the constructor sets before starting.
 */
using System.Runtime.CompilerServices;

namespace drasalix.chess
{
    using com.ms.vjsharp.cor;
    using com.ms.vjsharp.lang;
    using java.lang;
    
    
    [JavaFlags(32)]
    public class TimerThread : java.lang.Thread
    {
        
        /// <summary>
        /// When true, enqueue, dequeue, requeue and run print queue and tick traces to standard
        /// output.
        /// </summary>
        public static bool debug;
        
        [JavaFlags(8)]
        public static TimerThread timerThread;
        
        /// <summary>
        /// Set by enqueue and dequeue when the head changes; run clears it before each wait and, if
        /// it is set when the wait ends, treats the wait as a reschedule rather than a due timer.
        /// </summary>
        [JavaFlags(8)]
        public static SynchronizedBoolean notified = new SynchronizedBoolean();
        
        [JavaFlags(8)]
        public static SynchronizedTimer timerQueue = new SynchronizedTimer();
        
        [JavaFlags(4)]
        public TimerThread() : 
                base("TimerThread")
        {
            drasalix.chess.TimerThread.timerThread = this;
            this.start();
        }
        
        /// <summary>
        /// run holds this monitor except while waiting, and TimerTickThread.run takes the same
        /// monitor around requeue, so queue edits made under it cannot interleave with run's reads.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public override void run()
        {
            for (;;)
            {
                long elapse;
                // Waits while the queue is empty; interrupts are swallowed and the condition is
                // checked again.
                while (drasalix.chess.TimerThread.timerQueue.getValue() == null)
                    try
                    {
                        ObjectImpl.wait(this);
                    }
                    catch (InterruptedException)
                    {
                    }
                
                drasalix.chess.TimerThread.notified.setValue(false);
                // A zero or negative elapse means the head is already due and the wait is skipped;
                // a head due at 1000 seen at 900 waits 100 ms.
                elapse = drasalix.chess.TimerThread.timerQueue.getValue().sleepUntil.getValue() - java.lang.System.currentTimeMillis();
                if (elapse > 0L)
                    try
                    {
                        ObjectImpl.wait(this, elapse);
                    }
                    catch (InterruptedException)
                    {
                    }
                
                // If notified was set during the wait, the head changed, and the loop starts over
                // with the new head instead of firing.
                if (!drasalix.chess.TimerThread.notified.getValue())
                {
                    OldTimer timer = drasalix.chess.TimerThread.timerQueue.getValue();
                    // The head is popped before the handoff; the tick thread requeues it if it
                    // repeats.
                    drasalix.chess.TimerThread.timerQueue.setValue(drasalix.chess.TimerThread.timerQueue.getValue().next);
                    // The due time is passed along so the tick thread can tell afterwards whether
                    // the timer was rescheduled during its tick.
                    drasalix.chess.TimerTickThread tt = drasalix.chess.TimerTickThread.call(timer, timer.sleepUntil.getValue());
                    if (drasalix.chess.TimerThread.debug)
                    {
                        long diff = java.lang.System.currentTimeMillis() - timer.sleepUntil.getValue();
                        java.lang.System.@out.println("tick(" + tt.getName() + "," + timer.interval + "," + diff + ")");
                        // Flags ticks that fire more than 250 ms after their due time.
                        if (diff > 250L)
                            java.lang.System.@out.println("*** BIG DELAY ***");
                    }
                }
            }
        }
        
        [JavaFlags(12)]
        public static void enqueue(OldTimer timer)
        {
            OldTimer prev = null;
            OldTimer curr = drasalix.chess.TimerThread.timerQueue.getValue();
            // The new timer goes first when the queue is empty or it is due no later than the
            // head; only then is the thread woken, since its wait targets the head.
            if (curr == null || timer.sleepUntil.getValue() <= curr.sleepUntil.getValue())
            {
                timer.next = drasalix.chess.TimerThread.timerQueue.getValue();
                drasalix.chess.TimerThread.timerQueue.setValue(timer);
                drasalix.chess.TimerThread.notified.setValue(true);
                ObjectImpl.notify(drasalix.chess.TimerThread.timerThread);
            }
            else
            {
                // Walks past every timer due strictly earlier, so the new one lands before timers
                // with the same time: a queue of 100, 200, 300 plus a new 200 becomes 100, new
                // 200, old 200, 300.
                do
                {
                    prev = curr;
                    curr = curr.next;
                }
                 while (curr != null && timer.sleepUntil.getValue() > curr.sleepUntil.getValue());
                timer.next = curr;
                prev.next = timer;
            }

            if (drasalix.chess.TimerThread.debug)
            {
                long now = java.lang.System.currentTimeMillis();
                java.lang.System.@out.print(java.lang.Thread.currentThread().getName() + ": enqueue " + timer.interval + ": ");
                curr = drasalix.chess.TimerThread.timerQueue.getValue();
                for (; curr != null; curr = curr.next)
                {
                    long diff = curr.sleepUntil.getValue() - now;
                    java.lang.System.@out.print(curr.interval + "(" + diff + ") ");
                }

                java.lang.System.@out.println();
            }
        }
        
        [JavaFlags(12)]
        public static bool dequeue(OldTimer timer)
        {
            OldTimer prev = null;
            OldTimer curr = drasalix.chess.TimerThread.timerQueue.getValue();
            // Finds the timer by reference while tracking its predecessor.
            for (; curr != null && curr != timer; curr = curr.next)
                prev = curr;
            if (curr == null)
            {
                if (drasalix.chess.TimerThread.debug)
                    java.lang.System.@out.println(java.lang.Thread.currentThread().getName() + ": dequeue " + timer.interval + ": no-op");
                return false;
            }
            else
            {
                // Removing the head changes what run is waiting for, so the thread is woken.
                if (prev == null)
                {
                    drasalix.chess.TimerThread.timerQueue.setValue(timer.next);
                    drasalix.chess.TimerThread.notified.setValue(true);
                    ObjectImpl.notify(drasalix.chess.TimerThread.timerThread);
                }
                else
                    prev.next = timer.next;
                // Clears the removed timer's link so it no longer points into the queue.
                timer.next = null;
                if (drasalix.chess.TimerThread.debug)
                {
                    long now = java.lang.System.currentTimeMillis();
                    java.lang.System.@out.print(java.lang.Thread.currentThread().getName() + ": dequeue " + timer.interval + ": ");
                    curr = drasalix.chess.TimerThread.timerQueue.getValue();
                    for (; curr != null; curr = curr.next)
                    {
                        long diff = curr.sleepUntil.getValue() - now;
                        java.lang.System.@out.print(curr.interval + "(" + diff + ") ");
                    }
                    java.lang.System.@out.println();
                }
                return true;
            }
        }
        
        [JavaFlags(12)]
        public static void requeue(OldTimer timer)
        {
            // A stopped timer is not put back.
            if (!timer.stopped)
            {
                long now = java.lang.System.currentTimeMillis();
                // Non-regular timers count from now, so a long tick pushes them later, while
                // regular ones keep a fixed rate: with interval 50, due 1000 and requeued at 1020,
                // regular gives 1050 and non-regular 1070.
                if (!timer.regular)
                    timer.sleepUntil.setValue(now + timer.interval);
                else
                    timer.sleepUntil.setValue(timer.sleepUntil.getValue() + timer.interval);
                drasalix.chess.TimerThread.enqueue(timer);
            }
            else
            if (drasalix.chess.TimerThread.debug)
                java.lang.System.@out.println(java.lang.Thread.currentThread().getName() + ": requeue " + timer.interval + ": no-op");
        }
        
        [JavaThrownExceptions("1;java/lang/CloneNotSupportedException;"), JavaFlags(4227077)]
        public override object MemberwiseClone()
        {
            ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }
    }
}
