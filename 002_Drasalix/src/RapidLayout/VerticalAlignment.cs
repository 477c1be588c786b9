/*
 * Vertical alignment choices: top, bottom, centre, or justified across the height.
 */
namespace Drasalix.RapidLayout {
    public enum VerticalAlignment
    {
		TopAlign, BottomAlign, CenterAlign, Justify
	}
}
