namespace drasalix.chess.graphics
{
	using System.Resources;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Microsoft.Win32;
	using com.ms.com;
	using com.ms.win32;
	
	/// <summary>
	///   Summary for CFrame
	///   A frame like base class for .NET
	/// </summary>
	[ToolboxItem(false)]
	[DesignerCategory("code")]
	public class CFrame : System.Windows.Forms.Control
	{
		
		/// <summary>
		/// Bare Control base for frame-like windows; children are reached through getControls.
		/// </summary>
		public CFrame()
		{
		}
		
		public virtual System.Windows.Forms.Control.ControlCollection getControls()
		{
			return this.Controls;
		}
		
		/// <summary>
		/// Makes the protected OnPaint callable from outside, so a host can forward its own paint
		/// event.
		/// </summary>
		public virtual void  DoPaint(System.Windows.Forms.PaintEventArgs args)
		{
			OnPaint(args);
		}
	}
}
