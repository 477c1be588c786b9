/*
 * A vertical guide whose `Left` and `Right` connections mirror the left and right external
 * connections of its proxy in the layout engine. The defaults, a stretchy preferred-length left
 * and a rigid preferred-length right, match the ones the engine gives a new vertical bar. Each
 * getter pulls the engine's values first. Each setter stores the new object and pushes both
 * connections. Without a panel, both directions do nothing.
 */
using System.ComponentModel;
using Drasalix.RapidLayout;
using Drasalix.RapidLayout.Converter;


namespace Drasalix.RapidLayout
{
    [ToolboxItem(false)]
    [TypeConverter(typeof(GuideTypeConverter))]
    public sealed class VerticalGuide : Guide
    {
        private ExternalConnection left = new ExternalConnection(Constraint.SpringAndPreferredLength, Side.Left);
        private ExternalConnection right = new ExternalConnection(Constraint.PreferredLength, Side.Right);

        public VerticalGuide()
            : base(Orientation.Vertical)
        {
        }

        internal override void UpdateFromJavaHelixBar()
        {
            if (panel == null) return;

            drasalix.helix.core.ConnectedObject connectedObject = panel.GetHelix().getConnectedObject(GetGuideProxy());

            // Until the proxy has been pushed into the engine there is nothing to read, so the
            // local values stand.
            if (connectedObject == null) return;

            left.Update(panel, connectedObject, connectedObject.getExternalConnection(drasalix.helix.core.ExternalConnection.LEFT));
            right.Update(panel, connectedObject, connectedObject.getExternalConnection(drasalix.helix.core.ExternalConnection.RIGHT));
        }

        internal override void SetJavaHelixBarFromNetGuide()
        {
            if (panel == null) return;

            drasalix.helix.core.ConnectedObject connectedObject = panel.GetHelix().getConnectedObject(GetGuideProxy());

            if (connectedObject == null)
            {
                // The first push registers the proxy with the engine, creating its connected
                // object.
                panel.GetHelix().add(GetGuideProxy());
                connectedObject = panel.GetHelix().getConnectedObject(GetGuideProxy());
            }
            // Both sides are written on every push, not just the one whose setter ran.
            left.SetConnectedObject(panel, connectedObject, connectedObject.getExternalConnection(drasalix.helix.core.ExternalConnection.LEFT));
            right.SetConnectedObject(panel, connectedObject, connectedObject.getExternalConnection(drasalix.helix.core.ExternalConnection.RIGHT));
        }

        [Category("Layout"),
        ]
        public ExternalConnection Left
        {
            get
            {
                UpdateFromJavaHelixBar();
                return left;
            }
            set
            {
                left = value;
                // The replacement object takes effect in the engine only if a panel is set.
                SetJavaHelixBarFromNetGuide();
            }
        }
        [Category("Layout"),
        ]
        public ExternalConnection Right
        {
            get
            {
                UpdateFromJavaHelixBar();
                return right;
            }
            set
            {
                right = value;
                SetJavaHelixBarFromNetGuide();
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
    }
}
