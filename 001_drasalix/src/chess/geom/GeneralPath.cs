using System.Collections.Generic;

namespace drasalix.chess.geom
{
	/// <summary>
	/// A path of straight and curved segments. Points inside follow the non-zero winding rule, with
	/// curves taken as the straight pieces that approximate them.
	/// </summary>
	public class GeneralPath : Shape
	{
		private readonly List<int> types = new List<int>();
		private readonly List<double> coords = new List<double>();

		/// <summary>
		/// Number of straight pieces a curve is cut into for the inside and overlap tests.
		/// </summary>
		private const int CURVE_PIECES = 16;

		public GeneralPath()
		{
		}

		private void append(int type, params double[] points)
		{
			types.Add(type);
			coords.AddRange(points);
		}

		public void moveTo(double x, double y) => append(PathIteratorConstants.SEG_MOVETO, x, y);

		public void lineTo(double x, double y) => append(PathIteratorConstants.SEG_LINETO, x, y);

		public void curveTo(double x1, double y1, double x2, double y2, double x3, double y3) =>
			append(PathIteratorConstants.SEG_CUBICTO, x1, y1, x2, y2, x3, y3);

		public void closePath() => append(PathIteratorConstants.SEG_CLOSE);

		public PathIterator getPathIterator(AffineTransform at) => new SegmentIterator(types, coords, at);

		public PathIterator getPathIterator(AffineTransform at, double flatness) => getPathIterator(at);

		/// <summary>
		/// The box of every point of the path, control points included.
		/// </summary>
		public Rectangle2D getBounds2D()
		{
			if (coords.Count == 0)
				return new Rectangle2D.Double(0, 0, 0, 0);
			double x1 = double.MaxValue, y1 = double.MaxValue, x2 = double.MinValue, y2 = double.MinValue;
			for (int i = 0; i < coords.Count; i += 2)
			{
				x1 = System.Math.Min(x1, coords[i]);
				x2 = System.Math.Max(x2, coords[i]);
				y1 = System.Math.Min(y1, coords[i + 1]);
				y2 = System.Math.Max(y2, coords[i + 1]);
			}
			return new Rectangle2D.Double(x1, y1, x2 - x1, y2 - y1);
		}

		public Rectangle getBounds() => getBounds2D().getBounds();

		/// <summary>
		/// The path as straight edges, each as x1, y1, x2, y2; every subpath is closed.
		/// </summary>
		private List<double[]> edges()
		{
			List<double[]> edges = new List<double[]>();
			double[] point = new double[6];
			double startX = 0, startY = 0, lastX = 0, lastY = 0;
			for (PathIterator pi = getPathIterator(null); ; pi.next())
			{
				int type = pi.isDone() ? PathIteratorConstants.SEG_MOVETO : pi.currentSegment(point);
				if (type == PathIteratorConstants.SEG_MOVETO || type == PathIteratorConstants.SEG_CLOSE)
				{
					if (lastX != startX || lastY != startY)
						edges.Add(new double[] { lastX, lastY, startX, startY });
					if (pi.isDone())
						return edges;
					if (type == PathIteratorConstants.SEG_MOVETO)
					{
						startX = point[0];
						startY = point[1];
					}
					lastX = startX;
					lastY = startY;
					continue;
				}
				int last = type == PathIteratorConstants.SEG_LINETO ? 0 : type == PathIteratorConstants.SEG_QUADTO ? 2 : 4;
				int pieces = last == 0 ? 1 : CURVE_PIECES;
				double px = lastX, py = lastY;
				for (int piece = 1; piece <= pieces; piece++)
				{
					double t = (double)piece / pieces, u = 1 - t;
					double x = point[last], y = point[last + 1];
					if (last == 2)
					{
						x = u * u * lastX + 2 * u * t * point[0] + t * t * point[2];
						y = u * u * lastY + 2 * u * t * point[1] + t * t * point[3];
					}
					else if (last == 4)
					{
						x = u * u * u * lastX + 3 * u * u * t * point[0] + 3 * u * t * t * point[2] + t * t * t * point[4];
						y = u * u * u * lastY + 3 * u * u * t * point[1] + 3 * u * t * t * point[3] + t * t * t * point[5];
					}
					edges.Add(new double[] { px, py, x, y });
					px = x;
					py = y;
				}
				lastX = point[last];
				lastY = point[last + 1];
			}
		}

