namespace drasalix.chess.geom
{
	/// <summary>
	/// A shape framed by a rectangle: the extent getters and the point and rectangle tests built on
	/// them.
	/// </summary>
	public abstract class RectangularShape : Shape
	{
		public abstract double getX();
		public abstract double getY();
		public abstract double getWidth();
		public abstract double getHeight();
		public abstract Rectangle2D getBounds2D();
		public abstract bool contains(double x, double y);
		public abstract bool contains(double x, double y, double w, double h);
		public abstract bool intersects(double x, double y, double w, double h);
		public abstract PathIterator getPathIterator(AffineTransform at);

		public virtual double getMinX() => getX();
		public virtual double getMinY() => getY();
		public virtual double getMaxX() => getX() + getWidth();
		public virtual double getMaxY() => getY() + getHeight();
		public virtual double getCenterX() => getX() + getWidth() / 2;
		public virtual double getCenterY() => getY() + getHeight() / 2;

		public virtual bool isEmpty() => getWidth() <= 0 || getHeight() <= 0;

		public bool contains(Point2D p) => contains(p.getX(), p.getY());

		public bool contains(Rectangle2D r) => contains(r.getX(), r.getY(), r.getWidth(), r.getHeight());

		public bool intersects(Rectangle2D r) => intersects(r.getX(), r.getY(), r.getWidth(), r.getHeight());

		/// <summary>
		/// The smallest integer rectangle holding this one; a negative size gives an empty one.
		/// </summary>
		public virtual Rectangle getBounds()
		{
			if (getWidth() < 0 || getHeight() < 0)
				return new Rectangle();
			double x1 = System.Math.Floor(getX()), y1 = System.Math.Floor(getY());
			double x2 = System.Math.Ceiling(getMaxX()), y2 = System.Math.Ceiling(getMaxY());
			return new Rectangle((int)x1, (int)y1, (int)(x2 - x1), (int)(y2 - y1));
		}

		public PathIterator getPathIterator(AffineTransform at, double flatness) => getPathIterator(at);

		/// <summary>
		/// A shallow copy, as Java's clone makes it.
		/// </summary>
		public new virtual object MemberwiseClone() => base.MemberwiseClone();
	}
}
