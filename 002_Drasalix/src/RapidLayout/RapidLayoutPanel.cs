/*
 * A Windows Forms panel that hands its child controls to an external layout engine and keeps the
 * Connections, guides and aligners for each control in step with that engine. The extender
 * property Connections is read and written through GetConnections and SetConnections and cached in
 * a table keyed by control. When a control or guide is added, stored links that refer to it are
 * re-bound (ReAdded) and pushed back to the engine. When one is removed, links to it are stripped
 * (RemoveLinkTo) before the engine drops it. The engine positions controls only at run time and
 * only when SerialNumber passes its check; changes to child size, location or text trigger a new
 * layout unless the engine is already laying out.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using System.ComponentModel;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace Drasalix.RapidLayout {
	[Designer("Drasalix.RapidLayout.Design.RapidLayoutPanelDesigner, RapidLayoutNet2005Design, Version=1.1.0.0, Culture=neutral, PublicKeyToken=4826d7c6fc0fb7db")]
	[DesignerCategory("code")]
	[ToolboxBitmap(typeof(RapidLayoutPanel), "RapidLayout.bmp")]
	[Description("Rapid Layout .NET 2005 container panel")]
	[ProvideProperty("Connections", typeof(Control))]
	public class RapidLayoutPanel : Panel, System.ComponentModel.IExtenderProvider {
		/// <summary>
		/// The engine instance that owns every connected object, guide bar and aligner for this
		/// panel; GetHelix and GetHelixLayout hand it to the guide and aligner code.
		/// </summary>
		private drasalix.helix.net.HelixNetLayout layout = new drasalix.helix.net.HelixNetLayout();
		/// <summary>
		/// Set to true whenever a location change, text change or PerformLayoutDesignMode requests
		/// a layout.
		/// </summary>
		internal bool LayoutNextInDesignMode = true;

		/// <summary>
		/// Maps each child Control to its Connections. Entries are created lazily by GetConnections
		/// or replaced by SetConnections, and the table is walked by Added, Removing and the
		/// reference searches.
		/// </summary>
		Hashtable connectionsTable = new Hashtable();
		private StreamWriter debugFile;
		private HorizontalGuideCollection horizontalGuides = new HorizontalGuideCollection();
		private VerticalGuideCollection verticalGuides = new VerticalGuideCollection();
		private HorizontalAlignerCollection horizontalAligners = new HorizontalAlignerCollection();
		private VerticalAlignerCollection verticalAligners = new VerticalAlignerCollection();
		bool dragEnd = false;
		/// <summary>
		/// Guides taken off the panel are kept here so that Removing still strips their links;
		/// FireGuideAdded drops a guide from this list when it comes back.
		/// </summary>
		ArrayList removedGuides = new ArrayList();
		public event GuideEventHandler GuideAdded;
		public event GuideEventHandler GuideRemoved;
		public event GuideEventHandler GuideRemoving;
		public event AlignerEventHandler AlignerAdded;
		public event AlignerEventHandler AlignerRemoved;
		/// <summary>
		/// The collections get their panel reference first, so that guides and aligners added
		/// during designer deserialization can reach the engine.
		/// </summary>
		public RapidLayoutPanel() {
			DoubleBuffered = true;
			horizontalGuides.SetPanel(this);
			verticalGuides.SetPanel(this);
			horizontalAligners.SetPanel(this);
			verticalAligners.SetPanel(this);

			// This call is required by the Win Controls Designer.
			InitializeComponent();
			SizeChanged += new EventHandler(RapidLayoutPanel_SizeChanged);
			LocationChanged += new EventHandler(RapidLayoutPanel_LocationChanged);

			DateTime now = DateTime.Now;

			string debugFileName = @"c:\layoutdebug\debug" + now.Year + now.Month + now.Day + "_" + now.Hour + now.Minute + "_"
								   + now.Second + counter++ + ".txt";

			log("Rapid Layout Starting");
		}
		/// <summary>
		/// Static, so the value is shared by every panel and increases by one for each panel
		/// constructed.
		/// </summary>
		static int counter;

		/// <summary>
		/// Returns true only when the value splits at its first two dashes into three parts, the
		/// first part starts with '0', the middle part has exactly five characters, and the last
		/// part equals a two-digit upper-case hex code derived from the first two parts. Null
		/// input, a missing dash or a dash at position 0 returns false. The input is upper-cased
		/// first, so the comparison ignores the case of the last part.
		/// </summary>
		bool IsValidSerial(string number) {
			if (number == null) {
				return false;
			}
			number = number.ToUpper();
			int dash = number.IndexOf("-");
			if (dash <= 0) {
				return false;
			}
			string creationPart = number.Substring(0, dash);
			string expirationAndChecksum = number.Substring(dash + 1);
			dash = expirationAndChecksum.IndexOf("-");
			if (dash <= 0) {
				return false;
			}
			string checksum = expirationAndChecksum.Substring(dash + 1);
			string expiration = expirationAndChecksum.Substring(0, dash);

			if (creationPart[0] != '0') {
				return false;
			}
			if (expiration.Length != 5) {
				return false;
			}

			string valueForChecksum = creationPart + expiration;
			SHA1Managed sha1 = new SHA1Managed();
			byte[] aHash = sha1.ComputeHash(Encoding.ASCII.GetBytes(valueForChecksum));
			// The SHA-1 bytes become a string, the low 8 bits of that string's hash code are kept,
			// and they are formatted as two hex digits, so the expected check part is always two
			// characters long.
			string realChecksum =
				string.Format("{0:x2}", (new string(Encoding.ASCII.GetChars(aHash)).GetHashCode() & 0xff));
			realChecksum = realChecksum.ToUpper();
			if (!realChecksum.Equals(checksum)) {
				return false;
			}
			return true;
		}

		/// <summary>
		/// Does nothing unless debugFile is set; each line is flushed at once. The overloads below
		/// only build a longer message and then call this one.
		/// </summary>
		internal void log(string message) {
			if (debugFile != null) {
				debugFile.WriteLine(message);
				debugFile.Flush();
			}
		}
		internal void log(string message, Control control) {
			log(message + " " + control.GetType().Name + ": " + control.Name + " " + control.Text + " " + control.GetHashCode());
		}
		internal void log(string message, Guide guide) {
			log(message + " " + guide.GetType().Name + ": " + guide.GetHashCode());
		}
		internal void log(string message, Connections connections) {
			log(message + " [" + connections.RemovedInfo() + "] " + connections.ToStringFull() + " " + connections.GetHashCode());
		}
		internal void log(string message, Connections connections, Control control) {
			log(message + " [" + connections.RemovedInfo() + "] " + connections.ToStringFull() + " | " + connections.GetHashCode()
				+ " #", control);
		}
		internal void log(string message, Connections connections, Guide guide) {
			log(message + " [" + connections.RemovedInfo() + "] " + connections.ToStringFull() + " | " + connections.GetHashCode()
				+ " #", guide);
		}

		/// <summary>
		/// Restores a guide: it comes off the removed list, binds to this panel and recreates its
		/// engine bar before any connection is re-bound to it, so the re-bound links have a target.
		/// </summary>
		internal void FireGuideAdded(Guide newGuide) {
			removedGuides.Remove(newGuide);
			newGuide.SetPanel(this);
			newGuide.SetJavaHelixBarFromNetGuide();
			// For each control, ReAdded reports whether a side referred to the returning guide; if
			// any side did, the whole Connections is pushed to the control's engine object again,
			// and only if that control is still registered.
			foreach (Control existingControl in connectionsTable.Keys) {
				Connections existingConnections = (Connections)connectionsTable[existingControl];
				bool foundConnectionToNewGuide = false;
				if (existingConnections.Left.ReAdded(newGuide)) {
					foundConnectionToNewGuide = true;
					log("Re added left", existingConnections, newGuide);
				}
				if (existingConnections.Right.ReAdded(newGuide)) {
					foundConnectionToNewGuide = true;
					log("Re added right", existingConnections, newGuide);
				}
				if (existingConnections.Top.ReAdded(newGuide)) {
					foundConnectionToNewGuide = true;
					log("Re added top", existingConnections, newGuide);
				}
				if (existingConnections.Bottom.ReAdded(newGuide)) {
					foundConnectionToNewGuide = true;
					log("Re added bottom", existingConnections, newGuide);
				}
				if (foundConnectionToNewGuide) {
					drasalix.helix.core.ConnectedObject co = layout.getConnectedObject(existingControl);
					if (co != null) {
						existingConnections.SetConnectedObject(this, co);
					}
				}
			}
			// Guides can be attached to other guides, so their sides are re-bound as well, and a
			// guide that changed rebuilds its own engine bar.
			foreach (HorizontalGuide hg in HorizontalGuides) {
				// Each getter refreshes both sides from the engine, so both are read before either
				// is restored.
				ExternalConnection top = hg.Top, bottom = hg.Bottom;
				bool foundConnectionToNewGuide = false;
				if (top.ReAdded(newGuide)) {
					foundConnectionToNewGuide = true;
				}
				if (bottom.ReAdded(newGuide)) {
					foundConnectionToNewGuide = true;
				}
				if (foundConnectionToNewGuide) {
					hg.SetJavaHelixBarFromNetGuide();
				}
			}
			foreach (VerticalGuide vg in VerticalGuides) {
				ExternalConnection left = vg.Left, right = vg.Right;
				bool foundConnectionToNewGuide = false;
				if (left.ReAdded(newGuide)) {
					foundConnectionToNewGuide = true;
				}
				if (right.ReAdded(newGuide)) {
					foundConnectionToNewGuide = true;
				}
				if (foundConnectionToNewGuide) {
					vg.SetJavaHelixBarFromNetGuide();
				}
			}
			// The event is raised only after the engine state is restored, and the layout pass
			// comes last.
			if (GuideAdded != null) {
				GuideAdded(this, new GuideEventArgs(newGuide));
			}
			PerformLayout();
		}

		/// <summary>
		/// The guide goes on the removed list first, and its engine object is looked up before
		/// Removing strips the links. The object is then removed from the engine, so no connection
		/// still refers to it when it leaves.
		/// </summary>
		internal void FireGuideRemoved(Guide guide) {
			removedGuides.Add(guide);
			drasalix.helix.core.ConnectedObject guideConnectedObject = layout.getHelix().getConnectedObject(guide.GetGuideProxy());
			Removing(guide);
			if (guideConnectedObject != null) {
				layout.getHelix().remove(guideConnectedObject);
			}
			if (GuideRemoved != null) {
				GuideRemoved(this, new GuideEventArgs(guide));
			}
			PerformLayout();
		}

		internal void FireGuideRemoving(Guide guide) {
			if (GuideRemoving != null) {
				GuideRemoving(this, new GuideEventArgs(guide));
			}
		}

		/// <summary>
		/// The aligner is given this panel before its engine aligner is built from it, then
		/// listeners are told and a layout runs.
		/// </summary>
		internal void FireAlignerAdded(Aligner aligner) {
			aligner.SetPanel(this);
			aligner.SetJavaAlignerFromNetAligner();
			if (AlignerAdded != null) {
				AlignerAdded(this, new AlignerEventArgs(aligner));
			}
			PerformLayout();
		}

		/// <summary>
		/// The aligner is cleared from the engine before listeners are told and before the layout
		/// pass.
		/// </summary>
		internal void FireAlignerRemoved(Aligner aligner) {
			aligner.ClearFromHelix();
			if (AlignerRemoved != null) {
				AlignerRemoved(this, new AlignerEventArgs(aligner));
			}
			PerformLayout();
		}

		#region Properties

		private String serialNumber;
		[Description("Rapid Layout.NET Serial Number")]
		[Category("Layout")]
		public string SerialNumber {
			get {
				return serialNumber;
			}

			set {
				serialNumber = value;
			}
		}

		/// <summary>
		/// Horizontal Guides for aligning Controls
		/// </summary>
		[Category("Layout")]
		[Description("Horizontal Guides for aligning Controls")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public HorizontalGuideCollection HorizontalGuides {
			get {
				return horizontalGuides;
			}
		}

		/// <summary>
		/// Vertical Guides for aligning Controls
		/// </summary>
		[Category("Layout")]
		[Description("Vertical Guides for aligning Controls")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public VerticalGuideCollection VerticalGuides {
			get {
				return verticalGuides;
			}
		}

		/// <summary>
		/// Horizontal Alignment Group
		/// </summary>
		[Category("Layout")]
		[Description("Horizontal Alignment Group")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public HorizontalAlignerCollection HorizontalAligners {
			get {
				return horizontalAligners;
			}
		}

		/// <summary>
		/// Vertical Alignment Group
		/// </summary>
		[Category("Layout")]
		[Description("Vertical Alignment Group")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public VerticalAlignerCollection VerticalAligners {
			get {
				return verticalAligners;
			}
		}
		#endregion Properties
		[Category("Layout")]
		[DisplayName("Connections")]
		public Connections GetConnections(Control control) {
			if (!IsPossibleToExtend(control)) {
				return null;
			}

			log("Get connections", control);
			Connections connections = (Connections)connectionsTable[control];
			if (connections == null) {
				connections = new Connections();
				control.Disposed += new EventHandler(control_Disposed);
				connectionsTable[control] = connections;
			}
			drasalix.helix.core.ConnectedObject connectedObj = layout.getConnectedObject(control);
			connections.Update(this, connectedObj);
			log("Get connections", connections);
			return connections;
		}

		private void control_Disposed(object sender, EventArgs e) {
		}
		/// <summary>
		/// Registers the control with the engine if needed, so that the connections always have an
		/// engine object to write to. Disposed is subscribed only when the control has no table
		/// entry, so that repeated calls do not attach the handler twice.
		/// </summary>
		public void SetConnections(Control control, Connections connections) {
			if (!IsPossibleToExtend(control)) {
				return;
			}
			log("Set connections", control);
			log("Set connections", connections);
			drasalix.helix.core.ConnectedObject co = layout.getConnectedObject(control);
			if (co == null) {
				layout.add(control);
				co = layout.getConnectedObject(control);
			}
			connections.SetConnectedObject(this, co);
			if (!connectionsTable.Contains(control)) {
				control.Disposed += new EventHandler(control_Disposed);
			}
			connectionsTable[control] = connections;
		}
		/// <summary>
		/// Connections are serialized only for direct children of this panel.
		/// </summary>
		public bool ShouldSerializeConnections(Control control) {
			return CanExtend(control) && Controls.Contains(control);
		}

		private bool IsPossibleToExtend(Control control) {
			return !(control == this || control is Form);
		}

		internal void SetDragEnd(bool value) {
			dragEnd = value;
		}

		/// <summary>
		/// The Connections property is offered only for controls in this panel's own Controls
		/// collection.
		/// </summary>
		public bool CanExtend(Object item) {
			return item is Control && Controls.Contains((Control)item);
		}

		private void RapidLayoutPanel_LocationChanged(object sender, EventArgs e) {
			LayoutNextInDesignMode = true;
			PerformLayout();
		}

		private void RapidLayoutPanel_SizeChanged(object sender, EventArgs e) {
			PerformLayout();
		}
		/// <summary>
		/// The base layout always runs. The engine then positions the children only at run time and
		/// only with a valid SerialNumber; otherwise the children keep the positions the base
		/// layout leaves.
		/// </summary>
		protected override void OnLayout(LayoutEventArgs levent) {
			log("Layout");
			base.OnLayout(levent);
			if (DesignMode || !IsValidSerial(SerialNumber)) {
				return;
			}
			layout.layoutContainer(this);
		}

		/// <summary>
		/// The panel fills its parent and grows or shrinks to its content; a parent Form sizes
		/// itself to the panel as well. SuspendLayout and ResumeLayout group these property changes
		/// into one layout pass.
		/// </summary>
		public void Pack() {
			SuspendLayout();
			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
			Dock = DockStyle.Fill;
			if (Parent is Form) {
				// if panel is topmost container
				Form f = (Form)Parent;
				f.AutoSize = true;
				f.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			}
			ResumeLayout();
		}
		/// <summary>
		/// Unlike Pack, the Form is not auto-sized: its client size is set once from the preferred
		/// size, and it can be resized after that.
		/// </summary>
		public void PackResizable() {
			SuspendLayout();
			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
			Dock = DockStyle.Fill;
			if (Parent is Form) {
				// if panel is topmost container
				Form f = (Form)Parent;
				f.AutoSize = false;
				f.AutoSizeMode = AutoSizeMode.GrowOnly;
				f.ClientSize = GetPreferredSize(f.Size);
			}
			ResumeLayout();
		}
		/// <summary>
		/// Same as PackResizable, but the panel also scrolls when its content is larger than the
		/// visible area.
		/// </summary>
		public void PackScrollable() {
			SuspendLayout();
			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
			AutoScroll = true;
			Dock = DockStyle.Fill;
			if (Parent is Form) {
				// if panel is topmost container
				Form f = (Form)Parent;
				f.AutoSize = false;
				f.AutoSizeMode = AutoSizeMode.GrowOnly;
				f.ClientSize = GetPreferredSize(f.Size);
			}
			ResumeLayout();
		}
		/// <summary>
		/// A proposal outside 10 to 5000 in either dimension is replaced by 200x100, so 0x0 becomes
		/// 200x100. The engine's size is used only when both of its dimensions are positive. If the
		/// engine returns 0x300, the method returns the proposal, possibly already replaced.
		/// </summary>
		public override Size GetPreferredSize(Size proposedSize) {
			if (proposedSize.Width < 10 || proposedSize.Height < 10 || proposedSize.Width > 5000 || proposedSize.Height > 5000) {
				proposedSize = new Size(200, 100);
			}
			if (layout == null) {
				return proposedSize;
			}
			Size size = layout.getPreferredSize();
			if (size.Width <= 0 || size.Height <= 0) {
				return proposedSize;
			}
			return new Size(size.Width, size.Height);
		}

		internal void PerformLayoutDesignMode() {
			LayoutNextInDesignMode = true;
			PerformLayout();
		}

		internal drasalix.helix.Helix GetHelix() {
			return layout.getHelix();
		}

		internal drasalix.helix.net.HelixNetLayout GetHelixLayout() {
			return layout;
		}

		/// <summary>
		/// The control is hidden or shown whether or not it is registered, but only a registered
		/// control is also marked collapsed in the engine.
		/// </summary>
		public void SetCollapsed(Control control, bool value) {
			drasalix.helix.core.ConnectedObject co = layout.getConnectedObject(control);
			if (co != null) {
				co.Collapse = value;
			}
			control.Visible = !value;
		}

		/// <summary>
		/// The control is added to the engine here only in design mode and only if it is not there
		/// yet. The change handlers are hooked, and Added re-binds links before the base raises
		/// ControlAdded.
		/// </summary>
		protected override void OnControlAdded(ControlEventArgs e) {
			Control addedControl = e.Control;
			log("Control Added", addedControl);
			drasalix.helix.core.ConnectedObject co = layout.getConnectedObject(addedControl);
			if (co == null && DesignMode) {
				layout.add(e.Control);
			}
			e.Control.SizeChanged += new EventHandler(Control_SizeChanged);
			e.Control.LocationChanged += new EventHandler(Control_LocationChanged);
			e.Control.TextChanged += new EventHandler(Control_TextChanged);
			Added(e.Control);
			base.OnControlAdded(e);
		}

		/// <summary>
		/// Events fired while the engine is laying out are ignored, because the engine's own moves
		/// and resizes would otherwise start a new layout from inside the current one.
		/// </summary>
		private void Control_TextChanged(object sender, EventArgs e) {
			if (sender == null || !(sender is Control) || layout.isLayingOut()) {
				return;
			}
			LayoutNextInDesignMode = true;
			PerformLayout();
		}

		private void Control_SizeChanged(object sender, EventArgs e) {
			if (sender == null || !(sender is Control) || layout.isLayingOut()) {
				return;
			}

			PerformLayout();
		}

		private void Control_LocationChanged(object sender, EventArgs e) {
			if (sender == null || !(sender is Control) || layout.isLayingOut()) {
				return;
			}

			PerformLayout();
		}

		private void logCache() {
			foreach (Connections c in connectionsTable.Values) {
				log("dc " + c.RemovedInfo() + "#", c);
			}
		}
		/// <summary>
		/// Aligners re-bind to the returning control first. The added control's own stored
		/// connections are then pushed to its engine object, and every other control re-binds the
		/// sides that referred to it.
		/// </summary>
		private void Added(Control addedControl) {
			logCache();
			foreach (Aligner aligner in VerticalAligners) {
				aligner.ReAdded(addedControl);
			}
			foreach (Aligner aligner in HorizontalAligners) {
				aligner.ReAdded(addedControl);
			}

			foreach (Control existingControl in connectionsTable.Keys) {
				Connections existingConnections = (Connections)connectionsTable[existingControl];
				if (existingControl == addedControl) {
					drasalix.helix.core.ConnectedObject co = layout.getConnectedObject(existingControl);
					if (co != null) {
						existingConnections.SetConnectedObject(this, co);
					}
				} else {
					bool foundConnectionToAddedControl = false;
					if (existingConnections.Left.ReAdded(addedControl)) {
						foundConnectionToAddedControl = true;
						log("Re added left", existingConnections, addedControl);
					}
					if (existingConnections.Right.ReAdded(addedControl)) {
						foundConnectionToAddedControl = true;
						log("Re added right", existingConnections, addedControl);
					}
					if (existingConnections.Top.ReAdded(addedControl)) {
						foundConnectionToAddedControl = true;
						log("Re added top", existingConnections, addedControl);
					}
					if (existingConnections.Bottom.ReAdded(addedControl)) {
						foundConnectionToAddedControl = true;
						log("Re added bottom", existingConnections, addedControl);
					}
					if (foundConnectionToAddedControl) {
						drasalix.helix.core.ConnectedObject co = layout.getConnectedObject(existingControl);
						if (co != null) {
							existingConnections.SetConnectedObject(this, co);
						}
					}
				}
			}

		}

		/// <summary>
		/// Collects vertical aligners first, then horizontal ones; an aligner is listed once for
		/// each collection in which it appears.
		/// </summary>
		internal ArrayList GetAlignersReferencingControl(Control control) {
			ArrayList referencers = new ArrayList();
			foreach (Aligner aligner in VerticalAligners) {
				if (aligner.Controls.Contains(control)) {
					referencers.Add(aligner);
				}
			}
			foreach (Aligner aligner in HorizontalAligners) {
				if (aligner.Controls.Contains(control)) {
					referencers.Add(aligner);
				}
			}

			return referencers;
		}
		/// <summary>
		/// Lists the controls that have any of their four sides attached to the given component.
		/// </summary>
		internal ArrayList GetControlsWithConnectionToComponent(System.ComponentModel.Component toComponent) {
			ArrayList referencers = new ArrayList();
			foreach (Control control in connectionsTable.Keys) {
				Connections connections = (Connections)connectionsTable[control];
				if (connections != null
					&& (connections.Left.Component == toComponent || connections.Right.Component == toComponent
				 || connections.Top.Component == toComponent || connections.Bottom.Component == toComponent
				 )) {
					referencers.Add(control);
				}
			}


			return referencers;
		}
		/// <summary>
		/// Lists the horizontal guides attached to the component by top or bottom, then the
		/// vertical guides attached by left or right.
		/// </summary>
		internal ArrayList GetGuidesWithConnectionToComponent(System.ComponentModel.Component toComponent) {
			ArrayList referencers = new ArrayList();
			foreach (HorizontalGuide guide in horizontalGuides) {
				if (guide.Top.Component == toComponent || guide.Bottom.Component == toComponent) {
					referencers.Add(guide);
				}
			}
			foreach (VerticalGuide guide in verticalGuides) {
				if (guide.Left.Component == toComponent || guide.Right.Component == toComponent) {
					referencers.Add(guide);
				}
			}
			return referencers;
		}

		/// <summary>
		/// Strips every link to the component: aligner links, but only when it is a Control, then
		/// each control's four sides, the live guides, and the guides on the removed list, so that
		/// a guide restored later holds no link to a component that is gone.
		/// </summary>
		internal void Removing(System.ComponentModel.Component removeComponent) {

			if (removeComponent is Control) {
				Control removeControl = (Control)removeComponent;
				foreach (Aligner aligner in VerticalAligners) {
					aligner.RemoveLinkTo(removeControl);
				}
				foreach (Aligner aligner in HorizontalAligners) {
					aligner.RemoveLinkTo(removeControl);
				}
			}

			foreach (Connections connections in connectionsTable.Values) {
				if (connections != null) {
				connections.Left.RemoveLinkTo(removeComponent, Side.Left);
				connections.Right.RemoveLinkTo(removeComponent, Side.Right);
				connections.Top.RemoveLinkTo(removeComponent, Side.Top);
				connections.Bottom.RemoveLinkTo(removeComponent, Side.Bottom);
				}
			}
			foreach (HorizontalGuide guide in HorizontalGuides) {
				guide.Top.RemoveLinkTo(removeComponent, Side.Top);
				guide.Bottom.RemoveLinkTo(removeComponent, Side.Bottom);
			}
			foreach (VerticalGuide guide in VerticalGuides) {
				guide.Left.RemoveLinkTo(removeComponent, Side.Left);
				guide.Right.RemoveLinkTo(removeComponent, Side.Right);
			}
			foreach (Guide guide in removedGuides) {
				// Any entry on the removed list that is not a HorizontalGuide is handled as a
				// VerticalGuide.
				if (guide is HorizontalGuide) {
				((HorizontalGuide)guide).Top.RemoveLinkTo(removeComponent, Side.Top);
				((HorizontalGuide)guide).Bottom.RemoveLinkTo(removeComponent, Side.Bottom);
				} else {
				((VerticalGuide)guide).Left.RemoveLinkTo(removeComponent, Side.Left);
				((VerticalGuide)guide).Right.RemoveLinkTo(removeComponent, Side.Right);
				}
			}
		}
		/// <summary>
		/// Links are cleared before the control leaves the engine, so no connection is left
		/// pointing at a component the engine no longer holds.
		/// </summary>
		protected override void OnControlRemoved(ControlEventArgs e) {
			log("Control Removed", e.Control);
			logCache();
			log("removing");
			Removing(e.Control);
			layout.removeLayoutComponent(e.Control);
			// Removing with new delegate instances works because delegates with the same target
			// and method compare equal.
			e.Control.SizeChanged -= new EventHandler(Control_SizeChanged);
			e.Control.LocationChanged -= new EventHandler(Control_LocationChanged);
			e.Control.TextChanged -= new EventHandler(Control_TextChanged);
			logCache();
			base.OnControlRemoved(e);
		}
		protected override void Dispose(bool disposing) {
			// The debug file is closed only on an explicit dispose, not during finalization.
			if (disposing && debugFile != null) {
				debugFile.Close();
			}
			base.Dispose(disposing);
		}
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.SuspendLayout();
			// 
			// RapidLayoutPanel
			// 
			this.ResumeLayout(false);
		}
	}
}
