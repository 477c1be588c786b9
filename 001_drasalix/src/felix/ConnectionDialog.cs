/*
 * An empty dialog class with only a no-argument constructor.
 */
using javax.swing;

namespace drasalix.felix
{
	public class ConnectionDialog : JDialog
	{
		public ConnectionDialog()
		{
		}
	}
}
