/*
 * A HelixBar built for a direction that holds a Guide and hands it back through getGuide.
 */
using drasalix.helix;

namespace Drasalix.RapidLayout {
    public class GuideProxy : HelixBar {
		
		// Fields
		
		private Guide guide;
		
		// Constructor
		
		public GuideProxy(Guide guide, int direction) : base(direction) {
			
			this.guide = guide;
			
		}

        // Methods

        public Guide getGuide() {
			return guide;
		}
	}
}
