/*
 * Makes text boxes default to fixed width and height, whatever their `AutoSize` setting;
 * everything else comes from the base behaviour.
 */
using System.Windows.Forms;

namespace Drasalix.RapidLayout.Behavior
{
    public class TextBoxBehavior : ControlBehavior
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
