/*
 * Abstract base for layout guides. Each guide owns a `GuideProxy` that stands for it in the layout
 * engine. Subclasses move their connection settings to and from the engine through the two
 * abstract methods. The panel stays null until `SetPanel` is called, and `Distance` reads straight
 * from the proxy.
 */
using System.ComponentModel;
using Drasalix.RapidLayout.Converter;

namespace Drasalix.RapidLayout
{
    [ToolboxItem(false)]
    [System.ComponentModel.DesignerCategory("code")]
    public abstract class Guide : Component
    {
        private Orientation orientation;
        protected RapidLayoutPanel panel;

        private GuideProxy guideProxy;


        protected Guide(Orientation orientation)
        {
            // `Horizontal` maps to the engine's horizontal bar; any other orientation maps to
            // vertical.
            guideProxy = new GuideProxy(this, orientation == Orientation.Horizontal ? drasalix.helix.HelixBar.HORIZONTAL : drasalix.helix.HelixBar.VERTICAL);
            this.orientation = orientation;
        }

        internal abstract void UpdateFromJavaHelixBar();
        internal abstract void SetJavaHelixBarFromNetGuide();

        internal void SetPanel(RapidLayoutPanel panel)
        {
            this.panel = panel;
        }

        public int Distance
        {
            get
            {
                return guideProxy.getDistance();
            }
        }

        internal RapidLayoutPanel GetPanel()
        {
            return panel;
        }

        internal GuideProxy GetGuideProxy()
        {
            return guideProxy;
        }
    }
}
