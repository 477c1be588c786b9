/*
 * Adapts a Windows Forms control to the BoardComponent interface, so board code can ask for size,
 * location, colours, fonts, cursor, parent and graphics, and each call reads or sets the wrapped
 * control's own properties. Parents come back as fresh CContainer wrappers, graphics as a
 * CGraphics over the control's CreateGraphics, and images as CBufferedImage bitmaps of the
 * requested size. Mouse and mouse-motion listeners are kept in two lists. A component built with
 * the parameterless constructor has no control, so calls that touch it throw
 * NullReferenceException.
 */
using drasalix.chess;
using drasalix.chess.mouse;
using drasalix.chess.geom;

namespace drasalix.chess.graphics
{
	/// <summary>
	/// A base element for all elements drawn on .NET
	/// </summary>
	public class CComponent : BoardComponent
	{
		private System.Windows.Forms.Control control = null;
		
		private java.util.Collection mouseListeners;
		private java.util.Collection mouseMotionListeners;
		public CComponent() : base()
		{
			mouseListeners = new java.util.ArrayList();
			mouseMotionListeners = new java.util.ArrayList();
		}
		
		public CComponent(System.Windows.Forms.Control control) : base(control)
		{
			mouseListeners = new java.util.ArrayList();
			mouseMotionListeners = new java.util.ArrayList();
			this.control = control;
			// The check runs after base(control) and the lists are set up, so a null control still
			// reaches the base constructor before the RuntimeException.
			if (control == null)
				throw new java.lang.RuntimeException("Null control");
		}
		
		public override bool isWindow()
		{
			if (control is System.Windows.Forms.Form)
				return true;
			else
				return false;
		}
		
		public virtual bool isLightweight()
		{
			return true;
		}
		
		public override CColor getBackground()
		{
			return (new CColor(control.BackColor));
		}
		
		public override void  setBackground(CColor value)
		{
			// As in Java, null gives the control back its inherited colour.
			control.BackColor = value == null ? System.Drawing.Color.Empty : value.get();
		}
		
		public virtual Rectangle getBounds()
		{
			// Location comes from Control.Location, which is relative to the parent's client area,
			// so the bounds are in parent coordinates.
			return new Rectangle(getLocation(), getSize());
		}
		
		public virtual string getName()
		{
			return control.Name;
		}
		
		public override Dimension getSize()
		{
			System.Drawing.Size controlSize = control.Size;
			return (new Dimension(controlSize.Width, controlSize.Height));
		}
		
		public virtual Point getLocation()
		{
			System.Drawing.Point p = control.Location;
			return (new Point(p.X, p.Y));
		}
		
		public virtual void  setLocation(int x, int y)
		{
			control.Location = new System.Drawing.Point(x, y);
		}
		
		public virtual void  setLocation(Point p)
		{
			control.Location = new System.Drawing.Point(p.x, p.y);
		}
		
		public virtual void  setSize(Dimension d)
		{
			control.Size = new System.Drawing.Size(d.width, d.height);
		}
		
		public virtual void  setSize(int w, int h)
		{
			control.Size = new System.Drawing.Size(w, h);
		}
		
		public virtual Dimension getPreferredSize()
		{
			return (new Dimension(control.PreferredSize.Width, control.PreferredSize.Height));
		}
		
		
		public virtual string getToolTipText()
		{
			return null;
		}
		
		public override bool isValid()
		{
			// A control counts as valid once its window handle exists, which is false until Forms
			// creates the handle.
			return control.IsHandleCreated;
		}
		
		public override CGraphics getGraphics()
		{
			// The control is passed on so that copyArea on this graphics can read pixels back from
			// the screen; the caller's dispose call disposes the Graphics.
			return new CGraphics(control.CreateGraphics(), control);
		}

		/// <summary>
		/// Method  : getParent
		/// Purpose : Gets the parent of this component
		/// </summary>
		public override BoardComponent getParent()
		{
			System.Windows.Forms.Control parent = control.Parent;
			if (parent == null)
				return null;
			else
				return new CContainer(control.Parent);
		}

		/// <summary>
		/// Method  : getParentContainer
		/// Purpose : Gets the container a control is in 
		/// </summary>
		public virtual CContainer getParentContainer()
		{
			System.Windows.Forms.Control parent = control.Parent;
			if (parent == null)
				return null;
			else
				return new CContainer(control.Parent);
		}

		/** Return an image object that can be used to draw double buffered.
		*/
		public override CBufferedImage createImage(int w, int h)
		{
			// System.Drawing.Bitmap throws ArgumentException when w or h is zero or negative.
			return (new CBufferedImage(this, w, h));
		}
		
		public override CFont getFont()
		{
			return new CFont(control.Font);
		}
		
		public override void  setFont(CFont font)
		{
			control.Font = font.get();
		}
		
		public override void  setCursor(CCursor cursor)
		{
			control.Cursor = cursor == null ? null : cursor.get();
		}
		
		
		public override CCursor getCursor()
		{
			if (control.Cursor == null)
				return null;
			return (new CCursor(control.Cursor));
		}
		
		/// <summary>
		/// Popup menus are accepted and not attached to the control.
		/// </summary>
		public override void  add(CPopupMenu popupMenu)
		{
		}
		
		public override void  remove(CPopupMenu popupMenu)
		{
		}
		
		public virtual System.Windows.Forms.Control get()
		{
			return control;
		}
		
		/** Return true if this component uses a double
		* buffered paint.
		*/
		public virtual bool isDoubleBuffered()
		{
			return false;
		}
		
		public override void  setDoubleBuffered(bool value)
		{
		}
		
		/** A method which can be overridden to paint onto this
			* component.
		*/
		public virtual void  paint(CGraphics graphics)
		{
		}
		
		/** A method which can be used to redraw the rectangle
		* specified in device units.
		*/
		public override void  repaint(long tm, int x, int y, int w, int h)
		{
			// tm is not used. Invalidate only marks the rectangle, in control pixels, and the
			// drawing happens on a later paint.
			control.Invalidate(new System.Drawing.Rectangle(x, y, w, h));
		}
		public override void  removeMouseListener(MouseListener listener)
		{
			mouseListeners.remove(listener);
		}
		
		public override void  removeMouseMotionListener(MouseMotionListener listener)
		{
			mouseMotionListeners.remove(listener);
		}
		
		public override void  addMouseListener(MouseListener listener)
		{
			// The list allows the same listener twice, and remove takes out one entry at a time.
			mouseListeners.add(listener);
		}
		
		public override void  addMouseMotionListener(MouseMotionListener listener)
		{
			mouseMotionListeners.add(listener);
		}
	}
}
