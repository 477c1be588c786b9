/*
 * Mirrors one side connection of a layout-panel control onto a raw helix connection, and reads it
 * back again. The constructors and property setters store side, target component, constraint,
 * length, flexibility and drag lock. Changes only reach the helix layout after
 * SetConnectedObject(panel, …) or Update has bound the panel and raw connection. From then on,
 * each setter pushes the whole state through SetConnectedObject, mirrors it to a reversible
 * partner, re-runs layout and repaints. RemoveLinkTo and ReAdded let a connection give up a
 * deleted target and later reattach to it on its old side.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using Drasalix.RapidLayout.Converter;
using Drasalix.RapidLayout.Behavior;
using drasalix.helix.net;

namespace Drasalix.RapidLayout{
	[Serializable()]
	[TypeConverter(typeof(ExternalConnectionTypeConverter))]
	public class ExternalConnection : Connection
	{
		/// <summary>
		/// The side and length type codes of the helix connection, which Update maps back.
		/// </summary>
		const int LEFT = drasalix.helix.Helix.LEFT;
		const int RIGHT = drasalix.helix.Helix.RIGHT;
		const int TOP = drasalix.helix.Helix.TOP;
		const int BOTTOM = drasalix.helix.Helix.BOTTOM;
		const int PREFERRED = drasalix.helix.core.Connection.PREFERRED_LENGTH;
		const int MINIMUM = drasalix.helix.core.Connection.MINIMUM_LENGTH;
		const int SPECIFIC = drasalix.helix.core.Connection.FIXED_LENGTH;

		/// <summary>
		/// These runtime bindings are not written out, so a deserialized instance is unbound and
		/// its setters do nothing to the layout until it is bound again. A pending re-add held in
		/// removedComponent is lost as well.
		/// </summary>
		[NonSerialized()]
		RapidLayoutPanel thisPanel;
		[NonSerialized()]
		drasalix.helix.core.ConnectedObject thisConnectedObject;
		[NonSerialized()]
		drasalix.helix.core.ExternalConnection thisRawConnection;
		[NonSerialized()]
		System.ComponentModel.Component removedComponent;
		[NonSerialized()]
		Side removedSide;
		/// <summary>
		/// The target, its name and the side are serialized; a null component means the connection
		/// runs to the panel's border.
		/// </summary>
		string componentName;
		System.ComponentModel.Component component;
		Side side;
		
		/// <summary>
		/// Used by Clone, which fills the fields afterwards.
		/// </summary>
		public ExternalConnection(){
		}
		
		/// <summary>
		/// Constructors without a component leave it null, so the connection targets the border.
		/// Any values not passed keep the base class's defaults.
		/// </summary>
		public ExternalConnection(Constraint constraint, Side side){
			this.constraint = constraint;
			this.side = side;
		}
		
		public ExternalConnection(Constraint constraint, Side side, int length){
			this.constraint = constraint;
			this.side = side;
			this.length = length;
		}
		
		public ExternalConnection(Constraint constraint, Side side, int length, DragLock dragLock){
			this.constraint = constraint;
			this.side = side;
			this.length = length;
			this.dragLock = dragLock;
		}
		
		public ExternalConnection(Constraint constraint, Side side, int length, int flexibility){
			this.constraint = constraint;
			this.side = side;
			this.length = length;
			this.flexibility = flexibility;
		}
		
		public ExternalConnection(Constraint constraint, Side side, int length, int flexibility, DragLock dragLock){
			this.constraint = constraint;
			this.side = side;
			this.length = length;
			this.flexibility = flexibility;
			this.dragLock = dragLock;
		}
		
		/// <summary>
		/// Only Controls have a name recorded; guides and other components leave componentName
		/// null.
		/// </summary>
		void SetComponentName(){
			componentName = (component is Control ? ((Control)component).Name : null);
		}

		public ExternalConnection(System.ComponentModel.Component control, Constraint constraint, Side side){
			this.component = control;
			this.constraint = constraint;
			this.side = side;
			SetComponentName();
		}
		
		public ExternalConnection(System.ComponentModel.Component control, Constraint constraint, Side side, int length){
			this.component = control;
			this.constraint = constraint;
			this.side = side;
			this.length = length;
			SetComponentName();
		}
		
		public ExternalConnection(System.ComponentModel.Component control, Constraint constraint, Side side, int length, DragLock dragLock){
			this.component = control;
			this.constraint = constraint;
			this.side = side;
			this.length = length;
			this.dragLock = dragLock;
			SetComponentName();
		}
		
		public ExternalConnection(System.ComponentModel.Component control, Constraint constraint, Side side, int length, int flexibility){
			this.component = control;
			this.constraint = constraint;
			this.side = side;
			this.length = length;
			this.flexibility = flexibility;
			SetComponentName();
		}
		
		public ExternalConnection(System.ComponentModel.Component control, Constraint constraint, Side side, int length, int flexibility, DragLock dragLock){
			this.component = control;
			this.constraint = constraint;
			this.side = side;
			this.length = length;
			this.flexibility = flexibility;
			this.dragLock = dragLock;
			SetComponentName();
		}

		/// <summary>
		/// The clone gets the base data plus this class's own fields, but not the panel or
		/// raw-connection bindings. Its setters therefore do not touch the layout until it is
		/// bound.
		/// </summary>
		internal override Connection Clone(){
			ExternalConnection extConClone = new ExternalConnection();
			CloneData(extConClone);
			extConClone.component=this.component;
			extConClone.side=this.side;
			extConClone.removedComponent = this.removedComponent;
			extConClone.removedSide = this.removedSide;
			extConClone.componentName = this.componentName;
			return extConClone;
		}
		
		/// <summary>
		/// Copies the values but keeps this instance's own bindings, then pushes them, so a bound
		/// connection is relaid out immediately.
		/// </summary>
		public void CopyFrom(ExternalConnection otherConnection){
			otherConnection.CloneData(this);
			this.component = otherConnection.component;
			this.side = otherConnection.side;
			this.removedComponent = otherConnection.removedComponent;
			this.removedSide = otherConnection.removedSide;
			this.componentName = otherConnection.componentName;
			SetConnectedObject();
		}

		/// <summary>
		/// Needs a bound panel. For example, panel "panel1" with side Right gives "Connections on
		/// panel1.Right".
		/// </summary>
		internal override string GetPropertyName(){
			string n = "Connections on " + thisPanel.Name;
			switch(side){
				case Side.Left : n += "." + "Left"; break;
				case Side.Right : n += "." + "Right"; break;
				case Side.Top : n += "." + "Top"; break;
				case Side.Bottom : n += "." + "Bottom"; break;
				default : n += "." + "unknown"; break;
			}
			return n;
		}

		/// <summary>
		/// A null target reads as the border, e.g. "(top border)". A Control falls back from Name
		/// to Text, then to its site name, then to its type name. Other components use their site
		/// name or type name.
		/// </summary>
		string ComponentName(){
			if (component == null){
				string name = "(";
				switch(side){
					case Side.Left : name += "left"; break;
					case Side.Right : name += "right"; break;
					case Side.Top : name += "top"; break;
					case Side.Bottom : name += "bottom"; break;
					default : name += "unknown"; break;
				}
				name += " border" + ")";
				return name;
			
			} else if (component is Control){
				Control control = (Control)component;
				if (!(control.Name == null || control.Name.Length == 0)){
					return control.Name;
				} else if (!(control.Text == null || control.Text.Length == 0)){
					return control.Text;
				} else if (control.Site != null && control.Site.Name!=null && control.Site.Name.Length>0){
					return control.Site.Name;
				} else {
					return control.GetType().Name;
				}

			} else if (component.Site != null){
				return component.Site.Name;

			} else {
				return component.GetType().Name;
			}
		}

		/// <summary>
		/// Flexibility 1 gives "Spring", while 3 gives "Spring Flex=3".
		/// </summary>
		string SpringName(){
			return "Spring" + (flexibility==1 ? "" : " Flex=" + flexibility) ;
		}

		string LengthName(){
			switch(constraint){
				case Constraint.FixedLength : return "Fixed Length=" + length;
				case Constraint.PreferredLength : return "Preferred Length";
				case Constraint.MinimumLength : return "Minimum Length";
				case Constraint.Spring : return SpringName();
				// A zero-length spring-and-fixed reads as a plain spring, matching Update, which
				// maps a stretchy fixed length of 0 back to Spring.
				case Constraint.SpringAndFixedLength :
					if (length==0)
						return SpringName();
					else
						return "Fixed Length=" + length + " & " + SpringName();
				case Constraint.SpringAndPreferredLength : return "Preferred Length" + " & " + SpringName();
				case Constraint.SpringAndMinimumLength : return "Minimum Length" + " & " + SpringName();
				default: return "Error";
			}
		}

		/// <summary>
		/// Compact form of LengthName: FixedLength with length 10 gives "10", and
		/// SpringAndFixedLength with length 10 gives "10 &amp; Spring".
		/// </summary>
		internal string ShortName(){
			switch(constraint){
				case Constraint.FixedLength : return "" + length;
				case Constraint.PreferredLength : return "Preferred";
				case Constraint.MinimumLength : return "Minimum";
				case Constraint.Spring : return "Spring";
				case Constraint.SpringAndFixedLength :
					if (length==0)
						return "Spring";
					else
						return "" + length + " & Spring";
				case Constraint.SpringAndPreferredLength : return "Preferred & Spring" ;
				case Constraint.SpringAndMinimumLength : return "Minimum & Spring";
				default: return "Error";
			}
		}
		
		/// <summary>
		/// For example "button1 Fixed Length=8 Locked". An unlocked connection ends with a trailing
		/// space.
		/// </summary>
		public override String ToString(){
			return ComponentName() + " " + LengthName() + " " + ((dragLock==DragLock.Locked)?"Locked" : "");
		}
		
		/// <summary>
		/// Adds the component's hash code so two targets that show the same name can be told apart.
		/// </summary>
		internal string ToStringFull(){
			return ComponentName() + (component==null ? "" : " " + component.GetHashCode()) + " " + LengthName() + " " + ((dragLock==DragLock.Locked)?"Locked" : "");
		}
		
		public System.ComponentModel.Component Component{
			get { return component; }
			// Refreshes the stored name before pushing, so the name always follows the current
			// target.
			set {
				component = value;
				SetComponentName();
				SetConnectedObject();
			}
		}

		public int Length{
			get { return length; }
			set {
				length = value;
				SetConnectedObject();
			}
		}

		public DragLock DragLock{
			get { return dragLock; }
			set {
				dragLock = value;
				SetConnectedObject();
			}
		}

		public int Flexibility{
			get { return flexibility; }
			set {
				flexibility = value;
				SetConnectedObject();
			}
		}
		
		public Side Side{
			get { return side; }
			set {
				side = value;
				SetConnectedObject();
			}
		}
		
		/// <summary>
		/// Needs a bound raw connection. The connection counts as reversible when its target is not
		/// a bar and the target's own connection on the side this one reaches points back at this
		/// object. For example, A links to B's left side and B's left connection links to A.
		/// </summary>
		public bool IsReversible {
			get {
				drasalix.helix.core.ConnectedObject connectToObject = thisRawConnection.getConnectToObject();
				if (connectToObject != null && !connectToObject.isBar()){
					drasalix.helix.core.ExternalConnection reverseConnection = connectToObject.getExternalConnection(thisRawConnection.getConnectionSide());
					if (reverseConnection.getConnectToObject()==thisConnectedObject){
						return true;
					}
				}
				return false;
			}
		}
		
		/// <summary>
		/// Uses the same test as IsReversible, then calls copyReversible on the partner connection.
		/// </summary>
		internal void copyIfReversible (){
			drasalix.helix.core.ConnectedObject connectToObject = thisRawConnection.getConnectToObject();
			if (connectToObject != null && !connectToObject.isBar()){
				drasalix.helix.core.ExternalConnection reverseConnection = connectToObject.getExternalConnection(thisRawConnection.getConnectionSide());
				if (reverseConnection.getConnectToObject()==thisConnectedObject){
					reverseConnection.copyReversible();
				}
			}
		}
		
		/// <summary>
		/// Does nothing while unbound. Once bound, it writes the state, mirrors it to a reversible
		/// partner, runs the design-mode layout and repaints.
		/// </summary>
		internal override void SetConnectedObject(){
			if (thisPanel != null && thisRawConnection != null){
				SetConnectedObject(thisPanel, this.thisConnectedObject, thisRawConnection);
				copyIfReversible();
				thisPanel.PerformLayoutDesignMode();
				thisPanel.Invalidate();
			}
		}
		
		/// <summary>
		/// Binds first, then writes every field onto the raw connection. A missing target is added
		/// to the helix, or a guide's bar to the inner helix, so it exists before connectTo.
		/// Components that are neither Guide nor Control fail the cast.
		/// </summary>
		internal void SetConnectedObject(RapidLayoutPanel panel, drasalix.helix.core.ConnectedObject thisConnectedObject,  drasalix.helix.core.ExternalConnection rawConnection){
			thisPanel = panel;
			this.thisConnectedObject = thisConnectedObject;
			this.thisRawConnection = rawConnection;
			drasalix.helix.net.HelixNetLayout helixNet = panel.GetHelixLayout();
			drasalix.helix.core.ConnectedObject connectedObject = null;
			if (component!=null){
				if (component is Guide){
					drasalix.helix.HelixBar bar = ((Guide)component).GetGuideProxy();
					drasalix.helix.Helix helix = helixNet.getHelix();
					connectedObject = helix.getConnectedObject(bar);
					if (connectedObject==null){
						helix.add(bar);
						connectedObject = helix.getConnectedObject(bar);
					}
				} else {
					connectedObject = helixNet.getConnectedObject((Control)component);
					if (connectedObject==null){
						helixNet.add((Control)component);
						connectedObject = helixNet.getConnectedObject((Control)component);
					}
				}
			}
			// A null connectedObject here connects the raw connection to the border on that side.
			// A side outside the four values throws.
			switch(side){
				case Side.Left:
					rawConnection.connectTo(connectedObject, LEFT);
					break;
				case Side.Right:
					rawConnection.connectTo(connectedObject, RIGHT);
					break;
				case Side.Top:
					rawConnection.connectTo(connectedObject, TOP);
					break;
				case Side.Bottom:
					rawConnection.connectTo(connectedObject, BOTTOM);
					break;
				default:
					throw new System.Exception("Helix Exception");
			}
			// Length, lock and flexibility are written before the constraint. For Spring the raw
			// length is then forced to 0, while the length field keeps its value.
			rawConnection.setLength(length);
			rawConnection.setLocked(dragLock == DragLock.Locked);
			rawConnection.setFlexibility(flexibility);
			// Each constraint maps to a length type plus a stretchy flag; an unknown constraint
			// throws.
			switch(constraint){
				case Constraint.FixedLength:
					rawConnection.setLengthType(SPECIFIC);
					rawConnection.setStretchy(false);
					break;
				case Constraint.PreferredLength:
					rawConnection.setLengthType(PREFERRED);
					rawConnection.setStretchy(false);
					break;
				case Constraint.MinimumLength:
					rawConnection.setLengthType(MINIMUM);
					rawConnection.setStretchy(false);
					break;
				case Constraint.Spring:
					rawConnection.setLengthType(SPECIFIC);
					rawConnection.setLength(0);
					rawConnection.setStretchy(true);
					break;
				case Constraint.SpringAndFixedLength:
					rawConnection.setLengthType(SPECIFIC);
					rawConnection.setStretchy(true);
					break;
				case Constraint.SpringAndPreferredLength:
					rawConnection.setLengthType(PREFERRED);
					rawConnection.setStretchy(true);
					break;
				case Constraint.SpringAndMinimumLength:
					rawConnection.setLengthType(MINIMUM);
					rawConnection.setStretchy(true);
					break;
				default:
					throw new System.Exception("Helix Exception");
			}
		}

		/// <summary>
		/// The reverse of SetConnectedObject: it binds, then rebuilds side, target, length,
		/// constraint, lock and flexibility from the raw connection. An unknown side or length type
		/// throws.
		/// </summary>
		internal void Update(RapidLayoutPanel panel, drasalix.helix.core.ConnectedObject thisConnectedObject, drasalix.helix.core.ExternalConnection rawConnection){
			thisPanel = panel;
			this.thisRawConnection = rawConnection;
			this.thisConnectedObject = thisConnectedObject;
			drasalix.helix.net.HelixNetLayout helixNetLayout = panel.GetHelixLayout();
			int connectionSide = rawConnection.getConnectionSide();
			switch(connectionSide){
				case LEFT : this.side = Side.Left; break;
				case RIGHT : this.side = Side.Right; break;
				case TOP : this.side = Side.Top; break;
				case BOTTOM : this.side = Side.Bottom; break;
				default: throw new System.Exception("Helix Exception");
			}
			if (rawConnection.getConnectToObject() == null){
				this.component = null;
			} else {
				// A guide proxy maps back to its Guide; any other object is unwrapped from its
				// HComponent to the Control it wraps.
				drasalix.helix.HelixObject helixObject = rawConnection.getConnectToObject().getObject();
				if (helixObject is GuideProxy){
					component = ((GuideProxy)helixObject).getGuide();
				} else {
					component = ((HComponent) helixObject.getObject()).get();
				}
			}
			SetComponentName();
			this.length = rawConnection.getLength();
			// Stretchy plus specific length becomes Spring when the length is 0 and
			// SpringAndFixedLength otherwise. For example, length 12 gives SpringAndFixedLength
			// with length 12.
			switch(rawConnection.LengthType){
				case SPECIFIC:
					if (rawConnection.isStretchy()){
						if (length==0){
							this.constraint = Constraint.Spring;
						} else {
							this.constraint = Constraint.SpringAndFixedLength;
						}
					} else {
						this.constraint = Constraint.FixedLength;
					}
					break;
				case PREFERRED:
					if (rawConnection.isStretchy()){
						this.constraint = Constraint.SpringAndPreferredLength;
					} else {
						this.constraint = Constraint.PreferredLength;
					}
					break;
				case MINIMUM:
					if (rawConnection.isStretchy()){
						this.constraint = Constraint.SpringAndMinimumLength;
					} else {
						this.constraint = Constraint.MinimumLength;
					}
					break;
				default:
					throw new System.Exception("Helix Exception");
			}
			this.dragLock = (rawConnection.isLocked() ? DragLock.Locked : DragLock.Unlocked);
			this.flexibility = rawConnection.getFlexibility();
		}
		
		/// <summary>
		/// Acts only when the current target is removeComponent. It remembers that target and its
		/// side, detaches to the border on the given side and pushes the change. Only one removed
		/// target is remembered, so a later removal overwrites it.
		/// </summary>
		internal void RemoveLinkTo(System.ComponentModel.Component removeComponent, Side side){
			if (this.component==removeComponent){
				removedComponent = removeComponent;
				removedSide = this.side;
				this.component = null;
				this.side = side;
				SetConnectedObject();
			}
		}

		/// <summary>
		/// Returns true only for the remembered target, restoring it on its old side and clearing
		/// the memory. It does not push the change to the raw connection itself.
		/// </summary>
		internal bool ReAdded(System.ComponentModel.Component addedComponent){
			if (removedComponent!=null && removedComponent == addedComponent){
				component = addedComponent;
				SetComponentName();
				side = removedSide;
				removedComponent = null;
				return true;
			} else {
				return false;
			}
		}

		/// <summary>
		/// Shows nothing when no target is remembered, a Control's name for a Control, and
		/// otherwise the component followed by its old side.
		/// </summary>
		internal string RemovedInfo(){
			return (removedComponent==null ? "" : (removedComponent is Control ? ((Control)removedComponent).Name : removedComponent + " " + removedSide));
		}
	}
}
