/*
 * Wraps a layout-engine connection for the designer. SetConnectedObject maps the constraint,
 * length, flexibility and drag lock held here onto the engine object, and Update reads them back
 * from it; both also record the owning panel and engine connection. Until one of those calls has
 * run, the property setters only store values. After that, each setter pushes the values to the
 * engine, re-runs the panel's design-mode layout and repaints it. The seven Constraint values fold
 * into three engine length types plus a stretchy flag, and a plain Spring is encoded as a stretchy
 * fixed length of zero.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using Drasalix.RapidLayout.Converter;

using drasalix.helix.core;

namespace Drasalix.RapidLayout
{
	[Serializable]
	[TypeConverter(typeof(Drasalix.RapidLayout.Converter.InternalConnectionTypeConverter))]
	public class InternalConnection : Connection
	{
		/// <summary>
		/// Owning panel: null until SetConnectedObject(panel, raw) or Update attaches it, and left
		/// out of serialization, so a deserialized instance starts detached.
		/// </summary>
		[NonSerialized]
		RapidLayoutPanel thisPanel = null;

		/// <summary>
		/// Engine-side connection that the setters write through to, also excluded from
		/// serialization.
		/// </summary>
		[NonSerialized]
		drasalix.helix.core.InternalConnection thisRawConnection = null;

		public InternalConnection() : base()
		{
		}

		public InternalConnection(Constraint constraint) : base()
		{
			this.constraint = constraint;
		}

		public InternalConnection( Constraint constraint, int length) : base()
		{
			this.constraint = constraint;
			this.length = length;
		}

		public InternalConnection( Constraint constraint, int length, DragLock dragLock) : base()
		{
			this.constraint = constraint;
			this.length = length;
			this.dragLock = dragLock;
		}

		public InternalConnection( Constraint constraint, int length, int flexibility) : base()
		{
			this.constraint = constraint;
			this.length = length;
			this.flexibility = flexibility;
		}

		public InternalConnection( Constraint constraint, int length, int flexibility, DragLock dragLock) : base()
		{
			this.constraint = constraint;
			this.length = length;
			this.flexibility = flexibility;
			this.dragLock = dragLock;
		}


		override internal Connection Clone()
		{
			InternalConnection clone = new InternalConnection();
			CloneData( clone );
			return clone;
		}

		/// <summary>
		/// Copies the other connection's data into this one, then pushes it to the engine and
		/// re-lays out the panel only if this instance is already attached.
		/// </summary>
		public void CopyFrom( InternalConnection otherConnection)
		{
			otherConnection.CloneData( this);
			SetConnectedObject();
		}

		private string SpringName()
		{
			// A flexibility of 1 is left implicit: flexibility 3 yields "Spring Flex=3", while
			// flexibility 1 yields just "Spring".
			return "Spring" + ( (flexibility != 1 ) ?  " Flex=" + flexibility : "" );
		}

		private string LengthName()
		{
			switch( constraint)
			{
				case Constraint.FixedLength:
					return "Fixed Length=" + length;

				case Constraint.PreferredLength:
					return "Preferred Length";

				case Constraint.MinimumLength:
					return "Minimum Length";

				case Constraint.Spring:
					return SpringName();

				// A zero length is shown as a plain spring, matching how Update reads a stretchy
				// fixed length of zero back as Spring.
				case Constraint.SpringAndFixedLength:
					if( length == 0)
						return SpringName();
					else
						return "Fixed Length=" + length + " & " + SpringName();

				case Constraint.SpringAndPreferredLength:
					return "Preferred Length & " + SpringName();

				case Constraint.SpringAndMinimumLength:
					return "Minimum Length & " + SpringName();

				default:
					return "Error";
			}
		}

		/// <summary>
		/// Compact form of LengthName without flexibility: FixedLength with length 40 gives "40",
		/// and SpringAndFixedLength with 40 gives "40 &amp; Spring".
		/// </summary>
		internal string ShortName()
		{
			switch( constraint)
			{
				case Constraint.FixedLength:
					return "" + length;

				case Constraint.PreferredLength:
					return "Preferred";

				case Constraint.MinimumLength:
					return "Minimum";

				case Constraint.Spring:
					return "Spring";

				case Constraint.SpringAndFixedLength:
					if( length == 0)
						return "Spring";
					else
						return "" + length + " & Spring";

				case Constraint.SpringAndPreferredLength:
					return "Preferred & Spring";

				case Constraint.SpringAndMinimumLength:
					return "Minimum & Spring";

				default:
					return "Error";
			}
		}

		/// <summary>
		/// Reads thisPanel, so the connection must be attached before this is called.
		/// </summary>
		internal override string GetPropertyName()
		{
			return "Connections on " + thisPanel.Name + ".";
		}

		override public string ToString()
		{
			// An unlocked connection ends with a space, e.g. "Fixed Length=10 " against "Fixed
			// Length=10 Locked".
			return LengthName() + " " + ((dragLock == DragLock.Locked)?"Locked":"");
		}

		public int Length
		{
			get
			{
				return length;
			}
			set
			{
				length = value;
				SetConnectedObject();
			}
		}

		public DragLock DragLock
		{
			get
			{
				return dragLock;
			}
			set
			{
				dragLock = value;
				SetConnectedObject();
			}
		}

		public int Flexibility
		{
			get
			{
				return flexibility;
			}
			set
			{
				flexibility = value;
				SetConnectedObject();
			}
		}

		/// <summary>
		/// Searches the horizontal aligners when the engine connection runs along the width and the
		/// vertical ones otherwise, and returns the first whose group is the engine connection's
		/// justify group, or null. It reads both stored references, so the connection must be
		/// attached.
		/// </summary>
		internal Aligner GetAligner()
		{
			// The cast gives both branches of the conditional one type so that foreach can iterate
			// either collection.
			foreach( Aligner aligner in (thisRawConnection.getDirection() == drasalix.helix.core.InternalConnection.WIDTH)? (AlignerCollection)thisPanel.HorizontalAligners : thisPanel.VerticalAligners)
			{
				if( aligner.GetAlignmentGroup() == thisRawConnection.getJustifyGroup())
				{
					return aligner;
				}
			}	
			return null;
		}

		/// <summary>
		/// Does nothing while detached; otherwise it re-pushes the stored values, lays the panel
		/// out again, then invalidates it so the repaint shows the new layout.
		/// </summary>
		internal override void SetConnectedObject()
		{
			if( thisPanel != null && thisRawConnection != null)
			{
				SetConnectedObject( thisPanel, thisRawConnection);
				thisPanel.PerformLayoutDesignMode();
				thisPanel.Invalidate();

			}
		}

		/// <summary>
		/// Stores the panel and engine connection first so that later setter calls write through,
		/// then copies length, lock and flexibility before choosing the length type and stretchy
		/// flag.
		/// </summary>
		internal void SetConnectedObject(RapidLayoutPanel panel, drasalix.helix.core.InternalConnection rawConnection)
		{
			this.thisPanel = panel;
			this.thisRawConnection = rawConnection;

			rawConnection.setLength( length);
			rawConnection.setLocked( dragLock == DragLock.Locked);
			rawConnection.setFlexibility( flexibility);
			switch( this.constraint)
			{
				case Constraint.FixedLength:
					rawConnection.setLengthType( drasalix.helix.core.Connection.FIXED_LENGTH);
					rawConnection.setStretchy( false);
					break;

				case Constraint.PreferredLength:
					rawConnection.setLengthType( drasalix.helix.core.Connection.PREFERRED_LENGTH);
					rawConnection.setStretchy( false);
					break;

				case Constraint.MinimumLength:
					rawConnection.setLengthType( drasalix.helix.core.Connection.MINIMUM_LENGTH);
					rawConnection.setStretchy( false);
					break;

				// A pure spring has no base length: the engine length is forced to 0 while this
				// wrapper keeps its own length, so a later Update reads back 0.
				case Constraint.Spring:
					rawConnection.setLengthType( drasalix.helix.core.Connection.FIXED_LENGTH);
					rawConnection.setLength( 0);
					rawConnection.setStretchy( true);
					break;

				case Constraint.SpringAndFixedLength:
					rawConnection.setLengthType( drasalix.helix.core.Connection.FIXED_LENGTH);
					rawConnection.setStretchy( true);
					break;

				case Constraint.SpringAndPreferredLength:
					rawConnection.setLengthType( drasalix.helix.core.Connection.PREFERRED_LENGTH);
					rawConnection.setStretchy( true);
					break;

				case Constraint.SpringAndMinimumLength:
					rawConnection.setLengthType( drasalix.helix.core.Connection.MINIMUM_LENGTH);
					rawConnection.setStretchy( true);
					break;

				default:
					// Any Constraint value outside the seven handled ones is rejected here.
					throw( new System.Exception( "Helix Exception"));
			}
		}

		/// <summary>
		/// Inverse of SetConnectedObject: it attaches to the panel and engine connection, then
		/// rebuilds the constraint from the engine's length type and stretchy flag.
		/// </summary>
		internal void Update( RapidLayoutPanel panel, drasalix.helix.core.InternalConnection rawConnection)
		{
			this.thisPanel = panel;
			this.thisRawConnection = rawConnection;

			this.length = rawConnection.getLength();
			switch( rawConnection.LengthType)
			{
				case drasalix.helix.core.Connection.FIXED_LENGTH:
					if( rawConnection.isStretchy())
					{
						// Example: a stretchy fixed length of 0 becomes Spring, while one of 25
						// becomes SpringAndFixedLength with length 25.
						if( length == 0)
						{
							constraint = Constraint.Spring;
						}
						else
						{
							constraint = Constraint.SpringAndFixedLength;
						}
					}
					else
					{
						constraint = Constraint.FixedLength;
					}
					break;

				case drasalix.helix.core.Connection.PREFERRED_LENGTH:
					if( rawConnection.isStretchy())
					{
						constraint = Constraint.SpringAndPreferredLength;
					}
					else
					{
						constraint = Constraint.PreferredLength;
					}
					break;
				case drasalix.helix.core.Connection.MINIMUM_LENGTH:
					if( rawConnection.isStretchy())
					{
						constraint = Constraint.SpringAndMinimumLength;
					}
					else
					{
						constraint = Constraint.MinimumLength;
					}
					break;
				default:
					throw( new System.Exception( "Helix Exception"));
			}

			this.dragLock = (rawConnection.isLocked())? DragLock.Locked : DragLock.Unlocked;
			this.flexibility = rawConnection.getFlexibility();
		}
	}
}
