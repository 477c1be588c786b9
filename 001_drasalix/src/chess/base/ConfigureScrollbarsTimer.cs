using System;
using drasalix.chess.graphics;
namespace drasalix.chess.@base
{
	/// <summary>
	/// Have a timer to configure scroll bars so we have time to finish
	/// painting this time
	/// 
	/// Calls configure scrollbars 100ms later
	/// </summary>
	/*package*/
	public class ConfigureScrollbarsTimer : java.awt.@event.ActionListener
	{
		private CTimer timer;
		private BoardViewBase boardViewBase;
		/*package*/
		public ConfigureScrollbarsTimer(BoardViewBase boardViewBase)
		{
			this.boardViewBase = boardViewBase;
			// A single 100ms delay lets the current paint finish before the scroll bars change.
			timer = new CTimer(100, this);
			timer.setRepeats(false);
			timer.start();
		}
		public virtual void actionPerformed(java.awt.@event.ActionEvent @event)
		{
			boardViewBase.configureScrollBars();
			//dispose
			timer = null;
			boardViewBase = null;
		}
		public virtual object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		public override String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
	} // class ConfigureScrollbarsTimer
} // package drasalix.chess.base
