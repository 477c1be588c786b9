/*
 * The four edges of a rectangle: left, right, top and bottom.
 */
namespace Drasalix.RapidLayout {
    public enum Side
    {
		Left, Right, Top, Bottom
	}
}
