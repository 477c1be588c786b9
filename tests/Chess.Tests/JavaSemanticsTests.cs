using Xunit;

namespace Chess.Tests
{
	public class JavaSemanticsTests
	{
		[Fact]
		public void Smoke() => Assert.Equal(0, com.ms.vjsharp.util.Utilities.doubleToInt(double.NaN));
	}
}
