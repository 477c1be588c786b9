/*
 * Wraps one layout object, either a control or a bar, with six connections: left, right, top and
 * bottom external connections, and width and height internal ones. Constraints arrive as
 * `RapidLayoutConstraint` codes and are turned by `doApplyConstraint` into a connection's stretchy
 * flag, length type, length and flexibility. For an external side, `applyConstraint` also copies
 * the constraint to the neighbour's facing connection when that neighbour links back. The copy
 * goes through `applyExternalConstraintOneWay`, which does not mirror again. The shorter overloads
 * fill in a length of 10 and a stiffness of 1, and reject fixed-length kinds that need an explicit
 * length. `Dirty` and `clean` cover only the four external sides.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace drasalix.helix.core
{
    [Serializable]
    public class ConnectedObject
    {
        /// <summary>
        /// Re-exports the engine's side and direction codes so that callers can write
        /// `ConnectedObject.LEFT`.
        /// </summary>
        public const int LEFT = Helix.LEFT;
        public const int RIGHT = Helix.RIGHT;
        public const int TOP = Helix.TOP;
        public const int BOTTOM = Helix.BOTTOM;
        public const int WIDTH = Helix.WIDTH;
        public const int HEIGHT = Helix.HEIGHT;
        /// <summary>
        /// Set once in the constructor. `Name`, `Id`, `Type` and `getPreferredLength` for width and
        /// height all forward to it.
        /// </summary>
        private HelixObject object_Renamed;
        private ExternalConnection leftConnection;
        private ExternalConnection rightConnection;
        private ExternalConnection topConnection;
        private ExternalConnection bottomConnection;
        private InternalConnection widthConnection;
        private InternalConnection heightConnection;
        /// <summary>
        /// Written only through the write-only `Collapse` and read through `Collapsed`.
        /// </summary>
        internal bool collapsed;

        /// <summary>
        /// Must run before any constraint is applied, because `getConnection` returns these fields.
        /// </summary>
        private void InitBlock()
        {
            leftConnection = new ExternalConnection(ExternalConnection.LEFT, false);
            rightConnection = new ExternalConnection(ExternalConnection.RIGHT, true);
            topConnection = new ExternalConnection(ExternalConnection.TOP, false);
            bottomConnection = new ExternalConnection(ExternalConnection.BOTTOM, true);
            widthConnection = new InternalConnection(InternalConnection.WIDTH);
            heightConnection = new InternalConnection(InternalConnection.HEIGHT);
        }
        virtual public string Name
        {
            get
            {
                return object_Renamed.getName();
            }
        }
        virtual public string Id
        {
            get
            {
                return object_Renamed.getId();
            }
        }
        virtual public string Type
        {
            get
            {
                return object_Renamed.Type;
            }
        }
        virtual public HelixObject Object
        {
            get
            {
                return object_Renamed;
            }

        }
        public HelixObject getObject()
        {
            return object_Renamed;
        }
        virtual public bool Dirty
        {
            get
            {
                // Width and height connections are not counted.
                return leftConnection.Dirty || rightConnection.Dirty || topConnection.Dirty || bottomConnection.Dirty;
            }

        }
        virtual public bool Collapse
        {
            set
            {
                collapsed = value;
            }

        }
        virtual public bool Collapsed
        {
            get
            {
                return collapsed;
            }

        }

        /// <summary>
        /// Bars get zero width and height and stretchy sides, except the bottom of a horizontal bar
        /// and the right of a vertical one, which keep a fixed preferred length. Other objects start 10 from the left and top
        /// and take their preferred size.
        /// </summary>
        public ConnectedObject(HelixObject helixObject)
        {
            // Fills the six connection fields that the `applyConstraint` calls below write into.
            InitBlock();
            this.object_Renamed = helixObject;

            if (helixObject is HelixBar)
            {
                if (((HelixBar)helixObject).Orientation == HelixBar.HORIZONTAL)
                {
                    applyConstraint(ExternalConnection.RIGHT, RapidLayoutConstraint.SPRING_AND_PREFERRED_LENGTH);
                    applyConstraint(ExternalConnection.BOTTOM, RapidLayoutConstraint.PREFERRED_LENGTH);
                    applyConstraint(ExternalConnection.LEFT, RapidLayoutConstraint.SPRING_AND_PREFERRED_LENGTH);
                    applyConstraint(ExternalConnection.TOP, RapidLayoutConstraint.SPRING_AND_PREFERRED_LENGTH);
                }
                else
                {
                    applyConstraint(ExternalConnection.RIGHT, RapidLayoutConstraint.PREFERRED_LENGTH);
                    applyConstraint(ExternalConnection.BOTTOM, RapidLayoutConstraint.SPRING_AND_PREFERRED_LENGTH);
                    applyConstraint(ExternalConnection.LEFT, RapidLayoutConstraint.SPRING_AND_PREFERRED_LENGTH);
                    applyConstraint(ExternalConnection.TOP, RapidLayoutConstraint.SPRING_AND_PREFERRED_LENGTH);
                }
                // A bar has no extent of its own; only its external connections position it.
                applyConstraint(InternalConnection.WIDTH, RapidLayoutConstraint.ZERO_LENGTH);
                applyConstraint(InternalConnection.HEIGHT, RapidLayoutConstraint.ZERO_LENGTH);
            }
            else
            {
                applyConstraint(ExternalConnection.LEFT, RapidLayoutConstraint.FIXED_LENGTH, 10);
                applyConstraint(ExternalConnection.TOP, RapidLayoutConstraint.FIXED_LENGTH, 10);
                // This overload stores the placeholder length 10 in the width and height
                // connections, with the preferred-length type.
                applyConstraint(InternalConnection.WIDTH, RapidLayoutConstraint.PREFERRED_LENGTH);
                applyConstraint(InternalConnection.HEIGHT, RapidLayoutConstraint.PREFERRED_LENGTH);
            }
        }
        public virtual bool isBar()
        {
            return object_Renamed is HelixBar;
        }

        /// <summary>
        /// The cast throws unless `isBar()` is true.
        /// </summary>
        public virtual HelixBar getBar()
        {
            return (HelixBar)object_Renamed;
        }
        public virtual void applyConstraint(int conectionType, int constraint)
        {
            // Fixed kinds need a real length from the caller. Every other kind gets the
            // placeholder 10 and stiffness 1.
            if (constraint == RapidLayoutConstraint.SPRING_AND_FIXED_LENGTH || constraint == RapidLayoutConstraint.FIXED_LENGTH)
            {
                throw new HelixRuntimeException("Must supply length for fixed length");
            }
            applyConstraint(conectionType, constraint, 10);
        }

        public virtual void applyConstraint(int conectionType, int constraint, int length)
        {
            applyConstraint(conectionType, constraint, length, 1);
        }
		
        public virtual void applyConstraint(int sideOrDirection, int constraint, int length, int stiffness)
        {
            // Width and height have no neighbour, so they are never mirrored.
            bool is_height_or_width = (sideOrDirection == InternalConnection.HEIGHT || sideOrDirection == InternalConnection.WIDTH);

            // do the constraint on the "highest level"
            doApplyConstraint(sideOrDirection, constraint, length, stiffness);

            // Example: if this object's right side connects to B's left side and B's left side
            // connects back here, B's left side receives the same constraint, length and
            // stiffness.
            if (!is_height_or_width && isConnectionReversible(sideOrDirection))
            {
                ExternalConnection externalConnection = getExternalConnection(sideOrDirection);
                // The one-way call writes only the neighbour's connection, so the mirroring cannot
                // bounce back here.
                externalConnection.ConnectToObject.applyExternalConstraintOneWay(externalConnection.ConnectionSide, constraint, length, stiffness);
            }
        }

        /// <summary>
        /// Same as the two-argument form but with a caller-chosen stiffness; the length still
        /// defaults to 10.
        /// </summary>
        public virtual void applyConstraintWithStiffness(int sideOrDirection, int constraint, int stiffness)
        {
            if (constraint == RapidLayoutConstraint.SPRING_AND_FIXED_LENGTH || constraint == RapidLayoutConstraint.FIXED_LENGTH)
            {
                throw new HelixRuntimeException("Must supply length for fixed length");
            }
            applyConstraint(sideOrDirection, constraint, 10, stiffness);
        }

        public virtual void applyExternalConstraintOneWay(int side, int constraint)
        {
            if (constraint == RapidLayoutConstraint.SPRING_AND_FIXED_LENGTH || constraint == RapidLayoutConstraint.FIXED_LENGTH)
            {
                throw new HelixRuntimeException("Must supply length for fixed length");
            }
            applyExternalConstraintOneWay(side, constraint, 10);
        }

        public virtual void applyExternalConstraintOneWay(int side, int constraint, int length)
        {
            applyExternalConstraintOneWay(side, constraint, length, 1);
        }
        /// <summary>
        /// Updates only this object's connection. The code goes straight to `getConnection`, so
        /// width and height are accepted here too.
        /// </summary>
        public virtual void applyExternalConstraintOneWay(int side, int constraint, int length, int stiffness)
        {
            doApplyConstraint(side, constraint, length, stiffness);
        }
        /// <summary>
        /// Changes only the flexibility; length, length type and stretchiness are kept. Unknown
        /// codes throw.
        /// </summary>
        public void applyFlexibility(int connectionType, int flexiblity)
        {
            Connection connection = getConnection(connectionType);
            connection.Flexibility = flexiblity;
        }
        public void clean()
        {
            leftConnection.clean();
            rightConnection.clean();
            topConnection.clean();
            bottomConnection.clean();
        }

        private void doApplyConstraint(int sideOrDirection, int constraint, int length, int flexibility)
        {
            Connection connection = getConnection(sideOrDirection);
            // Length and flexibility are written before the switch, so every case, including
            // `DEFAULT`, overwrites them. Example: (WIDTH, PREFERRED_LENGTH, 10, 1) gives length
            // 10, flexibility 1, not stretchy, preferred type.
            connection.Length = length;
            connection.Flexibility = flexibility;

            switch (constraint)
            {
                case RapidLayoutConstraint.SPRING_ONLY:
                    // The control is spring.
                    connection.setStretchy(true);
                    connection.LengthType = Connection.FIXED_LENGTH;
                    // Whatever length was passed is replaced by 0.
                    connection.Length = 0;
                    break;
                case RapidLayoutConstraint.SPRING_AND_MINIMUM_LENGTH:
                    // The control is spring and also has a minimum length.
                    connection.setStretchy(true);
                    connection.LengthType = Connection.MINIMUM_LENGTH;
                    break;
                case RapidLayoutConstraint.SPRING_AND_PREFERRED_LENGTH:
                    // The control is spring and also has a preferred length.
                    connection.setStretchy(true);
                    connection.LengthType = Connection.PREFERRED_LENGTH;
                    break;
                case RapidLayoutConstraint.SPRING_AND_FIXED_LENGTH:
                    // The control is spring but also has a fixed length.
                    connection.setStretchy(true);
                    connection.LengthType = Connection.FIXED_LENGTH;
                    break;
                case RapidLayoutConstraint.PREFERRED_LENGTH:
                    // The control has a fixed preferred length.
                    connection.setStretchy(false);
                    connection.LengthType = Connection.PREFERRED_LENGTH;
                    break;
                case RapidLayoutConstraint.MINIMUM_LENGTH:
                    // The control has a fixed minimum length.
                    connection.setStretchy(false);
                    connection.LengthType = Connection.MINIMUM_LENGTH;
                    break;
                case RapidLayoutConstraint.ZERO_LENGTH:
                    // The control has a length which must be zero.
                    connection.setStretchy(false);
                    connection.LengthType = Connection.FIXED_LENGTH;
                    // Whatever length was passed is replaced by 0.
                    connection.Length = 0;
                    break;
                case RapidLayoutConstraint.FIXED_LENGTH:
                    // The control has a length which must be the supplied length.
                    connection.setStretchy(false);
                    connection.LengthType = Connection.FIXED_LENGTH;
                    break;
                // The stretchy flag and length type keep their earlier values; only the length and
                // flexibility written above change.
                case RapidLayoutConstraint.DEFAULT:
                    // The control keeps its default characteristic.
                    break;
                default:
                    // By the time this throws, the connection already holds the new length and
                    // flexibility.
                    throw new HelixRuntimeException("Unknown constraint type");
            }
        }
		
        /// <summary>
        /// Side and direction codes share one switch, so all six codes must be distinct constants.
        /// An unknown code throws instead of returning null.
        /// </summary>
        public virtual Connection getConnection(int connectionType)
        {
            switch (connectionType)
            {
                case ExternalConnection.LEFT:
                    return leftConnection;
                case ExternalConnection.RIGHT:
                    return rightConnection;
                case ExternalConnection.TOP:
                    return topConnection;
                case ExternalConnection.BOTTOM:
                    return bottomConnection;
                case InternalConnection.WIDTH:
                    return widthConnection;
                case InternalConnection.HEIGHT:
                    return heightConnection;
            }
            throw new HelixRuntimeException("Invalid enumeration");
        }
        /// <summary>
        /// External sides ask `Preferred` for the gap to the neighbour on that side. Width and
        /// height come straight from the wrapped object's preferred size.
        /// </summary>
        public virtual int getPreferredLength(int connectionType)
        {
            switch (connectionType)
            {
                case ExternalConnection.LEFT:
                    return Preferred.getPreferredLength(this, getExternalConnection(connectionType).ConnectToObject, ExternalConnection.LEFT);
                case ExternalConnection.RIGHT:
                    return Preferred.getPreferredLength(this, getExternalConnection(connectionType).ConnectToObject, ExternalConnection.RIGHT);
                case ExternalConnection.TOP:
                    return Preferred.getPreferredLength(this, getExternalConnection(connectionType).ConnectToObject, ExternalConnection.TOP);
                case ExternalConnection.BOTTOM:
                    return Preferred.getPreferredLength(this, getExternalConnection(connectionType).ConnectToObject, ExternalConnection.BOTTOM);
                case InternalConnection.WIDTH:
                    return Object.PreferredSize.Width;
                case InternalConnection.HEIGHT:
                    return Object.PreferredSize.Height;
            }
            throw new HelixRuntimeException("Invalid enumeration");
        }
        /// <summary>
        /// Accepts only the four sides; width or height throws.
        /// </summary>
        public virtual ExternalConnection getExternalConnection(int side)
        {
            switch (side)
            {
                case ExternalConnection.LEFT:
                    return leftConnection;
                case ExternalConnection.RIGHT:
                    return rightConnection;
                case ExternalConnection.TOP:
                    return topConnection;
                case ExternalConnection.BOTTOM:
                    return bottomConnection;
            }
            throw new HelixRuntimeException("Invalid enumeration");
        }
        /// <summary>
        /// Accepts only width and height; a side code throws.
        /// </summary>
        public virtual InternalConnection getInternalConnection(int direction)
        {
            switch (direction)
            {
                case InternalConnection.WIDTH:
                    return widthConnection;
                case InternalConnection.HEIGHT:
                    return heightConnection;
            }
            throw new HelixRuntimeException("Invalid enumeration");
        }
        /// <summary>
        /// Example: this object's bottom points at B with connection side TOP, and B's top points
        /// back here, so the connection is reversible. If B's top points elsewhere, it is not.
        /// </summary>
        public virtual bool isConnectionReversible(int side)
        {
            ExternalConnection externalConnection = getExternalConnection(side);

            // The connection is reversible if the connected object has an external connection
            // that is connected back to this object.
            if (externalConnection.ConnectToObject != null)
            {
                ExternalConnection c = externalConnection.ConnectToObject.getExternalConnection(externalConnection.ConnectionSide);
                if (c.ConnectToObject == this) return true;
            }
            // Also reached when the side has no connected object.
            return false;

        }
    }
}
