/*
 * Treats group boxes as always taking their preferred width and height. The control's own
 * `AutoSize` settings are left untouched, and the preferred width is widened so the caption text
 * fits with 20 pixels of padding.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Drasalix.RapidLayout.Behavior
{
    public class GroupBoxBehavior : ControlBehavior
    {
        public override void SetupControl(Control control)
        {
            return;
        }
        public override Constraint GetDefaultWidthConstraint(Control control)
        {
            return Constraint.PreferredLength;
        }

        public override Constraint GetDefaultHeightConstraint(Control control)
        {
            return Constraint.PreferredLength;
        }
        public override Size GetPreferredSize(Control control)
        {
            SizeF sizeF;
            using (Graphics graphics = control.CreateGraphics())
                sizeF = graphics.MeasureString(control.Text.Length > 0 ? control.Text : "Hg", control.Font);
            Size size = control.PreferredSize;
            // Example: a caption measuring 50.2 wide gives (int)70.2 + 0.99 = 71. If the base
            // preferred width is under 10, the height is set to 30.
            if (size.Width < 10) return new Size((int)(sizeF.Width + 20.99), 30);
            return new Size(control.PreferredSize.Width > sizeF.Width + 20 ? control.PreferredSize.Width : (int)(sizeF.Width + 20.99), control.PreferredSize.Height);
        }
    }
}
