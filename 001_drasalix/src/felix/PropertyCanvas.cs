/*
 * A 20×20 Swing component that shows a property's value by letting the java.beans.PropertyEditor
 * paint it. The component registers itself as its own mouse listener when it is built.
 */
using com.ms.lang;

namespace drasalix.felix
{
	public class PropertyCanvas : javax.swing.JComponent, java.awt.@event.MouseListener
	{
		public PropertyCanvas(java.awt.Frame frame, java.beans.PropertyEditor pe)
		{
			this.frame = frame;
			editor = pe;
			this.addMouseListener(this);
		}

		public override java.awt.Dimension getPreferredSize()
		{
			return new java.awt.Dimension(20, 20);
		}

		public virtual void  mouseClicked(java.awt.@event.MouseEvent evt)
		{
			if (ignoreClick)
				return ;
			try
			{
				ignoreClick = true;
			}
			finally
			{
				ignoreClick = false;
			}
		}
		
		public virtual void  mouseEntered(java.awt.@event.MouseEvent evt)
		{
		}
		
		public virtual void  mouseExited(java.awt.@event.MouseEvent evt)
		{
		}
		
		public virtual void  mousePressed(java.awt.@event.MouseEvent evt)
		{
		}
		
		public virtual void  mouseReleased(java.awt.@event.MouseEvent evt)
		{
		}

		public override void paint(java.awt.Graphics g)
		{
			// The paint area is inset 2 pixels on every side. A 20×20 component gives a 16×16
			// rectangle at (2,2), and a component narrower or shorter than 4 pixels gives a
			// negative size.
			java.awt.Rectangle rect = new java.awt.Rectangle(2, 2, this.getSize().width - 4, this.getSize().height - 4);
			editor.paintValue(g, rect);
		}
		
		private java.awt.Frame frame;
		private java.beans.PropertyEditor editor;
		private static bool ignoreClick = false;
	}
}
