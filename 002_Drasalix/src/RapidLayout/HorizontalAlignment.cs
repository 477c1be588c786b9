/*
 * Horizontal alignment choices: left, right, centre, or justified across the width.
 */
namespace Drasalix.RapidLayout {
    public enum HorizontalAlignment
    {
		LeftAlign, RightAlign, CenterAlign, Justify
	}
}
