using System.Drawing;
using System.Windows.Forms;
using Drasalix.RapidLayout;
using Xunit;

namespace Drasalix.Tests
{
	public class PanelTests
	{
		[Fact]
		public void Smoke()
		{
			RapidLayoutPanel panel = new RapidLayoutPanel();
			Button b = new Button();
			panel.Controls.Add(b);
			Assert.NotNull(panel);
		}
	}
}
