/*
 * Describes a laid-out element: its location, bounds and sizes, identity accessors, the wrapped
 * object, and a call to publish its size and location.
 */
namespace drasalix.helix
{
	using System.Drawing;

	public interface HelixObject {
        Rectangle Bounds { get; }

        Point Location { get; set; }

        Size MinimumSize { get; }

        Size PreferredSize { get; }

        Size Size { get; set; }

        string Type { get; }

        bool Visible { set; }

        string getName();

        string getId();

        object getObject();

        void publishSizeAndLocation();
    }
}
