using System.Threading;
using drasalix.chess;
using Xunit;

namespace Chess.Tests
{
	/// <summary>
	/// Sets its timer's time left again at the first tick, which schedules it once more, and tells
	/// when it has ticked the second time.
	/// </summary>
	internal class Ticks : OldTimeable
	{
		public readonly ManualResetEventSlim ticked = new ManualResetEventSlim();
		private int count;

		public void tick(OldTimer timer)
		{
			if (++count == 1)
				timer.setRemainingTime(20);
			else
				ticked.Set();
		}
	}

	public class TimerTests
	{
		[Fact]
		public void AStartedTimerTicks()
		{
			Ticks owner = new Ticks();
			OldTimer timer = new OldTimer(owner, 20);
			timer.cont();
			Assert.True(owner.ticked.Wait(5000));
			// Not repeating, it stops once the tick that nothing rescheduled is done.
			Assert.True(SpinWait.SpinUntil(timer.isStopped, 5000));
			timer.dispose();
		}
	}
}
