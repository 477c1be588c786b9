using System.Threading;
using drasalix.chess;
using Xunit;

namespace Chess.Tests
{
	/// <summary>
	/// Tells when its timer has ticked.
	/// </summary>
	internal class Ticks : OldTimeable
	{
		public readonly ManualResetEventSlim ticked = new ManualResetEventSlim();

		public void tick(OldTimer timer) => ticked.Set();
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
			timer.dispose();
		}
	}
}
