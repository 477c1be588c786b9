/*
 * A mouse event record with an id from MOUSE_FIRST to MOUSE_LAST, modifiers, a position, a click
 * count and a popup flag. The position can be changed through translatePoint, which locks the
 * instance, as getPoint does.
 */
#region

using System.Runtime.CompilerServices;
using jclass = com.ms.vjsharp.lang;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using drasalix;
using drasalix.chess;
using drasalix.chess.graphics;
using drasalix.chess.geom;

#endregion

namespace drasalix.chess.mouse {
	public class MouseEvent {
		/// <summary>
		/// The ids run from 500 to 506, with CLICKED equal to FIRST and DRAGGED equal to LAST.
		/// </summary>
		public const int MOUSE_FIRST = 500;
		public const int MOUSE_LAST = 506;
		public const int MOUSE_CLICKED = 500;
		public const int MOUSE_PRESSED = 501;
		public const int MOUSE_RELEASED = 502;
		public const int MOUSE_MOVED = 503;
		public const int MOUSE_ENTERED = 504;
		public const int MOUSE_EXITED = 505;
		public const int MOUSE_DRAGGED = 506;
		public int x;
		public int y;
		public int clickCount;
		public bool popupTrigger;
		private const long serialVersionUID = -991214153494842848L;
		private int modifiers;
		private int id;


		public MouseEvent(int id, int modifiers, int x, int y, int clickCount, bool popupTrigger) {
			this.popupTrigger = false;
			this.id = id;
			this.modifiers = modifiers;
			this.x = x;
			this.y = y;
			this.clickCount = clickCount;
			this.popupTrigger = popupTrigger;
		}

		public virtual int getX() {
			return x;
		}


		public virtual int getY() {
			return y;
		}

		public virtual java.awt.Point getPoint() {
			lock (this) {
				return new java.awt.Point(x, y);
			}
		}


		/// <summary>
		/// Offsets the position in place: (10, 20) moved by (5, -3) becomes (15, 17).
		/// </summary>
		public virtual void translatePoint(int x, int y) {
			lock (this) {
				this.x += x;
				this.y += y;
			}
		}


		public virtual int getClickCount() {
			return clickCount;
		}

		public virtual bool isPopupTrigger() {
			return popupTrigger;
		}


		/// <summary>
		/// Builds a string from the id's name, the position and the click count. For example,
		/// MOUSE_PRESSED at (3, 4) with one click gives "MOUSE_PRESSED,(3,4),clickCount=1", and an
		/// id outside the list gives "unknown type". Modifiers are not included.
		/// </summary>
		public virtual string paramString() {
			string typeName;

			switch (id) {
				case MOUSE_PRESSED:
					typeName = "MOUSE_PRESSED";

					break;

				case MOUSE_RELEASED:
					typeName = "MOUSE_RELEASED";

					break;

				case MOUSE_CLICKED:
					typeName = "MOUSE_CLICKED";

					break;

				case MOUSE_ENTERED:
					typeName = "MOUSE_ENTERED";

					break;

				case MOUSE_EXITED:
					typeName = "MOUSE_EXITED";

					break;

				case MOUSE_MOVED:
					typeName = "MOUSE_MOVED";

					break;

				case MOUSE_DRAGGED:
					typeName = "MOUSE_DRAGGED";

					break;

				default:
					typeName = "unknown type";

					break;
			}

			return new System.Text.StringBuilder().Append(typeName).Append(",(").Append(x).Append(",").Append(y).Append(")").Append(",clickCount=").Append(clickCount).ToString();
		}

		public virtual int getModifiers() {
			return modifiers;
		}
	}
}
