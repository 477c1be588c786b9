using drasalix.chess.geom;
using drasalix.chess.mouse;

namespace drasalix.chess.graphics
{
	/// <summary>
	/// What a BoardView needs of the control it draws on: size, colours, font, cursor, graphics,
	/// repaint and mouse listeners. CComponent answers it over a Windows Forms control.
	/// </summary>
	public abstract class BoardComponent
	{
		/// <summary>
		/// The wrapped control, or null when made without one.
		/// </summary>
		private readonly object component;

		public BoardComponent()
		{
		}

		public BoardComponent(System.Windows.Forms.Control control)
		{
			component = control;
		}

		/// <summary>
		/// The control this component stands for, such as the CBoardView that hears the board's
		/// changes.
		/// </summary>
		public virtual object getComponent() => component;

		public abstract bool isWindow();
		public abstract CColor getBackground();
		public abstract void setBackground(CColor value);
		public abstract Dimension getSize();
		public abstract bool isValid();
		public abstract CGraphics getGraphics();
		public abstract BoardComponent getParent();
		public abstract CBufferedImage createImage(int w, int h);
		public abstract CFont getFont();
		public abstract void setFont(CFont font);
		public abstract void setCursor(CCursor cursor);
		public abstract CCursor getCursor();
		public abstract void add(CPopupMenu popupMenu);
		public abstract void remove(CPopupMenu popupMenu);
		public abstract void setDoubleBuffered(bool value);
		public abstract void repaint(long tm, int x, int y, int w, int h);
		public abstract void addMouseListener(MouseListener listener);
		public abstract void removeMouseListener(MouseListener listener);
		public abstract void addMouseMotionListener(MouseMotionListener listener);
		public abstract void removeMouseMotionListener(MouseMotionListener listener);
	}
}
