using System;
using System.Collections;

namespace drasalix.helix.core
{
	
	/// <summary>
	/// A connection from one side of an item to another item. The chains are not serialized and
	/// come back null after deserialization.
	/// </summary>
	[Serializable]
	public class ExternalConnection : Connection
	{
		public const int LEFT = Helix.LEFT;
		public const int RIGHT = Helix.RIGHT;
		public const int TOP = Helix.TOP;
		public const int BOTTOM = Helix.BOTTOM;
		public const int HORIZONTAL = Helix.LEFT_AND_RIGHT;
		public const int VERTICAL = Helix.TOP_AND_BOTTOM;
		public const int FRINGE = Helix.FRINGE;
		private void  InitBlock()
		{
			connectionSide = ConnectedObject.LEFT;
		}
		virtual public System.Collections.ArrayList Chains
		{
			get
			{
				return chains;
			}
			
			set
			{
				this.chains = value;
			}
			
		}
		virtual public int ConnectionSide
		{
			get
			{
				return connectionSide;
			}
			
		}
		virtual public ConnectedObject ConnectToObject
		{
			get
			{
				return connectedTo;
			}
			
		}
		virtual public bool Dirty
		{
			get
			{
				return dirty;
			}
			
		}
		private ConnectedObject connectedTo;
		[NonSerialized]
		private System.Collections.ArrayList chains;
		/// <summary>
		/// The side of the target object that this connection links to.
		/// </summary>
		private int connectionSide;
		[NonSerialized]
		private bool dirty;
		
		/// <summary> Constructor</summary>
		/// <param name="connectionSide">The side of the connection.  One of ConnectedObject.LEFT, ConnectedObject.RIGHT,
		/// ConnectedObject.TOP, or ConnectedObject.BOTTOM.
		/// </param>
		/// <param name="spring">True to create a 'spring' connection (zero length, stretchy).  False is a normal connection.
		/// </param>
		public ExternalConnection(int connectionSide, bool spring)
		{
			// Sets LEFT first; the constructor then replaces it with the given side.
			InitBlock();
			this.connectionSide = connectionSide;
			if (spring)
			{
				// A spring stretches and starts at zero length.
				setStretchy(true);
				Length = 0;
			}
		}

		virtual public void clean()
		{
			dirty = false;
		}
		virtual public void connectTo(ConnectedObject connectedToObject, int side)
		{
			// Marks the connection dirty only when the target or the side actually changes, so
			// calling again with the same values keeps a clean state.
			if ((object) connectedToObject != (object) connectedTo || side != connectionSide)
			{
				connectedTo = connectedToObject;
				connectionSide = side;
				dirty = true;
			}
		}
		/// <summary> If the receiver is connected to an object that has a connection
		/// to the supplied object then those connections are made equal.
		/// </summary>
		/// <param name="connectedObject">ConnectedObject to which the receiver may be reversibly connected.
		/// </param>
		virtual public void  copyIfReversibleTo(ConnectedObject connectedObject)
		{
			// When the target's matching connection points back at connectedObject, the target
			// takes on this connection's settings.
			if (connectedTo == null)
				return ;
			ExternalConnection conn = connectedTo.getExternalConnection(connectionSide);
			if ((object) connectedObject == (object) conn.ConnectToObject)
				conn.copyReversible();
		}
		public int getConnectionSide()
		{
			return connectionSide;
		}
		public ConnectedObject getConnectToObject()
		{
			return connectedTo;
		}
		virtual public void  copyReversible()
		{
			// Needs a non-null target; unlike its callers, it does not check for one.
			ExternalConnection conn = connectedTo.getExternalConnection(connectionSide);
			copyConnection(conn);
			LengthType = conn.LengthType;
		}
		virtual public bool isReversibleTo(ConnectedObject connectedObject)
		{
			if (connectedTo == null)
				return false;
			ExternalConnection conn = connectedTo.getExternalConnection(connectionSide);
			return (object) connectedObject == (object) conn.ConnectToObject;
		}
	}
}
