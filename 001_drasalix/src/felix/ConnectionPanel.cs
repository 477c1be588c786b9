/*
 * Edits the connections of one selected layout object, either a bar or a wrapped control.
 * setEditingObject fills the name and side labels and hands each of the object's connections to
 * the ConnectionDisplay diagram. newCurrent then copies the connection picked in the diagram into
 * the radio buttons, check boxes and text boxes. While newCurrent does this, switchingConnection
 * is true, so the change handlers ignore the programmatic changes. Otherwise each handler writes
 * the user's change into that connection, redraws the diagram and calls editor.updateHelix, so
 * setEditor must be called before any such change; the panel's own controls are placed by a
 * HelixNetLayout on every Layout event.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using drasalix.helix;
using drasalix.helix.net;
using drasalix.helix.core;
using System.ComponentModel;

namespace drasalix.felix {
[ToolboxItem(false)]
public partial class ConnectionPanel
	: System.Windows.Forms.UserControl, ConnectionInterface {
	/// <summary>
	/// Receives updateHelix after each user change; it stays null until setEditor is called, so the
	/// change handlers need it set first.
	/// </summary>
	[com.ms.vjsharp.cor.JavaFlags(0)]
	public Editor editor = null;

	/// <summary>
	/// Diagram of the selected object's connections; its selected connection type decides which
	/// connection every handler reads and writes.
	/// </summary>
	[com.ms.vjsharp.cor.JavaFlags(0)]
	public ConnectionDisplay connectionDisplay = null;

	[com.ms.vjsharp.cor.JavaFlags(0)]
	public drasalix.helix.net.HelixNetLayout layout = null;

	/// <summary>
	/// True only while newCurrent copies a connection into the controls, so the change handlers
	/// skip those programmatic changes instead of writing them back.
	/// </summary>
	[com.ms.vjsharp.cor.JavaFlags(0)]
	public bool switchingConnection = false;

	/// <summary>
	/// Object whose connections are shown; editNone sets it to null.
	/// </summary>
	[com.ms.vjsharp.cor.JavaFlags(0)]
	public ConnectedObject editingObject = null;

	private System.Windows.Forms.Label nameLabel;
	private System.Windows.Forms.Label leftLabel;
	private System.Windows.Forms.Label rightLabel;
	private System.Windows.Forms.Label topLabel;
	private System.Windows.Forms.Label bottomLabel;
	private System.Windows.Forms.Label name;
	private System.Windows.Forms.Label left;
	private System.Windows.Forms.Label right;
	private System.Windows.Forms.Label top;
	private System.Windows.Forms.Label bottom;
	private System.Windows.Forms.TextBox value;
	private System.Windows.Forms.TextBox flexibility;
	private System.Windows.Forms.CheckBox dragLock;
	private System.Windows.Forms.CheckBox stretch;
	private System.Windows.Forms.RadioButton fixedLength;
	private System.Windows.Forms.RadioButton minimumLength;
	private System.Windows.Forms.RadioButton preferredLength;
	private System.Windows.Forms.Panel connectionHolder;
	private System.Windows.Forms.Label valueLabel;
	private System.Windows.Forms.Label flexibilityLabel;
	private System.Windows.Forms.Panel radioPanel;
	private void  DoLayout(System.Object sender, System.Windows.Forms.LayoutEventArgs e)
	{
		// layout is null until the constructor builds it after InitializeComponent, so Layout
		// events raised before that are skipped.
		if (layout != null)
			layout.layoutContainer(this);
	}
	/** 
	 * Required method for Designer support - do not modify
	 * the contents of this method with the code editor.
	 */
	private void  InitializeComponent()
	{
		#region Controls Initialization
		this.nameLabel = new System.Windows.Forms.Label();
		this.leftLabel = new System.Windows.Forms.Label();
		this.rightLabel = new System.Windows.Forms.Label();
		this.topLabel = new System.Windows.Forms.Label();
		this.bottomLabel = new System.Windows.Forms.Label();
		this.name = new System.Windows.Forms.Label();
		this.left = new System.Windows.Forms.Label();
		this.right = new System.Windows.Forms.Label();
		this.top = new System.Windows.Forms.Label();
		this.bottom = new System.Windows.Forms.Label();
		this.value = new System.Windows.Forms.TextBox();
		this.flexibility = new System.Windows.Forms.TextBox();
		this.dragLock = new System.Windows.Forms.CheckBox();
		this.stretch = new System.Windows.Forms.CheckBox();
		this.valueLabel = new System.Windows.Forms.Label();
		this.flexibilityLabel = new System.Windows.Forms.Label();
		this.fixedLength = new System.Windows.Forms.RadioButton();
		this.minimumLength = new System.Windows.Forms.RadioButton();
		this.preferredLength = new System.Windows.Forms.RadioButton();
		this.connectionHolder = new System.Windows.Forms.Panel();
		this.radioPanel = new System.Windows.Forms.Panel();
		this.radioPanel.SuspendLayout();
		this.SuspendLayout();
		// 
		// nameLabel
		// 
		this.nameLabel.Location = new System.Drawing.Point(16, 16);
		this.nameLabel.Name = "nameLabel";
		this.nameLabel.Size = new System.Drawing.Size(100, 16);
		this.nameLabel.TabIndex = 0;
		this.nameLabel.Text = "Control";
		this.nameLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
		// 
		// leftLabel
		// 
		this.leftLabel.Location = new System.Drawing.Point(16, 32);
		this.leftLabel.Name = "leftLabel";
		this.leftLabel.TabIndex = 1;
		this.leftLabel.Text = "Left Connection";
		this.leftLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
		// 
		// rightLabel
		// 
		this.rightLabel.Location = new System.Drawing.Point(16, 48);
		this.rightLabel.Name = "rightLabel";
		this.rightLabel.TabIndex = 2;
		this.rightLabel.Text = "Right Connection";
		this.rightLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
		this.rightLabel.Click += new System.EventHandler(this.rightLabel_Click);
		// 
		// topLabel
		// 
		this.topLabel.Location = new System.Drawing.Point(16, 64);
		this.topLabel.Name = "topLabel";
		this.topLabel.TabIndex = 3;
		this.topLabel.Text = "Top Connection";
		this.topLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
		// 
		// bottomLabel
		// 
		this.bottomLabel.Location = new System.Drawing.Point(16, 80);
		this.bottomLabel.Name = "bottomLabel";
		this.bottomLabel.TabIndex = 4;
		this.bottomLabel.Text = "Bottom Connection";
		this.bottomLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
		// 
		// name
		// 
		this.name.Location = new System.Drawing.Point(120, 16);
		this.name.Name = "name";
		this.name.Size = new System.Drawing.Size(224, 23);
		this.name.TabIndex = 5;
		this.name.Text = "Unknown";
		// 
		// left
		// 
		this.left.Location = new System.Drawing.Point(120, 32);
		this.left.Name = "left";
		this.left.Size = new System.Drawing.Size(216, 23);
		this.left.TabIndex = 6;
		this.left.Text = "Left unknown";
		// 
		// right
		// 
		this.right.Location = new System.Drawing.Point(120, 48);
		this.right.Name = "right";
		this.right.Size = new System.Drawing.Size(224, 23);
		this.right.TabIndex = 7;
		this.right.Text = "Right unknown";
		// 
		// top
		// 
		this.top.Location = new System.Drawing.Point(120, 64);
		this.top.Name = "top";
		this.top.Size = new System.Drawing.Size(216, 23);
		this.top.TabIndex = 8;
		this.top.Text = "Top unknown";
		// 
		// bottom
		// 
		this.bottom.Location = new System.Drawing.Point(120, 80);
		this.bottom.Name = "bottom";
		this.bottom.Size = new System.Drawing.Size(216, 23);
		this.bottom.TabIndex = 9;
		this.bottom.Text = "Bottom unknown";
		// 
		// value
		// 
		this.value.Location = new System.Drawing.Point(248, 208);
		this.value.Name = "value";
		this.value.TabIndex = 10;
		this.value.Text = "??";
		this.value.TextChanged += new System.EventHandler(this.value_TextChanged);
		this.value.Leave += new System.EventHandler(this.value_Leave);
		// 
		// flexibility
		// 
		this.flexibility.Location = new System.Drawing.Point(248, 288);
		this.flexibility.Name = "flexibility";
		this.flexibility.TabIndex = 11;
		this.flexibility.Text = "??";
		this.flexibility.TextChanged += new System.EventHandler(this.flexibility_TextChanged);
		// 
		// dragLock
		// 
		this.dragLock.Location = new System.Drawing.Point(184, 240);
		this.dragLock.Name = "dragLock";
		this.dragLock.TabIndex = 12;
		this.dragLock.Text = "Drag Lock";
		this.dragLock.CheckedChanged += new System.EventHandler(this.dragLock_CheckedChanged);
		// 
		// stretch
		// 
		this.stretch.Location = new System.Drawing.Point(184, 264);
		this.stretch.Name = "stretch";
		this.stretch.TabIndex = 13;
		this.stretch.Text = "Stretch";
		this.stretch.CheckedChanged += new System.EventHandler(this.stretch_CheckedChanged);
		// 
		// valueLabel
		// 
		this.valueLabel.Location = new System.Drawing.Point(192, 208);
		this.valueLabel.Name = "valueLabel";
		this.valueLabel.Size = new System.Drawing.Size(56, 16);
		this.valueLabel.TabIndex = 14;
		this.valueLabel.Text = "Value:";
		this.valueLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
		// 
		// flexibilityLabel
		// 
		this.flexibilityLabel.Location = new System.Drawing.Point(192, 296);
		this.flexibilityLabel.Name = "flexibilityLabel";
		this.flexibilityLabel.Size = new System.Drawing.Size(56, 16);
		this.flexibilityLabel.TabIndex = 15;
		this.flexibilityLabel.Text = "Flexibility";
		// 
		// fixedLength
		// 
		this.fixedLength.Location = new System.Drawing.Point(0, 0);
		this.fixedLength.Name = "fixedLength";
		this.fixedLength.TabIndex = 16;
		this.fixedLength.Text = "Fixed length";
		this.fixedLength.CheckedChanged += new System.EventHandler(this.fixedLength_CheckedChanged);
		// 
		// minimumLength
		// 
		this.minimumLength.Location = new System.Drawing.Point(0, 24);
		this.minimumLength.Name = "minimumLength";
		this.minimumLength.Size = new System.Drawing.Size(120, 24);
		this.minimumLength.TabIndex = 17;
		this.minimumLength.Text = "Minimum length";
		this.minimumLength.CheckedChanged += new System.EventHandler(this.minimumLength_CheckedChanged);
		// 
		// preferredLength
		// 
		this.preferredLength.Location = new System.Drawing.Point(0, 48);
		this.preferredLength.Name = "preferredLength";
		this.preferredLength.TabIndex = 18;
		this.preferredLength.Text = "Preferred length";
		this.preferredLength.CheckedChanged += new System.EventHandler(this.preferredLength_CheckedChanged);
		// 
		// connectionHolder
		// 
		this.connectionHolder.Location = new System.Drawing.Point(8, 120);
		this.connectionHolder.Name = "connectionHolder";
		this.connectionHolder.Size = new System.Drawing.Size(118, 118);
		this.connectionHolder.TabIndex = 19;
		// 
		// radioPanel
		// 
		this.radioPanel.Controls.Add(this.fixedLength);
		this.radioPanel.Controls.Add(this.minimumLength);
		this.radioPanel.Controls.Add(this.preferredLength);
		this.radioPanel.Location = new System.Drawing.Point(184, 104);
		this.radioPanel.Name = "radioPanel";
		this.radioPanel.Size = new System.Drawing.Size(112, 80);
		this.radioPanel.TabIndex = 20;
		// 
		// ConnectionPanel
		// 
		this.Controls.Add(this.radioPanel);
		this.Controls.Add(this.value);
		this.Controls.Add(this.connectionHolder);
		this.Controls.Add(this.flexibilityLabel);
		this.Controls.Add(this.valueLabel);
		this.Controls.Add(this.stretch);
		this.Controls.Add(this.dragLock);
		this.Controls.Add(this.flexibility);
		this.Controls.Add(this.bottom);
		this.Controls.Add(this.top);
		this.Controls.Add(this.right);
		this.Controls.Add(this.left);
		this.Controls.Add(this.name);
		this.Controls.Add(this.bottomLabel);
		this.Controls.Add(this.topLabel);
		this.Controls.Add(this.rightLabel);
		this.Controls.Add(this.leftLabel);
		this.Controls.Add(this.nameLabel);
		this.Name = "ConnectionPanel";
		this.Size = new System.Drawing.Size(400, 360);
		this.Layout += new System.Windows.Forms.LayoutEventHandler(this.DoLayout);
		this.radioPanel.ResumeLayout(false);
		this.ResumeLayout(false);
		#endregion
	}
	

	/// <summary>
	/// Builds the designer controls, puts the connection diagram in connectionHolder's place, then
	/// lays out every control with a HelixNetLayout. It ends in the empty state, with nothing selected.
	/// </summary>
	public ConnectionPanel() {
		InitializeComponent();
  
		connectionDisplay = new ConnectionDisplay(this);
		// The layout below places the diagram itself, so it takes the designer holder's place.
		Controls.Remove(connectionHolder);
		Controls.Add(connectionDisplay);
		connectionDisplay.Cursor = System.Windows.Forms.Cursors.Arrow;
		connectionDisplay.Name = "connectionDisplay";

		// Set up the layout.
		layout = new HelixNetLayout();
		layout.add(nameLabel);
		layout.add(leftLabel);
		layout.add(topLabel);
		layout.add(rightLabel);
		layout.add(bottomLabel);
		layout.add(valueLabel);
		layout.add(flexibilityLabel);
		layout.add(name);
		layout.add(left);
		layout.add(top);
		layout.add(right);
		layout.add(bottom);
		layout.add(connectionDisplay);
		layout.add(radioPanel);
		layout.add(value);
		layout.add(dragLock);
		layout.add(stretch);
		layout.add(flexibility);
    
		// This horizontal guide splits the name rows above from the editing area below: the bottom
		// value label is tied to it further down, and the diagram and radio panel both hang from
		// it.
		HelixBar labels_top = layout.addHorizontalGuide();
		HelixGroup labels = new HelixGroup(layout,nameLabel, leftLabel,
					   rightLabel, topLabel,bottomLabel);
		HelixGroup values = new HelixGroup(layout,name, left,right,top,bottom);

		// Label column: equal widths, preferred heights, and right edges joined to the value
		// column's left edges so each label sits beside its value.
		labels.makeWidthsEqual();
		labels.preferred(HelixLayout.HEIGHT);
		labels.connect(HelixLayout.RIGHT,values,HelixLayout.LEFT);
		// Value column: one connected column with springs at its top, at its bottom and between
		// rows.
		values.setColumns(1);
		values.connect();

		values.spring(HelixLayout.TOP);
		values.spring(HelixLayout.BOTTOM);
		values.spring(Helix.BETWEEN);
		values.preferred(Helix.INTERNAL);

		labels.chainHorizontal(values);
		labels.preferred(HelixLayout.RIGHT);
		labels.preferred(HelixLayout.WIDTH);
    
		layout.connect(bottom, HelixLayout.BOTTOM,labels_top);

		// DRAWABLE
		HelixGroup g = new HelixGroup(layout,connectionDisplay);
		g.setColumns(1);
		g.connect();
		layout.preferred(connectionDisplay, HelixLayout.TOP);
		layout.preferred(connectionDisplay, HelixLayout.BOTTOM);
    
		// The value box, drag lock, stretch and flexibility box form one connected column with
		// springs between them.
		g = new HelixGroup(layout,value, dragLock, stretch, flexibility);
		g.setColumns(1);
		g.connect();

		g.spring(Helix.BETWEEN);
		g.preferred(Helix.INTERNAL);

		// A second column of valueLabel, the two check boxes and flexibilityLabel is aligned on
		// its left with the radio panel.
		g = new HelixGroup(layout,valueLabel, dragLock, stretch,
				   flexibilityLabel);
		g.setColumns(1);
		g.align(radioPanel, HelixLayout.LEFT);

		// Both captions are fixed at 10 on the left and chained to their boxes, so each caption
		// stays beside its box.
		layout.fix(valueLabel, HelixLayout.LEFT, 10);
		layout.fix(flexibilityLabel, HelixLayout.LEFT, 10);
		layout.connect(valueLabel, HelixLayout.RIGHT, value,
			       HelixLayout.LEFT);
		layout.chainHorizontal(valueLabel, value);
		layout.preferred(value, HelixLayout.LEFT);

		layout.connect(flexibilityLabel, HelixLayout.RIGHT, flexibility,
			       HelixLayout.LEFT);
		layout.chainHorizontal(flexibilityLabel, flexibility);
		layout.preferred(flexibility, HelixLayout.LEFT);

		// The radio panel starts at the diagram's right edge, and its top is fixed at 0 from the
		// guide; the value box is joined below it through a spring.
		layout.connect(radioPanel, HelixLayout.LEFT, connectionDisplay,
			       HelixLayout.RIGHT);
		layout.preferred(radioPanel, HelixLayout.LEFT);
		layout.springAndMinimum(radioPanel, HelixLayout.HEIGHT);
		layout.connect(radioPanel, HelixLayout.TOP, labels_top);
		layout.connect(connectionDisplay, HelixLayout.TOP, labels_top);
		layout.fix(radioPanel, HelixLayout.TOP,0);
		layout.connect(value, HelixLayout.TOP, radioPanel,
			       HelixLayout.BOTTOM);
		layout.spring(value, HelixLayout.TOP);
    
		// Starts with nothing selected, so every name label reads "None".
		editNone();
	}
	public virtual int getEditSide() {
		return connectionDisplay.getEditSide();
	}
	/// <summary>
	/// Copies the connection picked in the diagram into the controls; returns at once when the
	/// diagram is not editing.
	/// </summary>
	public virtual void newCurrent() {
		if (!connectionDisplay.isEditing())
			return;
  
		switchingConnection = true;

		int connectionType = connectionDisplay.getConnectionType();
		Connection con = editingObject.getConnection(connectionType);
		// Only an internal connection offers the minimum-length choice, which is why
		// minimumLength_CheckedChanged can cast to InternalConnection.
		if (con is InternalConnection)
			minimumLength.Visible = true;
		else
			minimumLength.Visible = false;
  
		// Only a true flag checks its button; the buttons share radioPanel, so checking one clears
		// the others.
		if (con.isFixedLength())
			fixedLength.Checked = true;

		if (con.isMinimumLength())
			minimumLength.Checked = true;

		if (con.isPreferredLength())
			preferredLength.Checked = true;


		// Records which object the text boxes now describe; value_Leave writes them back only
		// while the selection is still this object.
		textFieldObject = editingObject;
		value.Text = ""+con.getLength();
		
		stretch.Checked = con.isStretchy();

		dragLock.Checked = con.isLocked();
		
		flexibility.Text = ""+con.getFlexibility();

		switchingConnection = false;
	}
	/// <summary>
	/// Selects the object first so that the side is picked among that object's connections.
	/// </summary>
	public virtual void selectSide(ConnectedObject o, int side) {
		setEditingObject(o);
		connectionDisplay.selectSide(side);
	}
	/// <summary>
	/// Hands one of the editing object's connections to the diagram under its type, such as TOP or
	/// WIDTH.
	/// </summary>
	private void  setDisplay(int connectionType) {
		Connection connect = editingObject.getConnection(connectionType);
		connectionDisplay.setConnection(connect, connectionType);
	}
	/** 
	 * Set the component being edited
	 */
	public virtual void setEditingComponent(System.Windows.Forms.Control editingComponent) {
		// The layout maps the control to its ConnectedObject; setEditingObject ignores a null
		// result.
		setEditingObject(layout.getConnectedObject(editingComponent));
	}
	public virtual void setEditingObject(ConnectedObject connectedObject) {
		// A null selection leaves the current object, labels and diagram unchanged.
		if (connectedObject == null)
			return;
		editingObject = connectedObject;

		// A horizontal bar has only top and bottom connections and a vertical bar only left and
		// right, so the other two labels read "None"; a control gets all four sides plus WIDTH and
		// HEIGHT.
		if (connectedObject.isBar()) {
			HelixBar hB = (HelixBar)connectedObject.getObject();
			if (hB.getOrientation() == HelixBar.HORIZONTAL) {
				connectionDisplay.editHBar();
				name.Text = "Horizontal Bar";
				left.Text = "None";
				right.Text = "None";
				setLabel(top,HelixLayout.TOP);
				setLabel(bottom,HelixLayout.BOTTOM);
				setDisplay(HelixLayout.TOP);
				setDisplay(HelixLayout.BOTTOM);
			}
			else {
				connectionDisplay.editVBar();
				name.Text = "Vertical Bar";
				top.Text = "None";
				bottom.Text = "None";
				setLabel(left,HelixLayout.LEFT);
				setLabel(right,HelixLayout.RIGHT);
				setDisplay(HelixLayout.LEFT);
				setDisplay(HelixLayout.RIGHT);
			}
		}
		else {
			connectionDisplay.editComponent();
			HComponent hc = (HComponent)connectedObject.getObject().getObject();
			// Shows the full type name of the wrapped control, for example
			// System.Windows.Forms.TextBox.
			name.Text = hc.get().GetType().FullName;
			setLabel(left,HelixLayout.LEFT);
			setLabel(right,HelixLayout.RIGHT);
			setLabel(top,HelixLayout.TOP);
			setLabel(bottom,HelixLayout.BOTTOM);
			setDisplay(HelixLayout.LEFT);
			setDisplay(HelixLayout.RIGHT);
			setDisplay(HelixLayout.TOP);
			setDisplay(HelixLayout.BOTTOM);
			setDisplay(HelixLayout.WIDTH);
			setDisplay(HelixLayout.HEIGHT);
		}

		// Refreshes the controls for the side the diagram now has selected.
		newCurrent();
	}
	/// <summary>
	/// Clears the diagram and the labels; the text boxes, check boxes and radio buttons keep their
	/// last values.
	/// </summary>
	private void  editNone() {
		connectionDisplay.editNone();
		editingObject = null;
		name.Text = "None";
		left.Text = "None";
		right.Text = "None";
		top.Text = "None";
		bottom.Text = "None";
	}
	/// <summary>
	/// Only the first object of a multiple selection is edited, because the loop breaks after one
	/// pass; an empty vector clears the panel.
	/// </summary>
	public virtual void setEditingObjects(java.util.Vector connectedObjects) {
		if (connectedObjects.size() == 0)
			editNone();
		else {
			java.util.Iterator it = connectedObjects.iterator();
			while (it.hasNext()) {
				ConnectedObject co = (ConnectedObject)it.next();
				setEditingObject(co);
				break;
			}
		}
	}
	/// <summary>
	/// Writes the Value and Flexibility boxes into the selected connection. A box that does not hold
	/// a whole number yet (empty, or a lone minus sign while typing), or a length that setLength
	/// refuses, leaves its part unchanged.
	/// </summary>
	public virtual void updateFromTextFields() {
		// Writes into whichever connection the diagram currently has selected.
		Connection con = editingObject.getConnection(connectionDisplay.getConnectionType());
		int number;
		if (int.TryParse(value.Text, out number))
			try {
				con.setLength(number);
			} catch (System.Exception) {
				// setLength refuses the length before storing it, so the old one stays.
			}
		// Flexibility is still written when the length was refused.
		if (int.TryParse(flexibility.Text, out number))
			con.setFlexibility(number);
	}
	public virtual void setEditor(Editor editor) {
		this.editor = editor;
	}
	/// <summary>
	/// Names what one side of the editing object is joined to: a border, a bar or a control's type
	/// name. With no target object the side is shown as its border, so TOP gives "(top border)";
	/// any other side value throws.
	/// </summary>
	private void setLabel(System.Windows.Forms.Label label, int connectionType) {
		ExternalConnection ec = editingObject.getExternalConnection(connectionType);
		ConnectedObject co = ec.getConnectToObject();
		if (co == null) {
			string s = "(";
			switch (ec.getConnectionSide()) {
			case HelixLayout.TOP:
				s += "top";
				break;
			case HelixLayout.LEFT:
				s += "left";
				break;
			case HelixLayout.RIGHT:
				s += "right";
				break;
			case HelixLayout.BOTTOM:
				s += "bottom";
				break;
			default:
				// Should never happen
				throw new java.lang.RuntimeException(
					"Invalid side: ConnectionPanel.setLabel");
			}
			s += " border)";
			label.Text = s;
		}
		else if (co.isBar())
			label.Text = "Bar";
		else {
			label.Text = ((HComponent)co.getObject().getObject()).get().GetType().FullName;
		}
	}
	/// <summary>
	/// Builds a one-column layout for the three length buttons, with springs between them and a
	/// fringe fixed at 0.
	/// </summary>
	public virtual void setupRadioPanel() {
		HelixNetLayout l = new HelixNetLayout();
		l.add(minimumLength);
		l.add(preferredLength);
		l.add(fixedLength);

		HelixGroup g = new HelixGroup(l,minimumLength, preferredLength, fixedLength);
		g.setColumns(1);
		g.connect();
		g.preferred(Helix.INTERNAL);
		g.spring(Helix.BETWEEN);
		g.fix(Helix.FRINGE,0);
	}
	/// <summary>
	/// Rebuilds labels, diagram and controls from the current object; does nothing while nothing is
	/// selected, since setEditingObject ignores null.
	/// </summary>
	public virtual void updateConnectionDisplay() {
		setEditingObject(editingObject);
	}
	private void  rightLabel_Click(System.Object sender, System.EventArgs e)
	{
	}
	/// <summary>
	/// Commits both text boxes when focus leaves Value; unlike the other handlers it has no
	/// switchingConnection check and does not call editor.updateHelix.
	/// </summary>
	private void  value_Leave(System.Object sender, System.EventArgs e)
	{
		if (!connectionDisplay.isEditing())
			return;
		// Skips the write when the selection changed after newCurrent last filled the boxes, so
		// old text does not land in another object's connection.
		if (editingObject != textFieldObject)
			return;

		updateFromTextFields();

		int connectionType = connectionDisplay.getConnectionType();
		Connection con = editingObject.getConnection(connectionType);
		
		connectionDisplay.setConnection(con,connectionType);
		connectionDisplay.boardCatchupNow();
	}
	private void  fixedLength_CheckedChanged(System.Object sender, System.EventArgs e)
	{
		// Ignores the change that newCurrent makes while filling the buttons.
		if (switchingConnection)
			return;
		if (!connectionDisplay.isEditing())
			return;

		// Sets the length type of the selected connection, redraws it in the diagram, then has the
		// editor recompute.
		int connectionType = connectionDisplay.getConnectionType();
		Connection con = editingObject.getConnection(connectionType);
		con.setLengthType(Connection.FIXED_LENGTH);
		connectionDisplay.setConnection(con,connectionType);
		connectionDisplay.boardCatchupNow();
		editor.updateHelix();
	}
	private void  minimumLength_CheckedChanged(System.Object sender, System.EventArgs e)
	{
		if (switchingConnection)
			return;
		if (!connectionDisplay.isEditing())
			return;
  
		int connectionType = connectionDisplay.getConnectionType();
		Connection con = editingObject.getConnection(connectionType);
		// The cast holds because newCurrent shows this button only for internal connections.
		InternalConnection ic = (InternalConnection)con;
		ic.setLengthType(Connection.MINIMUM_LENGTH);
		connectionDisplay.setConnection(con,connectionType);
		connectionDisplay.boardCatchupNow();
		editor.updateHelix();		
	}
	private void  preferredLength_CheckedChanged(System.Object sender, System.EventArgs e)
	{
		if (switchingConnection)
			return;
		if (!connectionDisplay.isEditing())
			return;
  
		int connectionType = connectionDisplay.getConnectionType();
		Connection con = editingObject.getConnection(connectionType);
		con.setLengthType(Connection.PREFERRED_LENGTH);
		connectionDisplay.setConnection(con,connectionType);
		connectionDisplay.boardCatchupNow();
		editor.updateHelix();
		
	}
	private void  value_TextChanged(System.Object sender, System.EventArgs e)
	{
		if (switchingConnection)
			return;
		if (! connectionDisplay.isEditing())
			return;
  
		int connectionType = connectionDisplay.getConnectionType();
		Connection con = editingObject.getConnection(connectionType);
  
		// Runs on every keystroke, writing both boxes into the connection and recomputing the
		// layout each time.
		updateFromTextFields();
		connectionDisplay.setConnection(con,connectionType);
		connectionDisplay.boardCatchupNow();
		editor.updateHelix();
	}
	private void  dragLock_CheckedChanged(System.Object sender, System.EventArgs e)
	{
		if (switchingConnection)
			return;
		if (! connectionDisplay.isEditing())
			return;
  
		int connectionType = connectionDisplay.getConnectionType();
		Connection con = editingObject.getConnection(connectionType);
  
		// The check box state is copied straight into the connection's lock flag.
		con.setLocked(dragLock.Checked);
		connectionDisplay.setConnection(con,connectionType);
		connectionDisplay.boardCatchupNow();
		editor.updateHelix();
	}
	private void  stretch_CheckedChanged(System.Object sender, System.EventArgs e)
	{
		if (switchingConnection)
			return;
		if (! connectionDisplay.isEditing())
			return;
  
		int connectionType = connectionDisplay.getConnectionType();
		Connection con = editingObject.getConnection(connectionType);
  
		con.setStretchy(stretch.Checked);
		connectionDisplay.setConnection(con,connectionType);
		connectionDisplay.boardCatchupNow();
		editor.updateHelix();
	}
	private void  flexibility_TextChanged(System.Object sender, System.EventArgs e)
	{
		if (switchingConnection)
			return;
		if (! connectionDisplay.isEditing())
			return;
  
		int connectionType = connectionDisplay.getConnectionType();
		Connection con = editingObject.getConnection(connectionType);
  
		// Same update as value_TextChanged: both boxes are written, not only flexibility.
		updateFromTextFields();
		connectionDisplay.setConnection(con,connectionType);
		connectionDisplay.boardCatchupNow();
		editor.updateHelix();
	}
	
	/// <summary>
	/// Object the text boxes were last filled from by newCurrent; value_Leave compares it with
	/// editingObject.
	/// </summary>
	[com.ms.vjsharp.cor.JavaFlags(0)]
	public ConnectedObject textFieldObject = null;
} // End ConnectionPanel

} // End drasalix.felix
