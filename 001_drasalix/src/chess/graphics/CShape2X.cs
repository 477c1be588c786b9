/*
 * Wraps a GraphicsPath as a shape, built either empty or from a Rectangle2D narrowed to float.
 * Path iterators copy its points, optionally transformed, while the path itself answers the
 * containment and bounds queries.
 */
#region

using System.Runtime.CompilerServices;
using jclass = com.ms.vjsharp.lang;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using drasalix;
using drasalix.chess;
using drasalix.chess.graphics;
using drasalix.chess.geom;

#endregion

namespace drasalix.chess.graphics {
	public class CShape2X {
		private GraphicsPath path;
		public CShape2X() {
			path = new GraphicsPath();
		}

		public CShape2X(Rectangle2D r) {
			path = new GraphicsPath();
			path.AddRectangle(new RectangleF((float) r.getX(), (float) r.getY(), (float) r.getWidth(), (float) r.getHeight()));
		}

		public virtual GraphicsPath get() {
			return path;
		}

		public virtual CPathIteratorX getPathIterator() {
			return new CPathIteratorX(this);
		}

		public virtual CPathIteratorX getPathIterator(CTransform transform) {
			return new CPathIteratorX(this, transform);
		}

		/// <summary>
		/// Copies the six affine coefficients into a Matrix in the order Matrix expects: m11, m12,
		/// m21, m22, dx, dy, that is scaleX, shearY, shearX, scaleY, translateX, translateY.
		/// </summary>
		public virtual CPathIteratorX getPathIterator(AffineTransform t) {
			var matrix = new Matrix((float) t.getScaleX(), (float) t.getShearY(), (float) t.getShearX(),
									(float) t.getScaleY(), (float) t.getTranslateX(), (float) t.getTranslateY());
			return new CPathIteratorX(this, new CTransform(matrix));
		}

		/// <summary>
		/// IsVisible tests whether the point lies in the path's filled interior, using the path's
		/// fill mode.
		/// </summary>
		public virtual bool contains(Point2D p) {
			return path.IsVisible((float) p.getX(), (float) p.getY());
		}

		/// <summary>
		/// GetBounds with no pen gives the box around the path's points, and that box is returned
		/// as a float Rectangle2D.
		/// </summary>
		public virtual Rectangle2D getBounds2D() {
			var rectangleF = path.GetBounds();
			return new Rectangle2D.Float(rectangleF.X, rectangleF.Y, rectangleF.Width, rectangleF.Height);
		}
	}
}
