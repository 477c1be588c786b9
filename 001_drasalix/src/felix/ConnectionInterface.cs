/*
 * Declares two parameterless void callbacks: updateFromTextFields and newCurrent.
 */
using System.Windows.Forms;
using com.ms.vjsharp.cor;

namespace drasalix.felix
{
	[JavaInterface()]
	public interface ConnectionInterface
	{
		void  updateFromTextFields();
		
		void  newCurrent();
	}
}
