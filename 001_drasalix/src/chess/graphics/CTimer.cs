/*
 * Adapts a Windows Forms Timer to a Java ActionListener, firing an ActionEvent with the command
 * "timer" on each tick; it repeats by default.
 */
#region

using System;
using System.Windows.Forms;
using drasalix;
using drasalix.chess;
using drasalix.chess.graphics;
using drasalix.chess.geom;

#endregion

namespace drasalix.chess.graphics {
	public class CTimer {
		private Timer timer;
		private bool repeats;
		private java.awt.@event.ActionListener listener;

		public CTimer(int interval, java.awt.@event.ActionListener listener) {
			repeats = true;

			// Timer.Interval must be above zero, so an interval of zero becomes one millisecond.
			if (interval == 0) {
				interval = 1;
			}

			timer = new Timer();
			timer.Interval = interval;
			this.listener = listener;
			timer.Tick += new EventHandler(action);
		}

		public virtual void setRepeats(bool value) {
			repeats = value;
		}

		private void action(object sender, EventArgs e) {
			// A one-shot timer stops before it notifies, so the listener sees a single event and
			// may restart the timer.
			if (!repeats) {
				stop();
			}

			listener.actionPerformed(new java.awt.@event.ActionEvent(this, 0, "timer"));
		}

		public virtual void start() {
			timer.Start();
		}

		public virtual void stop() {
			timer.Stop();
		}
	}
}
