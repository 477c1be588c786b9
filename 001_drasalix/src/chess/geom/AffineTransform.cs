namespace drasalix.chess.geom
{
	/// <summary>
	/// A 2-D affine map: x' = scaleX * x + shearX * y + translateX, y' = shearY * x + scaleY * y +
	/// translateY. Two transforms are equal when all six terms are.
	/// </summary>
	public class AffineTransform
	{
		private double m00 = 1, m10, m01, m11 = 1, m02, m12;

		public AffineTransform()
		{
		}

		public AffineTransform(AffineTransform t)
		{
			set(t.m00, t.m10, t.m01, t.m11, t.m02, t.m12);
		}

		private void set(double scaleX, double shearY, double shearX, double scaleY, double translateX, double translateY)
		{
			m00 = scaleX;
			m10 = shearY;
			m01 = shearX;
			m11 = scaleY;
			m02 = translateX;
			m12 = translateY;
		}

		public double getScaleX() => m00;
		public double getScaleY() => m11;
		public double getShearX() => m01;
		public double getShearY() => m10;
		public double getTranslateX() => m02;
		public double getTranslateY() => m12;

		/// <summary>
		/// Applies t first and then this transform.
		/// </summary>
		public void concatenate(AffineTransform t)
		{
			set(m00 * t.m00 + m01 * t.m10, m10 * t.m00 + m11 * t.m10, m00 * t.m01 + m01 * t.m11, m10 * t.m01 + m11 * t.m11,
				m00 * t.m02 + m01 * t.m12 + m02, m10 * t.m02 + m11 * t.m12 + m12);
		}

		/// <summary>
		/// Applies this transform first and then t.
		/// </summary>
		public void preConcatenate(AffineTransform t)
		{
			set(t.m00 * m00 + t.m01 * m10, t.m10 * m00 + t.m11 * m10, t.m00 * m01 + t.m01 * m11, t.m10 * m01 + t.m11 * m11,
				t.m00 * m02 + t.m01 * m12 + t.m02, t.m10 * m02 + t.m11 * m12 + t.m12);
		}

		public void scale(double sx, double sy)
		{
			m00 *= sx;
			m10 *= sx;
			m01 *= sy;
			m11 *= sy;
		}

		public void translate(double tx, double ty)
		{
			m02 += tx * m00 + ty * m01;
			m12 += tx * m10 + ty * m11;
		}

		public void setToScale(double sx, double sy) => set(sx, 0, 0, sy, 0, 0);

		public void setToTranslation(double tx, double ty) => set(1, 0, 0, 1, tx, ty);

		/// <summary>
		/// Maps src into dst and returns it; with a null dst a new point is made. src and dst may be
		/// the same point.
		/// </summary>
		public Point2D transform(Point2D src, Point2D dst)
		{
			double x = src.getX(), y = src.getY();
			if (dst == null)
				dst = src is Point2D.Double ? (Point2D)new Point2D.Double() : new Point2D.Float();
			dst.setLocation(m00 * x + m01 * y + m02, m10 * x + m11 * y + m12);
			return dst;
		}

		/// <summary>
		/// Maps src back through this transform, as transform does forwards.
		/// </summary>
		public Point2D inverseTransform(Point2D src, Point2D dst)
		{
			double det = m00 * m11 - m01 * m10;
			if (System.Math.Abs(det) <= double.Epsilon)
				throw new NoninvertibleTransformException("Determinant is " + det);
			double x = src.getX() - m02, y = src.getY() - m12;
			if (dst == null)
				dst = src is Point2D.Double ? (Point2D)new Point2D.Double() : new Point2D.Float();
			dst.setLocation((x * m11 - y * m01) / det, (y * m00 - x * m10) / det);
			return dst;
		}

		public override bool Equals(object o)
		{
			AffineTransform t = o as AffineTransform;
			return t != null && m00 == t.m00 && m10 == t.m10 && m01 == t.m01 && m11 == t.m11 && m02 == t.m02 && m12 == t.m12;
		}

		public override int GetHashCode() =>
			m00.GetHashCode() ^ (m10.GetHashCode() * 3) ^ (m01.GetHashCode() * 7) ^ (m11.GetHashCode() * 11) ^
			(m02.GetHashCode() * 13) ^ (m12.GetHashCode() * 17);
	}
}
