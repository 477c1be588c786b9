/*
 * Contract for objects that hand out a ControlBehavior on request.
 */
using System.Windows.Forms;
using Drasalix.RapidLayout;

namespace Drasalix.RapidLayout.Behavior
{
    public interface RapidLayoutControl
    {
        ControlBehavior GetRapidLayoutControlBehavior();
    }
}
