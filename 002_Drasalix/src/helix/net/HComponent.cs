/*
 * Wraps a WinForms Control for the helix layout code. Margins, minimum and preferred sizes come
 * from a ControlBehavior looked up once per wrapper. Geometry is read and written relative to a
 * scrollable parent's DisplayRectangle, so layout coordinates ignore scrolling. The size setters
 * drop AutoSize when an explicit size differs from the preferred one, unless the call comes from
 * the designer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Drasalix.RapidLayout.Behavior;

namespace drasalix.helix.net {
	/// <summary>
	/// Wrapper for Controls
	/// </summary>
	public class HComponent {
		/// <summary>
		/// Named for the line a justify group's members are lined up along: HORIZONTAL groups share
		/// a height, VERTICAL groups a width.
		/// </summary>
		public const int HORIZONTAL = Helix.HEIGHT;
		public const int VERTICAL = Helix.WIDTH;
		/// <summary>
		/// A control without a parent, or with a parent whose padding on that side is zero, reports
		/// 3; a padded side reports 0.
		/// </summary>
		const int DEFAULT_PARENT_PADDING = 3;
		const int ZERO_PARENT_PADDING = 3;
		ControlBehavior behavior;
		Control control;
		/// <summary>
		/// The behavior is fetched lazily on first use and then kept for the life of this wrapper.
		/// </summary>
		ControlBehavior Behavior {
			get {
				if (behavior == null) behavior = ControlBehavior.GetBehavior(control);
				return behavior;
			}
		}
		
		/// <summary>
		/// The integer average of the four margins, truncated. For example, margins 3, 3, 4 and 4
		/// give 14 / 4 = 3.
		/// </summary>
		public virtual int MarginAll {
			get {
				return (Behavior.GetLeftMargin(control) + Behavior.GetRightMargin(control)
						+ Behavior.GetTopMargin(control) + Behavior.GetBottomMargin(control)) / 4;
			}
		}
		
		public virtual int MarginLeft {
			get {
				return Behavior.GetLeftMargin(control);
			}
		}
		
		public virtual int MarginRight {
			get {
				return Behavior.GetRightMargin(control);
			}
		}
		
		public virtual int MarginTop {
			get {
				return Behavior.GetTopMargin(control);
			}
		}
		
		public virtual int MarginBottom {
			get {
				return Behavior.GetBottomMargin(control);
			}
		}
		
		public virtual int ParentPaddingLeft {
			get {
				Control parent = control.Parent;
				if (parent == null) return DEFAULT_PARENT_PADDING;
				if (parent.Padding.Left == 0) return ZERO_PARENT_PADDING;
				return 0;
			}
		}
		
		public virtual int ParentPaddingRight {
			get {
				Control parent = control.Parent;
				if (parent == null) return DEFAULT_PARENT_PADDING;
				if (parent.Padding.Right == 0) return ZERO_PARENT_PADDING;
				return 0;
			}
		}
		
		public virtual int ParentPaddingTop {
			get {
				Control parent = control.Parent;
				if (parent == null) return DEFAULT_PARENT_PADDING;
				if (parent.Padding.Top == 0) return ZERO_PARENT_PADDING;
				return 0;
			}
		}
		
		public virtual int ParentPaddingBottom {
			get {
				Control parent = control.Parent;
				if (parent == null) return DEFAULT_PARENT_PADDING;
				if (parent.Padding.Bottom == 0) return ZERO_PARENT_PADDING;
				return 0;
			}
		}

		public virtual bool Visible {
			get {
				return control.Visible;
			}
			set {
				control.Visible = value;
			}
		}
		
		/// <summary>
		/// Built from getLocation, so it uses scroll-adjusted coordinates rather than
		/// control.Bounds.
		/// </summary>
		public virtual Rectangle Bounds {
			get { return new Rectangle(getLocation(), getSize()); }
		}

		/// <summary>
		/// A new HContainer is made on each call; null when the control has no parent.
		/// </summary>
		public virtual HContainer ParentContainer {
			get {
				Control parent = control.Parent;
				if (parent == null) return null;
				return new HContainer(parent);
			}
		}
		
		public virtual Size MinimumSize {
			get {
				return Behavior.GetMinimumSize(control);
			}
		}

		private Graphics createImage(int w, int h) {
			Bitmap bm = new Bitmap(w, h, System.Drawing.Imaging.PixelFormat.Format32bppRgb);
			return Graphics.FromImage(bm);
		}

		public virtual Size PreferredSize {
			get {
				return Behavior.GetPreferredSize(control);
			}
		}

		public virtual string Name {
			get {
				return control.Name;
			}
		}
		
		public string getName() {
			return Name;
		}

		/// <summary>
		/// Leaves control null, so the members that read it would throw until something sets it.
		/// </summary>
		public HComponent() {
		}

		/// <summary>
		/// The field is assigned before the null check, but construction still fails with a
		/// SystemException for a null control.
		/// </summary>
		public HComponent(Control control) {
			this.control = control;
			if (control == null) throw new SystemException("Null control");
		}

		public virtual Size getSize() {
			Size size = control.Size;
			return new Size(size.Width, size.Height);
		}

		/// <summary>
		/// Inside a Panel or other scrollable parent, coordinates are made relative to
		/// DisplayRectangle, which moves with scrolling; setLocation adds the same offset back, so the
		/// two must stay paired.
		/// </summary>
		public virtual Point getLocation() {
			Point location = control.Location;
			Control parent = control.Parent;
			if (parent != null && parent is ScrollableControl) {
				return new Point(location.X - parent.DisplayRectangle.Left, location.Y - parent.DisplayRectangle.Top);
			} else {
				return new Point(location.X, location.Y);
			}
		}
		
		public virtual Control get() {
			return control;
		}
		
		/// <summary>
		/// Wrappers are equal when they wrap the same control, so a fresh wrapper matches a stored one.
		/// </summary>
		public override bool Equals(object obj) {
			return obj is HComponent && ((HComponent) obj).control == control;
		}
		
		/// <summary>
		/// Hashes the wrapped control so that wrappers which are Equal also hash alike; a null
		/// control hashes to 0.
		/// </summary>
		public override int GetHashCode() {
			return control == null ? 0 : control.GetHashCode();
		}
		
		/// <summary>
		/// Identical to setRectFromDesigner except that the non-designer path may switch AutoSize
		/// off.
		/// </summary>
		public virtual void setRect(int x, int y, int width, int height) {
			setLocation(x, y);
			setSize(width, height, false);
		}
		
		public virtual void setRectFromDesigner(int x, int y, int width, int height) {
			setLocation(x, y);
			setSize(width, height, true);
		}

		public virtual void setRect(Point location, Size size) {
			setLocation(location);
			setSize(size);
		}

		/// <summary>
		/// Adds back the offset that getLocation removed. For example, with DisplayRectangle.Left
		/// at -40, x = 10 becomes control X = -30. Location is only assigned when it actually
		/// changes.
		/// </summary>
		private void setLocation(int x, int y) {
			Control parent = control.Parent;
			if (parent != null && parent is ScrollableControl) {
				x = x + parent.DisplayRectangle.Left;
				y = y + parent.DisplayRectangle.Top;
			}	
			if (control.Location.X != x || control.Location.Y != y) control.Location = new Point(x, y);
		}
		
		public virtual void setLocationFromDesigner(int x, int y) {
			setLocation(x, y);
		}
		
		private void setLocation(Point p) {
			setLocation(p.X, p.Y);
		}

		private void setSize(Size d) {
			setSize(d.Width, d.Height, false);
		}

		/// <summary>
		/// Returns early when the size is unchanged. If a non-designer size differs from the
		/// preferred size, and the control has an AutoSizeMode property and AutoSize on, AutoSize
		/// is switched off so the control does not resize itself back.
		/// </summary>
		private void setSize(int w, int h, bool designer) {
			if (control.Size.Width == w && control.Size.Height == h) return;
			Size preferredSize = PreferredSize;
			if (!designer && ((preferredSize.Width != w) || (preferredSize.Height != h))) {
				System.Reflection.PropertyInfo prop = control.GetType().GetProperty("AutoSizeMode");
				if (prop != null) {
					if (control.AutoSize) {
						control.AutoSize=false;
					}
				}
			}
			control.Size = new Size(w, h);
		}
	}
}
