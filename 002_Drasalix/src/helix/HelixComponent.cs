/*
 * Stands in for a hosted control inside the helix layout. Location and Size can be staged on this
 * object without moving the control, and publishSizeAndLocation then writes both to the wrapped
 * HComponent at once and clears the staged flags. Until something is staged, the getters read the
 * live control each time.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace drasalix.helix
{
	[Serializable]
	public class HelixComponent : HelixObject
	{
		private string id = "";
		// The hosted control is a window, which is not serializable; a written layout keeps only
		// the component's size, location and connections.
		[NonSerialized]
		drasalix.helix.net.HComponent component;

		bool sizeSet;
		bool locationSet;
		Size size;
		Point location;

		/// <summary>
		/// Bounds always come from the live control and ignore any staged values.
		/// </summary>
		public virtual Rectangle Bounds {
			get { return component.Bounds; }
		}
		
		public virtual Point Location {
			get {
				// The staged value wins; otherwise the live location is read, cached in the field
				// and still re-read on the next call, because the flag stays false.
				if (locationSet) return location;
				location = component.getLocation();
				return location;
			}
			set {
				location = value;
				locationSet = true;
			}
		}
		
		public Point getLocation() {
			return Location;
		}
		
		public virtual Size MinimumSize {
			get {
				return component.MinimumSize;
			}
		}
		
		public virtual Size PreferredSize {
			get {
				return component.PreferredSize;
			}
		}
		
		public Size Size { 
			get {
				if (sizeSet) return size;
				size = component.getSize();
				return size;
			} 
			set {
				size = value;
				sizeSet = true;
			}
		}
		
		public Size getSize() {
			return Size;
		}
		
		public virtual string Type {
			get { return component.GetType().FullName; }
		}
		
		public virtual bool Visible{
			set { component.Visible = value; }
		}
		
		public HelixComponent (drasalix.helix.net.HComponent component) {
			this.component = component;
		}

		public virtual string getName() {
			return component.Name;
		}

		public virtual string getId() {
			return id;
		}

		public virtual object getObject() {
			return component;
		}
		
		internal virtual void setObject(drasalix.helix.net.HComponent component) {
			this.component = component;
		}

		/// <summary>
		/// Writes the location and size fields as they stand, then clears both flags so later reads
		/// return to the live control.
		/// </summary>
		public virtual void publishSizeAndLocation () {
			component.setRect(location, size);
			locationSet = false;
			sizeSet = false;
		}
	}
}