		/// <summary>
		/// Non-zero winding: the edges crossing the horizontal ray to the right of the point, counted
		/// +1 going down and -1 going up.
		/// </summary>
		public bool contains(double x, double y)
		{
			int winding = 0;
			foreach (double[] e in edges())
				if ((e[1] <= y) != (e[3] <= y) && x < e[0] + (y - e[1]) * (e[2] - e[0]) / (e[3] - e[1]))
					winding += e[3] > e[1] ? 1 : -1;
			return winding != 0;
		}

		public bool contains(Point2D p) => contains(p.getX(), p.getY());

		/// <summary>
		/// Whether any edge of the path crosses an edge of the rectangle.
		/// </summary>
		private bool crossesOutline(double x, double y, double w, double h)
		{
			foreach (double[] e in edges())
				if (Line2D.linesIntersect(e[0], e[1], e[2], e[3], x, y, x + w, y) ||
					Line2D.linesIntersect(e[0], e[1], e[2], e[3], x + w, y, x + w, y + h) ||
					Line2D.linesIntersect(e[0], e[1], e[2], e[3], x + w, y + h, x, y + h) ||
					Line2D.linesIntersect(e[0], e[1], e[2], e[3], x, y + h, x, y))
					return true;
			return false;
		}

		/// <summary>
		/// The rectangle is inside when its corner is and no edge of the path crosses it.
		/// </summary>
		public bool contains(double x, double y, double w, double h) =>
			w > 0 && h > 0 && contains(x, y) && !crossesOutline(x, y, w, h);

		public bool contains(Rectangle2D r) => contains(r.getX(), r.getY(), r.getWidth(), r.getHeight());

		/// <summary>
		/// The rectangle meets the inside when an outline crosses the other or one lies within the
		/// other.
		/// </summary>
		public bool intersects(double x, double y, double w, double h)
		{
			if (w <= 0 || h <= 0 || coords.Count == 0)
				return false;
			return contains(x, y) || crossesOutline(x, y, w, h) ||
				new Rectangle2D.Double(x, y, w, h).contains(coords[0], coords[1]);
		}

		public bool intersects(Rectangle2D r) => intersects(r.getX(), r.getY(), r.getWidth(), r.getHeight());

		/// <summary>
		/// Walks the segments of a path, each point passed through an optional transform.
		/// </summary>
		private class SegmentIterator : PathIterator
		{
			private readonly List<int> types;
			private readonly List<double> coords;
			private readonly AffineTransform at;
			private int segment;
			private int coord;

			public SegmentIterator(List<int> types, List<double> coords, AffineTransform at)
			{
				this.types = types;
				this.coords = coords;
				this.at = at;
			}

			public int getWindingRule() => PathIteratorConstants.WIND_NON_ZERO;

			public bool isDone() => segment >= types.Count;

			public void next()
			{
				coord += pointCount(types[segment++]) * 2;
			}

			private static int pointCount(int type) =>
				type == PathIteratorConstants.SEG_CLOSE ? 0 : type == PathIteratorConstants.SEG_QUADTO ? 2 :
				type == PathIteratorConstants.SEG_CUBICTO ? 3 : 1;

			public int currentSegment(double[] points)
			{
				int type = types[segment];
				Point2D.Double point = new Point2D.Double();
				for (int i = 0; i < pointCount(type); i++)
				{
					point.setLocation(coords[coord + i * 2], coords[coord + i * 2 + 1]);
					if (at != null)
						at.transform(point, point);
					points[i * 2] = point.x;
					points[i * 2 + 1] = point.y;
				}
				return type;
			}

			public int currentSegment(float[] points)
			{
				double[] values = new double[6];
				int type = currentSegment(values);
				for (int i = 0; i < pointCount(type) * 2; i++)
					points[i] = (float)values[i];
				return type;
			}
		}
	}
}
