/*
 * Reads the per-axis location and sizes of helix objects. A direction equal to Helix.WIDTH selects
 * X or Width, and any other value selects Y or Height. Location, minimum size and current size are
 * read live on each call. Preferred size comes from a snapshot taken by add and kept until clear,
 * so add must run for an object before getPreferredSize is called for it.
 */
namespace drasalix.helix.core {
    using System.Collections;
    using System.Drawing;
    public class HelixObjectSizeCache {
        private const int HORIZONTAL = Helix.WIDTH;

        private IDictionary preferredSizes =
            new Hashtable();
        public HelixObjectSizeCache() {}

        public virtual void add(HelixObject helixObject) {
            // Re-adding an object overwrites its snapshot, and keys match by the object's own
            // Equals and hash code.
            preferredSizes[helixObject] = helixObject.PreferredSize;
        }

        public virtual void clear() {
            preferredSizes.Clear();
        }

        public virtual int getLocation(HelixObject helixObject, int direction) {
            if (direction == HORIZONTAL) {
                return helixObject.Location.X;
            } else {
                return helixObject.Location.Y;
            }
        }

        public virtual int getMinimumSize(HelixObject helixObject, int direction) {
            if (direction == HORIZONTAL) {
                return helixObject.MinimumSize.Width;
            } else {
                return helixObject.MinimumSize.Height;
            }
        }
        public virtual int getPreferredSize(HelixObject helixObject, int direction) {
            // An object that was never added, or was added before the last clear, gives null here,
            // and the unboxing cast then throws.
            Size size = (Size)preferredSizes[helixObject];
            if (direction == HORIZONTAL) {
                return size.Width;
            } else {
                return size.Height;
            }
        }

        public virtual int getSize(HelixObject helixObject, int direction) {
            if (direction == HORIZONTAL) {
                return helixObject.Size.Width;
            } else {
                return helixObject.Size.Height;
            }
        }
    }
}
