/*
 * A horizontal guide whose `Top` and `Bottom` connections mirror the top and bottom external
 * connections of its proxy in the layout engine. The defaults, a stretchy preferred-length top and
 * a rigid preferred-length bottom, match the ones the engine gives a new horizontal bar. Each
 * getter pulls the engine's values first. Each setter stores the new object and pushes both
 * connections. Without a panel, both directions do nothing.
 */
using System.ComponentModel;
using Drasalix.RapidLayout.Converter;

namespace Drasalix.RapidLayout
{
    [TypeConverter(typeof(GuideTypeConverter))]
    public sealed class HorizontalGuide : Guide
    {
        private ExternalConnection top = new ExternalConnection(Constraint.SpringAndPreferredLength, Side.Top);
        private ExternalConnection bottom = new ExternalConnection(Constraint.PreferredLength, Side.Bottom);

        public HorizontalGuide()
            : base(Orientation.Horizontal)
        {
        }

        internal override void UpdateFromJavaHelixBar()
        {
            if (panel == null) return;

            drasalix.helix.core.ConnectedObject connectedObject = panel.GetHelix().getConnectedObject(GetGuideProxy());

            // Until the proxy has been pushed into the engine there is nothing to read, so the
            // local values stand.
            if (connectedObject == null) return;

            top.Update(panel, connectedObject, connectedObject.getExternalConnection(drasalix.helix.core.ExternalConnection.TOP));
            bottom.Update(panel, connectedObject, connectedObject.getExternalConnection(drasalix.helix.core.ExternalConnection.BOTTOM));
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
            top.SetConnectedObject(panel, connectedObject, connectedObject.getExternalConnection(drasalix.helix.core.ExternalConnection.TOP));
            bottom.SetConnectedObject(panel, connectedObject, connectedObject.getExternalConnection(drasalix.helix.core.ExternalConnection.BOTTOM));
        }

        [Category("Layout"),
        ]
        public ExternalConnection Top
        {
            get
            {
                UpdateFromJavaHelixBar();
                return top;
            }
            set
            {
                top = value;
                // The replacement object takes effect in the engine only if a panel is set.
                SetJavaHelixBarFromNetGuide();
            }
        }
        [Category("Layout"),
        ]
        public ExternalConnection Bottom
        {
            get
            {
                UpdateFromJavaHelixBar();
                return bottom;
            }
            set
            {
                bottom = value;
                SetJavaHelixBarFromNetGuide();
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
    }
}
