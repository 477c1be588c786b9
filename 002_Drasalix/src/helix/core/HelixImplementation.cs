/*
 * Lets an implementation hand out the Helix instance it works with.
 */
namespace drasalix.helix.core {

	public interface HelixImplementation {
		Helix getHelix();
	}
}
