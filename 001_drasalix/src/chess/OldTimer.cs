/*
 * A pausable countdown timer that shares one static TimerThread across all instances; the first
 * constructor to run creates it. A timer starts stopped. cont enqueues it on the TimerThread with
 * a wake-up time in sleepUntil, and stop dequeues it and saves what was left in remainingTime.
 * Methods that change the queue lock timerThread first and then this, in that order.
 */
#region

using System;
using System.Runtime.CompilerServices;

#endregion

namespace drasalix.chess {
	public class OldTimer {
		public OldTimeable owner;
		public bool repeats;

		public long interval;
		public SynchronizedLong sleepUntil;
		public long remainingTime;
		public bool regular;
		public bool stopped;
		public OldTimer next;
		public static TimerThread timerThread;


		public OldTimer(OldTimeable owner, long interval) {
			sleepUntil = new SynchronizedLong();
			this.owner = owner;
			this.interval = interval;
			remainingTime = interval;
			regular = true;
			sleepUntil.setValue(java.lang.System.currentTimeMillis());
			stopped = true;

			lock (GetType()) {
				if (timerThread == null)
					timerThread = new TimerThread();
			}
		}

		public virtual void dispose() {
			stop();
			reset();
			owner = null;
		}

		public virtual void setRepeats(bool value) {
			repeats = value;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual  bool isStopped() {
			return stopped;
		}

		public virtual void stop() {
			// Remaining time is the gap to the wake-up time, floored at zero: a wake-up of 1500 at
			// a time of 1000 leaves 500.
			var time = java.lang.System.currentTimeMillis();
			lock(timerThread)
			lock (this) {
				if (!stopped) {
					TimerThread.dequeue(this);
					remainingTime = java.lang.Math.max(0, sleepUntil.getValue() - time);
					sleepUntil.setValue(time);
					stopped = true;
				}
			}
		}

		public virtual void cont() {
			lock(timerThread)
			lock (this) {
				if (stopped) {
					// The new wake-up time is now plus the remaining time, but at least one past
					// the old wake-up, so it always moves forward: old 1000, now 1000 and
					// remaining 500 give 1500.
					sleepUntil.setValue(java.lang.Math.max(sleepUntil.getValue() + 1, java.lang.System.currentTimeMillis() + remainingTime));
					TimerThread.enqueue(this);
					stopped = false;
				}
			}
		}

		public virtual void reset() {
			lock (timerThread)
			lock (this) {
				setRemainingTime(interval);
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual  long getStopTime() {
			return sleepUntil.getValue();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual  long getInterval() {
			return interval;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual  void setInterval(long interval) {
			this.interval = interval;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual  long getRemainingTime() {
			return remainingTime;
		}

		/// <summary>
		/// A running timer is stopped and restarted so that the new remaining time is counted from
		/// now.
		/// </summary>
		public virtual void setRemainingTime(long time) {
			lock (timerThread) {
				lock (this) {
					if (stopped) {
						remainingTime = time;
					}
					else {
						stop();
						remainingTime = time;
						cont();
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual  void setRegular(bool regular) {
			this.regular = regular;
		}

		public virtual java.lang.Thread getTimerThread() {
			return TimerThread.timerThread;
		}
	}
}
