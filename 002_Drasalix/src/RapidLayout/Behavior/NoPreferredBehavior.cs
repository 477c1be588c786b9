using System.Windows.Forms;

namespace Drasalix.RapidLayout.Behavior
{
    /// <summary>
    /// For controls whose PreferredSize only echoes their Size, so they have no size of their own:
    /// they keep a fixed width and height.
    /// </summary>
    public class NoPreferredBehavior : ControlBehavior
    {
        public override Constraint GetDefaultWidthConstraint(Control control)
        {
            return Constraint.FixedLength;
        }

        public override Constraint GetDefaultHeightConstraint(Control control)
        {
            return Constraint.FixedLength;
        }
    }
}
