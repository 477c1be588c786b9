using drasalix.helix.core;
namespace drasalix.helix.net {
    using System.Drawing;
    using System.Windows.Forms;
    using drasalix.helix;

    using Size = System.Drawing.Size;

    /// <summary>
    /// Thin Windows Forms front end over the base layout: each call wraps the Control in a new
    /// HComponent and hands it to the inherited helix or builder, so lookups rely on HComponent
    /// comparing by the wrapped control, not by wrapper instance.
    /// </summary>
    public class HelixNetLayout : HelixLayout {
        /// <summary>
		/// is the layout manager currently performing a layout.
		/// </summary>
		public bool isLayingOut() {
            return helix.LayingOut;
        }

        /// <summary>
        /// gets the layout manager's preferred size according to its
        /// preferred constraints.
        /// </summary>
        public Size getPreferredSize() {
            return helix.getPreferredSize();
        }

		/// <summary>
		/// gets the layout manager's minimum size according to its 
		/// minimum constraints.
		/// </summary>
		public virtual Size getMinimumSize() {
            return helix.MinimumSize;
        }

		/// <summary>
        /// creates a new HelixNetLayout layout manager instance.
		/// </summary>
		public HelixNetLayout() {
        }

		/// <summary>
		/// Adds a component to a container using this layout manager.
		/// </summary>
		/// <param name="control"></param>
        public virtual void add(Control control) {
            addLayoutComponent(control, null);
        }

		/// <summary>
		/// lays out a container and all the constituent components in that
		/// container according to this layout manager's constraints.
		/// </summary>
		/// <param name="control"></param>
        public virtual void layoutContainer(Control control) {
            // DisplayRectangle is used rather than Size so that padding and scroll offsets of
            // the container are excluded from the area the helix fills.
            int width = control.DisplayRectangle.Width;

            int height = control.DisplayRectangle.Height;

            // The helix is always laid out to the container's current display area, so a container
            // with zero width or height is passed through unchanged.
            Size size = new Size(width, height);
            helix.layout(size);
        }

		/// <summary>
		/// adds a component to this layout manager's layout with the specified
		/// constraints.
		/// </summary>
		/// <param name="control"></param>
		/// <param name="constraints">
		/// any valid <code>RapidLayoutConstraints</code> object.
		/// </param>
        public virtual void addLayoutComponent(Control control, object constraints) {

            // The wrapper is created before the replacing check because that check compares
            // against a wrapper, so it relies on HComponent equality rather than reference
            // identity.
            HComponent w = new HComponent(control);

            // A control currently being swapped in by the base layout is already known to the
            // helix; adding it again would register it twice.
            if (w.Equals(replacing)) {
                return;
            }

            helix.add(new HelixComponent(w));

            // Constraints of any other type, and null, are ignored silently; the control is still
            // added with no constraints.
            if (constraints != null) {
                if (constraints is RapidLayoutConstraints) {
                    // Constraints are applied only after the component is added, since the builder
                    // needs the connected object to exist.
                    constrain(w, (RapidLayoutConstraints) constraints);
                }
            }
        }

		/// <summary>
		/// adds a component to this layout manager's layout.
		/// <p>
		/// <code>name</code> is <i>not</i> spatial or geometric, despite missleading appearance.
		/// It's just a name.
		/// </summary>
		/// <param name="name"></param>
		/// <param name="control"></param>
        public virtual void addLayoutComponent(string name, Control control) {
            // Same replacing guard as the other overload, so both entry points add a control at
            // most once during a replacement.
            HComponent w = new HComponent(control);

            if (w.Equals(replacing)) {
                return;
            }

            helix.add(new HelixComponent(w));

            // There's no special constraints on these, in spite of the suspicious
            // 'constraints' parameter to this interface method's overloaded cousin.
        }

		/// <summary>
		/// chains control horizontally with chainToComponent.
		/// </summary>
		/// <param name="control"></param>
		/// <param name="chainToComponent"></param>
        public virtual void chainHorizontal(Control control, Control chainToComponent) {
            HComponent component = new HComponent(control);
            builder.chainHorizontal(component, chainToComponent);
        }

		/// <summary>
		/// chains control vertically with chainToComponent.
		/// </summary>
		/// <param name="control"></param>
		/// <param name="chainToComponent"></param>
        public virtual void chainVertical(Control control, Control chainToComponent) {
            HComponent component = new HComponent(control);
            builder.chainVertical(component, chainToComponent);
        }

		/// <summary>
		/// connects control1 with control2 by their contact edges, via side1 of
		/// control 1 with side 2 of control 2.
		/// </summary>
		/// <param name="control1"></param>
		/// <param name="side1"></param>
		/// <param name="control2"></param>
		/// <param name="side2"></param>
        public virtual void connect(Control control1, int side1, Control control2, int side2) {
            HComponent o1 = new HComponent(control1);
            HComponent o2 = new HComponent(control2);
            builder.connect(o1, side1, o2, side2);
        }

		/// <summary>
		/// connects control1 with control2 by their contact edges, via side1 of
		/// control 1 with side 2 of control 2, with a constraint.
		/// </summary>
		/// <param name="control1"></param>
		/// <param name="side1"></param>
		/// <param name="control2"></param>
		/// <param name="side2"></param>
		/// <param name="constraint"></param>
        public virtual void connect(Control control1, int side1, Control control2, int side2, int constraint) {
            HComponent o1 = new HComponent(control1);
            HComponent o2 = new HComponent(control2);
            builder.connect(o1, side1, o2, side2, constraint);
        }

