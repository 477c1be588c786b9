using System;
using drasalix.chess.graphics;
using drasalix.chess.geom;
namespace drasalix.chess.@base
{
	/// <summary>
	/// This looks after the repaint mechanism when we pipeline the repaints
	/// by time rather than by number of paint before we catch up
	/// Repaints are specified with a time and area invalidated that
	/// draw soon. We schedule a timer to fire, but still if we are the
	/// same board then keep adding on repaints in the area specified
	/// 
	/// Really need to calculate how far we are behind and display it
	/// 
	/// We use private methods with locks so that we don't hang the
	/// event loop in the case of big delays in the normal repaint threads, throwing the
	/// repaint work on the event loop (sequentially of coures) could
	/// mean a small interruption and now the event loop for a while
	/// and could crash if that was waiteing for the repaint to complete.
	/// 
	/// </summary>
	public class BoardViewRefreshTimer : java.awt.@event.ActionListener
	{
		private CTimer timer;
		private BoardViewBase boardViewBase;
		private Rectangle2D invalidRectangle;
		private int lastTimeMilliseconds;
		public BoardViewRefreshTimer(BoardViewBase boardViewBase)
		{
			this.boardViewBase = boardViewBase;
		}

		//only called from board view
		/// <summary>
		/// Only called from board view to say schedule event and force
		/// repaint to happen now
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public virtual void actionPerformed(java.awt.@event.ActionEvent @event)
		{
			// The timer fired, so everything queued is painted at once.
			catchUp();
		}

		/// <summary>
		/// force all queued up painting to take place sync
		/// call paint_sync for all the uppaints
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public virtual void catchUp()
		{
			//make sure not queued up further
			if (timer != null)
			{
				timer.stop();
				timer = null;
				//clear so we schedule immediately again next time
				lastTimeMilliseconds = 100000;
				// This runs only when a timer was waiting; with no timer, catchUp paints nothing.
				doRepaint();
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public virtual void dispose()
		{
			if (timer != null)
				timer.stop();
			timer = null;
			boardViewBase = null;
			invalidRectangle = null;
		}

		/// <summary>
		/// actually do the repaint after catchUp or the timer goes off
		/// BoardView.repaint is synchronized so we can venture into the boardView
		/// This is because repaints were hanging the event queue via lock this
		/// refreshtimer bug fix 2002-04-08
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public virtual void doRepaint()
		{
			// If the view can't catch up, the area is kept so a later repaint includes it.
			if (boardViewBase.canCatchUpIfNotSchedule())
			{
				if (invalidRectangle != null)
					boardViewBase.timerRepaint(0, com.ms.vjsharp.util.Utilities.doubleToInt(invalidRectangle.getX()), com.ms.vjsharp.util.Utilities.doubleToInt(invalidRectangle.getY()), com.ms.vjsharp.util.Utilities.doubleToInt(invalidRectangle.getWidth()), com.ms.vjsharp.util.Utilities.doubleToInt(invalidRectangle.getHeight()));
				// The area is dropped only after it has been handed to the view, so nothing is
				// lost when the view declines.
				invalidRectangle = null;
			}
		}
		public virtual Dimension getPreferredSize()
		{
			return new Dimension(5000, 5000);
		}

		/// <summary>
		/// indicate we want a repaint but watch for chance to catch up and
		/// repaint lots of areas together or better still drop an intermediate
		/// paint that will later get caught (later).
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public virtual void repaint(long timeMilliseconds, int x, int y, int width, int height)
		{
			//if we haven't been dispose
			//watch that can't dispose without getting the board event lock as well
			Rectangle2D rectangle = new Rectangle2D.Float(x, y, width, height);
			if (invalidRectangle == null)
				invalidRectangle = rectangle;
			else
				invalidRectangle = invalidRectangle.createUnion(rectangle);
			//reschedule/delay the repaint in case several come through because
			//we want to batch several together if possible, but still respond
			//quickly
			if (timer != null)
			{
				timer.stop();
				timer = null;
			}
			// A zero delay paints right away, but the code below still starts a new timer.
			if (timeMilliseconds == 0)
				doRepaint();
			//Just painting straight away
			if (lastTimeMilliseconds < timeMilliseconds)
				//can't delay past previous request
				timeMilliseconds = lastTimeMilliseconds;
			lastTimeMilliseconds = (int)timeMilliseconds;
			timer = new CTimer(lastTimeMilliseconds, this);
			timer.setRepeats(false);
			timer.start();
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
	} // class BoardViewRefreshTimer
} // package drasalix.chess.base
