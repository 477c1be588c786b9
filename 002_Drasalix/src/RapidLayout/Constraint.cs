/*
 * Numbered length constraints: fixed, preferred, minimum, spring, and spring combined with each.
 */
namespace Drasalix.RapidLayout {

	public enum Constraint {
		FixedLength      = 0, 
		PreferredLength  = 1,
		MinimumLength    = 2,
		Spring           = 3,
		SpringAndFixedLength = 4,
		SpringAndPreferredLength = 5,
		SpringAndMinimumLength = 6
	}
}
