/*
 * Holds one connection object for each of the four outer sides and for the width and height of a
 * laid-out item, and keeps them in step with a core ConnectedObject. Update and SetConnectedObject
 * both fetch the six matching core connections from the same ConnectedObject and hand each one to
 * its counterpart here, together with the panel. GetConnection maps a core side or size constant
 * back to one of the six fields, and Clone copies each field through its own Clone. The string
 * methods report only the four sides, in the order left, top, right, bottom.
 */
using System;
using System.ComponentModel;
using drasalix.helix.core;
using Drasalix.RapidLayout.Converter;

namespace Drasalix.RapidLayout {

    /// <summary>
	/// Represents the connections on a connected object.
	/// </summary>
    [Serializable]
    [TypeConverter(typeof(ConnectionsTypeConverter))]
	public class Connections {

        // Fields
        private ExternalConnection left = new ExternalConnection();
        private ExternalConnection right = new ExternalConnection();
        private ExternalConnection top = new ExternalConnection();
        private ExternalConnection bottom = new ExternalConnection();
        /// <summary>
        /// Width and height are InternalConnection, unlike the four sides; GetConnection returns
        /// either kind through the common Connection type.
        /// </summary>
        private InternalConnection width = new InternalConnection();
        private InternalConnection height = new InternalConnection();

        // Constructors

        public Connections() {
		}


        // Methods

        internal void Update(RapidLayoutPanel panel, ConnectedObject connectedObject) {
			// this can happen when loading an older layout
			if (connectedObject == null) {
				// Returning here leaves all six connections exactly as they were.
				return;
			}
			// Each side fetches the core connection by the constant it is stored under here, so
			// left pairs with LEFT and so on. The four sides also receive the ConnectedObject
			// itself, while the two sizes receive only the panel and their core connection.
			left.Update(panel, connectedObject, connectedObject.getExternalConnection(drasalix.helix.core.ExternalConnection.LEFT));
			right.Update(panel, connectedObject, connectedObject.getExternalConnection(drasalix.helix.core.ExternalConnection.RIGHT));
			top.Update(panel, connectedObject, connectedObject.getExternalConnection(drasalix.helix.core.ExternalConnection.TOP));
			bottom.Update(panel, connectedObject, connectedObject.getExternalConnection(drasalix.helix.core.ExternalConnection.BOTTOM));
			width.Update(panel, connectedObject.getInternalConnection(drasalix.helix.core.InternalConnection.WIDTH));
			height.Update(panel, connectedObject.getInternalConnection(drasalix.helix.core.InternalConnection.HEIGHT));			
		}
		
		/// <summary>
		/// Uses the same pairing as Update but calls SetConnectedObject on each of the six; a null
		/// connectedObject again leaves them untouched.
		/// </summary>
		internal void  SetConnectedObject(RapidLayoutPanel panel, ConnectedObject connectedObject)
		{
			// this can happen when loading an older layout
			if (connectedObject == null)
				return;
			left.SetConnectedObject(panel, connectedObject, connectedObject.getExternalConnection(drasalix.helix.core.ExternalConnection.LEFT));
			right.SetConnectedObject(panel, connectedObject, connectedObject.getExternalConnection(drasalix.helix.core.ExternalConnection.RIGHT));
			top.SetConnectedObject(panel, connectedObject, connectedObject.getExternalConnection(drasalix.helix.core.ExternalConnection.TOP));
			bottom.SetConnectedObject(panel, connectedObject, connectedObject.getExternalConnection(drasalix.helix.core.ExternalConnection.BOTTOM));
			width.SetConnectedObject(panel, connectedObject.getInternalConnection(drasalix.helix.core.InternalConnection.WIDTH));
			height.SetConnectedObject(panel, connectedObject.getInternalConnection(drasalix.helix.core.InternalConnection.HEIGHT));
		}


        /// <summary>
        /// The setters store whatever instance is given in place of the one created with the field;
        /// Clone, GetConnection and the string methods then work on the replacement.
        /// </summary>
        public ExternalConnection Left {
            get { return left; }
            set { left = value; }
        }

		public ExternalConnection Right {
            get { return right; }
            set { right = value; }
		}

		public ExternalConnection Top {
            get { return top; }
            set { top = value; }
		}

		public InternalConnection Width {
            get { return width; }
            set { width = value; }
		}

		public InternalConnection Height {
            get { return height; }
            set { height = value; }
		}

		public ExternalConnection Bottom {
            get { return bottom; }
            set { bottom = value; }
		}
		
		/// <summary>
		/// The order is left, top, right, bottom, not the field order, and width and height are not
		/// shown. Example: with short names A, B, C, D for left, right, top, bottom, the result is
		/// "A, C, B, D".
		/// </summary>
		public override System.String ToString()
		{
			return System.String.Concat(new string[]{left.ShortName(), ", ", top.ShortName(), ", ", right.ShortName(), ", ", bottom.ShortName()});
		}
		
		/// <summary>
		/// Uses the same order and separator as ToString, with each side's full text.
		/// </summary>
		internal System.String ToStringFull()
		{
			return System.String.Concat(new string[]{left.ToStringFull(), ", ", top.ToStringFull(), ", ", right.ToStringFull(), ", ", bottom.ToStringFull()});
		}
		
		/// <summary>
		/// Labels the four sides so the result reads Left:…, Top:…, Right:…, Bottom:…; the two
		/// sizes are left out.
		/// </summary>
		internal System.String RemovedInfo()
		{
			return "Left:" + left.RemovedInfo() + ", Top:" + top.RemovedInfo() + ", Right:" + right.RemovedInfo() + ", Bottom:" + bottom.RemovedInfo();
		}
		
		/// <summary>
		/// C# rejects duplicate case labels, so the six constants are distinct and each type
		/// selects exactly one field. Any other value, such as the HORIZONTAL or SIZE constants,
		/// reaches the throw.
		/// </summary>
		internal Connection GetConnection(int type)
		{
			switch (type)
			{
				case drasalix.helix.core.ExternalConnection.LEFT:
					return left;
				case drasalix.helix.core.ExternalConnection.RIGHT:
					return right;
				case drasalix.helix.core.ExternalConnection.TOP:
					return top;
				case drasalix.helix.core.ExternalConnection.BOTTOM:
					return bottom;
				case drasalix.helix.core.InternalConnection.WIDTH:
					return width;
				case drasalix.helix.core.InternalConnection.HEIGHT:
					return height;
			}
			// The exception raised here is a plain System.Exception, not a HelixRuntimeException,
			// so a handler catching only the latter does not catch it.
			throw new System.Exception("Helix Exception");
		}
		
		internal Connections Clone()
		{
			// The constructor first makes six fresh connections, which the lines below replace.
			// Each cast throws InvalidCastException if that connection's Clone returns another
			// type.
			Connections result = new Connections();
			result.left = (ExternalConnection) left.Clone();
			result.right = (ExternalConnection) right.Clone();
			result.top = (ExternalConnection) top.Clone();
			result.bottom = (ExternalConnection) bottom.Clone();
			result.width = (InternalConnection) width.Clone();
			result.height = (InternalConnection) height.Clone();
			return result;
		}
	}
}
