/*
 * A code-only user control, hidden from the toolbox, that paints no background of its own and adds
 * an extended window style bit when its window is created. InvalidateEx repaints the parent's area
 * under the panel, child controls included, instead of only the panel itself, and does nothing
 * when there is no parent.
 */
namespace drasalix.felix
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.ComponentModel;
	using com.ms.vjsharp.cor;
	using drasalix.chess.graphics;
	
	[DesignerCategory("code"), ToolboxItem(false)]
	public class HolderPanel : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.Container components;
		
		public HolderPanel() : base()
		{
			this.components = null;
			this.InitializeComponent();
		}
		
		override protected System.Windows.Forms.CreateParams CreateParams
		{
			[JavaFlags(4)]
			get
			{
	            System.Windows.Forms.CreateParams cp = base.CreateParams;
				cp.ExStyle |= 0x20;
				return cp;
			}
		}
		
		[JavaFlags(4)]
		virtual public void  InvalidateEx()
		{
			if (Parent == null)
				return ;
			System.Drawing.Rectangle rect = new System.Drawing.Rectangle(Location, Size);
			Parent.Invalidate(rect, true);
		}
		
		override protected void  OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
		{
		}
		
		[JavaFlags(4)]
		override protected void  Dispose(bool disposing)
		{
			// components stays null until InitializeComponent runs, so it is checked before
			// disposal.
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}
		
		private void  InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		
		[JavaFlags(0x408005)]
		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		new virtual public System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
	}
}
