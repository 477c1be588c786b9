/*
 * The two layout axes: horizontal and vertical, in that order.
 */
namespace Drasalix.RapidLayout {
    public enum Orientation
    {
		Horizontal, Vertical
	}
}
