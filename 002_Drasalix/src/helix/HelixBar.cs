using System;
using HComponent = drasalix.helix.net.HComponent;

namespace drasalix.helix
{
	/// <summary> A guide bar that other objects can be connected to</summary>
	[Serializable]
	public class HelixBar:HelixObject
	{
		virtual public System.Drawing.Rectangle Bounds
		{
			get
			{
				// A vertical bar sits at x = distance; a horizontal one at y = distance.
				if (orientation == VERTICAL)
				{
					return new System.Drawing.Rectangle(distance, 0, 0, 0);
				}
				else
				{
					return new System.Drawing.Rectangle(0, distance, 0, 0);
				}
			}
			
		}
		virtual public int Distance
		{
			get
			{
				return distance;
			}
			
			set
			{
				this.distance = value;
			}
			
		}
		virtual public System.Drawing.Point Location
		{
			get
			{
				if (orientation == VERTICAL)
				{
					return new System.Drawing.Point(distance, 0);
				}
				else
				{
					return new System.Drawing.Point(0, distance);
				}
			}
			
			// Only the coordinate matching the orientation is kept; the other one is dropped.
			set
			{
				if (orientation == VERTICAL)
				{
					distance = value.X;
				}
				else
				{
					distance = value.Y;
				}
			}
			
		}
		virtual public System.Drawing.Size MinimumSize
		{
			get
			{
				return new System.Drawing.Size(0, 0);
			}
			
		}
		virtual public int Orientation
		{
			get
			{
				return orientation;
			}
			
		}
		virtual public System.Drawing.Size PreferredSize
		{
			get
			{
				return new System.Drawing.Size(0, 0);
			}
			
		}
		virtual public System.Drawing.Size Size
		{
			get
			{
				return new System.Drawing.Size(0, 0);
			}
			
			// Size is ignored because a bar is always 0 by 0.
			set
			{
			}
			
		}
		virtual public System.String Type
		{
			get
			{
				if (orientation == VERTICAL)
				{
					return "VerticalGuide";
				}
				else
				{
					return "HorizontalGuide";
				}
			}
			
		}
		virtual public bool Visible
		{
			set
			{
			}
			
		}
		/// <summary>
		/// Orientation codes. They are public static but not readonly, so they can be reassigned.
		/// </summary>
		public static int VERTICAL = 8;
		public static int HORIZONTAL = 9;
		private int orientation;
		private int distance = 0;
		
		private System.String name;
		private System.String id;
		
		/// <summary> Construct an instance of the HelixBar with a specified orientation</summary>
		/// <param name="orientation">The orientation of the bar.  Either HelixBar.VERTICAL or
		/// HelixBar.HORIZONTAL.
		/// </param>
		/// <seealso cref="HelixBar.VERTICAL">
		/// </seealso>
		/// <seealso cref="HelixBar.HORIZONTAL">
		/// </seealso>
		public HelixBar(int orientation)
		{
			this.orientation = orientation;
		}

		/// <summary> Same as Distance</summary>
		/// <returns> The distance from the left or top
		/// </returns>
		public int getDistance()
		{
			return distance;
		}
		/// <summary> Same as Bounds</summary>
		/// <returns> Rectangle that represents the bounds of the bar.
		/// </returns>
		public System.Drawing.Rectangle getBounds()
		{
			return Bounds;
		}
		/// <summary> Same as Orientation</summary>
		/// <returns> The orientation of the bar.  Either VERTICAL or HORIZONTAL.
		/// </returns>
		public int getOrientation()
		{
			return Orientation;
		}
		/// <summary> Same as Location</summary>
		/// <returns> The location of the bar .
		/// </returns>
		public System.Drawing.Point getLocation()
		{
			return Location;
		}
		public virtual void publishSizeAndLocation()
		{
		}
		/// <summary> Same as setting Location</summary>
		/// <param name="value">The new location of the bar.
		/// </param>
		public void  setLocation(System.Drawing.Point value)
		{
			Location = value;
		}
		/// <summary> Return the name of this bar. </summary>
		public virtual System.String getName()
		{
			return name;
		}
		/// <summary> Return the id of this bar. </summary>
		public virtual System.String getId()
		{
			return id;
		}
		/// <summary> Change the name of this bar. </summary>
		public virtual void  setName(System.String name)
		{
			this.name = name;
		}
		/// <summary> Change the id of this bar. </summary>
		public virtual void  setId(System.String id)
		{
			this.id = id;
		}
		
		/// <summary> Same as setting Distance</summary>
		/// <param name="value">The new distance from the left or top
		/// </param>
		public void  setDistance(int value)
		{
			distance = value;
		}
		/// <summary>
		/// A bar wraps no object, so this returns null. Callers that expect an HComponent get
		/// nothing here.
		/// </summary>
		public virtual System.Object getObject()
		{
			return null;
		}
	}
}
