/*
 * Holds a palette of 17 named colors in static arrays. The static constructor creates the arrays,
 * then makes one instance whose constructor fills each slot through add. add uses a color stored
 * in UserSettings under the slot's name when there is one, and otherwise the built-in default; it
 * also records the name-to-index mapping. setColor replaces a color by name, writes it to the
 * settings and saves right away. The public accessors index straight into the array.
 */
namespace drasalix.felix {
	public class Colors {
		private const int SELECTED = 0;
		private const int PREFERRED = 1;
		private const int MINIMUM = 2;
		private const int NORMAL = 3;
		private const int LOOSE = 4;
		private const int DRAG = 5;
		private const int ONE_WAY = 6;
		private const int JUSTIFY = 7;
		private const int ERROR = 8;
		private const int WARNING = 9;
		private const int BAR = 10;
		private const int OUTLINE = 11;
		private const int HANDLE = 12;
		private const int BACKGROUND = 13;
		private const int EDGE = 14;
		private const int WHITE = 15;
		private const int BLACK = 16;
		private const int NUMBER_OF_COLORS = 17;
		/// <summary>
		/// Indexed by the private constants 0 to 16. getColor and getName throw
		/// IndexOutOfRangeException for any other index.
		/// </summary>
		private static readonly drasalix.chess.graphics.CColor[] colors;
		private static readonly System.String[] names;
		/// <summary>
		/// Maps each color name to its slot index, for setColor.
		/// </summary>
		private static readonly System.Collections.Hashtable map;
		private static readonly drasalix.util.UserSettings settings;
		/// <summary>
		/// The instance constructor fills the static arrays; the instance itself has no fields of
		/// its own.
		/// </summary>
		private static readonly Colors colorsStartup;
		public static drasalix.chess.graphics.CColor selected() {
			return colors[SELECTED];
		}
		public static drasalix.chess.graphics.CColor preferred() {
			return colors[PREFERRED];
		}
		public static drasalix.chess.graphics.CColor minimum() {
			return colors[MINIMUM];
		}
		public static drasalix.chess.graphics.CColor normal() {
			return colors[NORMAL];
		}
		public static drasalix.chess.graphics.CColor loose() {
			return colors[LOOSE];
		}
		public static drasalix.chess.graphics.CColor drag() {
			return colors[DRAG];
		}
		public static drasalix.chess.graphics.CColor oneWay() {
			return colors[ONE_WAY];
		}
		public static drasalix.chess.graphics.CColor justify() {
			return colors[JUSTIFY];
		}
		public static drasalix.chess.graphics.CColor error() {
			return colors[ERROR];
		}
		public static drasalix.chess.graphics.CColor warning() {
			return colors[WARNING];
		}
		public static drasalix.chess.graphics.CColor bar() {
			return colors[BAR];
		}
		public static drasalix.chess.graphics.CColor black() {
			return colors[BLACK];
		}
		public static drasalix.chess.graphics.CColor white() {
			return colors[WHITE];
		}
		public static drasalix.chess.graphics.CColor outline() {
			return colors[OUTLINE];
		}
		public static drasalix.chess.graphics.CColor handle() {
			return colors[HANDLE];
		}
		public static drasalix.chess.graphics.CColor background() {
			return colors[BACKGROUND];
		}
		public static drasalix.chess.graphics.CColor edge() {
			return colors[EDGE];
		}
		private void add(int index, System.String name, drasalix.chess.graphics.CColor color) {
			// A color saved in the user settings under this name takes the place of the default
			// passed in.
			drasalix.chess.graphics.CColor setting = settings.getColor(name);
			if (setting != null)
				color = setting;
			map[name] = index;
			colors[index] = color;
			names[index] = name;
		}
		public static int getNumberOfColors() {
			return NUMBER_OF_COLORS;
		}
		public static drasalix.chess.graphics.CColor getColor(int index) {
			return colors[index];
		}
		public static System.String getName(int index) {
			return names[index];
		}
		public static void setColor(System.String name, drasalix.chess.graphics.CColor color) {
			// A name that was never added gives null from the Hashtable, and unboxing that to int
			// throws NullReferenceException.
			int index = (int) map[name];
			colors[index] = color;
			settings.setColor(name, color);
			// Saves on every call, so each color change is written to storage right away.
			settings.save();
		}
		public Colors():
			base() {
			add(SELECTED, "Selected", new drasalix.chess.graphics.CColor(94, 192, 164));
			add(PREFERRED, "Preferred", new drasalix.chess.graphics.CColor(48, 66, 49));
			add(MINIMUM, "Minimum", new drasalix.chess.graphics.CColor(48, 66, 49));
			add(NORMAL, "Normal", new drasalix.chess.graphics.CColor(48, 66, 49));
			add(LOOSE, "Loose", new drasalix.chess.graphics.CColor(160, 124, 14));
			add(DRAG, "Drag", new drasalix.chess.graphics.CColor(128, 0, 255));
			add(ONE_WAY, "One Way", new drasalix.chess.graphics.CColor(48, 66, 49));
			add(JUSTIFY, "Justify", new drasalix.chess.graphics.CColor(171, 28, 181));
			add(ERROR, "Error", new drasalix.chess.graphics.CColor(198, 19, 19));
			add(WARNING, "Warning", new drasalix.chess.graphics.CColor(226, 226, 12));
			add(BAR, "Bar", new drasalix.chess.graphics.CColor(28, 28, 28));
			drasalix.chess.graphics.CColor gray = new drasalix.chess.graphics.CColor(200, 200, 200);
			add(OUTLINE, "Outline", drasalix.chess.graphics.CColor.black);
			// The handle color is a darker shade of the same gray used for the background.
			add(HANDLE, "Handle", gray.darker());
			add(BACKGROUND, "Background", gray);
			add(EDGE, "Edge", new drasalix.chess.graphics.CColor(228, 229, 223));
			add(BLACK, "Black", new drasalix.chess.graphics.CColor(0, 0, 0));
			add(WHITE, "White", new drasalix.chess.graphics.CColor(255, 255, 255));
		}
		static Colors() {
			{
				// The arrays, map and settings must exist before new Colors() runs, because add
				// writes into them and reads the settings.
				colors = new drasalix.chess.graphics.CColor[NUMBER_OF_COLORS];
				names = new System.String[NUMBER_OF_COLORS];
				map = new System.Collections.Hashtable();
				settings = drasalix.util.UserSettings.getInstance();
				colorsStartup = new Colors();
			}
		}
	}// Colors

}
