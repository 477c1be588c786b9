/*
 * Copies a shape's GraphicsPath into arrays of points and point-type bytes up front, then walks
 * them one point at a time with an index that next advances. The transforming constructor applies
 * the matrix to the copied points and leaves the shape's own path unchanged.
 */
#region

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using drasalix;
using drasalix.chess;
using drasalix.chess.graphics;
using drasalix.chess.geom;

#endregion

namespace drasalix.chess.graphics {
	public class CPathIteratorX {
		private PointF[] points;
		public byte[] types;
		private CTransform transform;
		private int index;
		public CPathIteratorX(CShape2X shape) {
			points = null;
			types = null;
			transform = null;
			index = 0;
			var graphicsPathIterator = new GraphicsPathIterator(shape.get());
			graphicsPathIterator.Rewind();
			points = new PointF[graphicsPathIterator.Count];
			types = new byte[graphicsPathIterator.Count];
			graphicsPathIterator.Enumerate(ref points, ref types);
		}

		public CPathIteratorX(CShape2X shape, CTransform transform_) {
			points = null;
			types = null;
			transform = null;
			index = 0;
			var graphicsPathIterator = new GraphicsPathIterator(shape.get());
			graphicsPathIterator.Rewind();
			points = new PointF[graphicsPathIterator.Count];
			types = new byte[graphicsPathIterator.Count];
			graphicsPathIterator.Enumerate(ref points, ref types);
			transform_.get().TransformPoints(points);
			transform = transform_;
		}

		public virtual bool isDone() {
			return (index < points.Length) ? true : false;
		}

		/// <summary>
		/// Writes only the current point's X and Y into slots 0 and 1 and returns its GDI+ path
		/// point type. The array must have room for two values, and index must still be inside the
		/// points.
		/// </summary>
		public virtual int currentSegment(double[] segment) {
			segment[0] = points[index].X;
			segment[1] = points[index].Y;
			return types[index];
		}

		public virtual int currentSegment(float[] segment) {
			segment[0] = points[index].X;
			segment[1] = points[index].Y;
			return types[index];
		}

		public virtual void next() {
			index++;
		}
	}
}
