// Stand-in for the Visual J# runtime (vjslib), written for this project: the few AWT, Swing and
// JavaBeans types the converted code names. The program draws with Windows Forms, so these hold
// their values and fire their listeners but draw nothing and open no window.
using System.Collections.Generic;

namespace java.awt
{
	public class Point
	{
		public int x, y;

		public Point(int x, int y)
		{
			this.x = x;
			this.y = y;
		}

		public Point(Point p) : this(p.x, p.y) { }
	}

	public class Dimension
	{
		public int width, height;

		public Dimension(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		public Dimension(Dimension d) : this(d.width, d.height) { }
	}

	public class Rectangle
	{
		public int x, y, width, height;

		public Rectangle(int x, int y, int width, int height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public abstract class Graphics { }

	/// <summary>A component with a size and mouse listeners; there is no AWT event loop to fire them.</summary>
	public class Component
	{
		private readonly List<@event.MouseListener> mouseListeners = new List<@event.MouseListener>();
		private readonly Dimension size = new Dimension(0, 0);

		public void addMouseListener(@event.MouseListener listener) => mouseListeners.Add(listener);

		public Dimension getSize() => new Dimension(size);

		public virtual void paint(Graphics g) { }

		public virtual void repaint() { }
	}

	public class Panel : Component { }

	public class Frame : Component { }
}

namespace java.awt.@event
{
	public interface ActionListener : java.util.EventListener
	{
		void actionPerformed(ActionEvent e);
	}

	public class ActionEvent
	{
		private readonly string command;

		public ActionEvent(object source, int id, string command) { this.command = command; }

		public string getActionCommand() => command;
	}

	public class MouseEvent { }

	public interface MouseListener : java.util.EventListener
	{
		void mouseClicked(MouseEvent e);
		void mousePressed(MouseEvent e);
		void mouseReleased(MouseEvent e);
		void mouseEntered(MouseEvent e);
		void mouseExited(MouseEvent e);
	}

	public class ItemEvent { }

	public interface ItemListener : java.util.EventListener
	{
		void itemStateChanged(ItemEvent e);
	}
}

namespace java.beans
{
	public class PropertyChangeEvent { }

	public interface PropertyChangeListener : java.util.EventListener
	{
		void propertyChange(PropertyChangeEvent e);
	}

	public interface PropertyEditor
	{
		string getAsText();
		void setAsText(string text);
		string[] getTags();
		void addPropertyChangeListener(PropertyChangeListener listener);
		void paintValue(java.awt.Graphics g, java.awt.Rectangle box);
	}
}

namespace javax.swing
{
	public class JComponent : java.awt.Component
	{
		public virtual java.awt.Dimension getPreferredSize() => getSize();
	}

	/// <summary>A check box whose item listeners hear each change of its state.</summary>
	public class JCheckBox : JComponent
	{
		private readonly List<java.awt.@event.ItemListener> itemListeners = new List<java.awt.@event.ItemListener>();
		private bool selected;

		public void addItemListener(java.awt.@event.ItemListener listener) => itemListeners.Add(listener);

		public bool isSelected() => selected;

		public void setSelected(bool value)
		{
			if (value == selected)
				return;
			selected = value;
			foreach (java.awt.@event.ItemListener listener in itemListeners.ToArray())
				listener.itemStateChanged(new java.awt.@event.ItemEvent());
		}
	}

	public class JDialog : java.awt.Component { }
}
