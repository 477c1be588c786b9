/*
 * Lets a caller hand over an untyped target object and obtain the parent Windows Forms Form.
 */
using System;
using System.Windows.Forms;
using com.ms.vjsharp.cor;

namespace drasalix.felix
{
	
	
	[JavaInterface()]
	public interface FelixController
	{
		void  setTarget(System.Object targetObject);
		
		Form getParentFrame();
	}
}