		/// <summary>
		/// connects a control to a bar (a wall).
		/// </summary>
		/// <param name="control"></param>
		/// <param name="side"></param>
		/// <param name="bar"></param>
        public virtual void connect(Control control, int side, HelixBar bar) {
            HComponent o1 = new HComponent(control);
            // A wall is always joined one way, from the control's side to the wall's opposite
            // side, so the wall never moves to follow the control.
            builder.connectOneWay(o1, side, bar, Helix.opposite(side));
        }

		/// <summary>
		/// connects control1 with control2 by their contact edges, via side1 of
		/// control 1 with side 2 of control 2 one-way only.
		/// </summary>
		/// <param name="control1"></param>
		/// <param name="side1"></param>
		/// <param name="control2"></param>
		/// <param name="side2"></param>
        public virtual void connectOneWay(Control control1, int side1, Control control2, int side2) {
            HComponent o1 = new HComponent(control1);
            HComponent o2 = new HComponent(control2);
            builder.connectOneWay(o1, side1, o2, side2);
        }

		/// <summary>
		/// constrains a control with specified constraint on specified connection
		/// type.
		/// </summary>
		/// <param name="control"></param>
		/// <param name="connectionType"></param>
		/// <param name="constraint"></param>
        public virtual void constrain(Control control, int connectionType, int constraint) {
            HComponent component = new HComponent(control);
            builder.constrain(component, connectionType, constraint);
        }

		/// <summary>
		/// constrains a control with specified set of constraints.
		/// </summary>
		/// <param name="control"></param>
		/// <param name="constraints"></param>
        public virtual void constrain(Control control, RapidLayoutConstraints constraints) {
            HComponent component = new HComponent(control);
            builder.constrain(component, constraints);
        }

		/// <summary>
		/// makes a connection rigidly with a fixed length.
		/// </summary>
		/// <param name="control"></param>
		/// <param name="connectionType"></param>
		/// <param name="length"></param>
        public virtual void fix(Control control, int connectionType, int length) {
            HComponent component = new HComponent(control);
            builder.fix(component, connectionType, length);
        }

		/// <summary>
		/// gets a helix object container by control.
		/// </summary>
		/// <param name="control"></param>
		/// <returns></returns>
        public virtual ConnectedObject getConnectedObject(Control control) {
            HComponent component = new HComponent(control);
            return helix.getConnectedObject(component);
        }

		/// <summary>
		/// gets a helix connection for a helixed control on side.
		/// </summary>
		/// <param name="control"></param>
		/// <param name="side"></param>
		/// <returns></returns>
        public virtual ExternalConnection getExternalConnection(Control control, int side) {
            HComponent component = new HComponent(control);
            return helix.getExternalConnection(component, side);
        }

		/// <summary>
		/// imposes a minimum constraint on a connection's length.
		/// </summary>
		/// <param name="control"></param>
		/// <param name="connectionType"></param>
        public virtual void minimum(Control control, int connectionType) {
            HComponent component = new HComponent(control);
            builder.minimum(component, connectionType);
        }

		/// <summary>
		/// imposes a preferred constraint on a connection's length.
		/// </summary>
		/// <param name="control"></param>
		/// <param name="connectionType"></param>
        public virtual void preferred(Control control, int connectionType) {
            HComponent component = new HComponent(control);
            builder.preferred(component, connectionType);
        }

		/// <summary>
		/// removes a control from this layout manager's layout.
		/// </summary>
		/// <param name="control"></param>
        public virtual void removeLayoutComponent(Control control) {
            // The lookup goes through the wrapped control, so removing a control that was never
            // added passes whatever getConnectedObject returns for an unknown object to remove.
            HComponent component = new HComponent(control);
            helix.remove(helix.getConnectedObject(component));
        }

		/// <summary>
		/// sets the flexibility on the connection of a control along the
		/// specified connection type.
		/// </summary>
		/// <param name="control"></param>
		/// <param name="connectionType"></param>
		/// <param name="flexibility"></param>
        public virtual void setFlexibility(Control control, int connectionType, int flexibility) {
            HComponent component = new HComponent(control);
            builder.setFlexibility(component, connectionType, flexibility);
        }

		/// <summary>
		/// make a control's connection along specified connection type behave as a
		/// spring.
		/// </summary>
		/// <param name="control"></param>
		/// <param name="connectionType"></param>
        public virtual void spring(Control control, int connectionType) {
            HComponent component = new HComponent(control);
            builder.spring(component, connectionType);
        }

		/// <summary>
		/// invokes a spring and fixed length constraint on a connection type for a given control.
		/// </summary>
		/// <param name="control"></param>
		/// <param name="connectionType"></param>
		/// <param name="length"></param>
        public virtual void springAndFix(Control control, int connectionType, int length) {
            HComponent component = new HComponent(control);
            builder.springAndFix(component, connectionType, length);
        }

		/// <summary>
		/// invokes a spring and minimum constraint on a connection type for a given control.
		/// </summary>
		/// <param name="control"></param>
		/// <param name="connectionType"></param>
        public virtual void springAndMinimum(Control control, int connectionType) {
            HComponent component = new HComponent(control);
            builder.springAndMinimum(component, connectionType);
        }

		/// <summary>
		/// invokes a spring and preferred length constraint on a connection type for a given control.
		/// </summary>
		/// <param name="control"></param>
		/// <param name="connectionType"></param>
        public virtual void springAndPreferred(Control control, int connectionType) {
            HComponent component = new HComponent(control);
            builder.springAndPreferred(component, connectionType);
        }
    }
}
