/*
 * Wraps a System.Drawing Image and reports its size. flush disposes the wrapped image, so any
 * later call goes to a disposed image.
 */
#region

using System.Drawing;
using System.Windows.Forms;
using drasalix;
using drasalix.chess;
using drasalix.chess.graphics;
using drasalix.chess.geom;

#endregion

namespace drasalix.chess.graphics {
	public class CImage {
		private Image image;
		private CImageObserver widthObserver;
		private CImageObserver heightObserver;

		public CImage() {}

		public CImage(Image image_) {
			image = image_;
		}

		public virtual void flush() {
			image.Dispose();
		}

		public virtual Image get() {
			return image;
		}

		public virtual int getWidth() {
			int width = image.Width;

			return width;
		}

		public virtual int getHeight() {
			return image.Height;
		}

		/// <summary>
		/// The observer overloads only store the observer and return the same size as the plain
		/// getters.
		/// </summary>
		public virtual int getWidth(CImageObserver observer) {
			int width;

			widthObserver = observer;
			width = image.Width;
			return width;
		}

		public virtual int getHeight(CImageObserver observer) {
			heightObserver = observer;
			return image.Height;
		}
	}
}
