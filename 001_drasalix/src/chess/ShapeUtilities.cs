/*
 * Geometry helpers for polygonal shapes read through a path iterator. extractPoints and
 * extractPolygons turn move-to, line-to and close segments into point arrays or separate paths,
 * and any other segment code matches no case and is skipped. centroid fans the points into
 * triangles weighted by area2. room uses extractPolygons and checkLines to measure distances from
 * an interior point to the outline along four axis-parallel rays.
 */
using System;
using java.lang;
using java.util;
using drasalix.chess.geom;


namespace drasalix.chess
{
	public class ShapeUtilities
	{
		private const int SEG_MOVETO = 0;
		private const int SEG_LINETO = 1;
		private const int SEG_CLOSE = 4;

		/// <summary>
		/// Twice the signed triangle area, from the cross product: (0,0),(2,0),(0,2) gives 2*2 -
		/// 0*0 = 4, and the sign flips with winding order.
		/// </summary>
		static double area2(Point2D p1, Point2D p2, Point2D p3)
		{
			return (p2.getX() - p1.getX()) * (p3.getY() - p1.getY())
				- (p3.getX() - p1.getX()) * (p2.getY() - p1.getY());
		}

		public static Point2D centroid(drasalix.chess.geom.Shape s)
		{
			Point2D[] pts = ShapeUtilities.extractPoints(s);
			double cx = 0.0;
			double cy = 0.0;
			double a;
			double twiceArea = 0.0;
			Point2D centroid = new Point2D.Double(0.0, 0.0);
			// One point is returned as is and two give their midpoint; from three points on, the
			// polygon is fanned into triangles that all share pts[0].
			if (pts.Length == 1)
				return pts[0];
			else if (pts.Length == 2)
			{
				centroid.setLocation(
					(pts[0].getX() + pts[1].getX()) / 2.0,
					(pts[0].getY() + pts[1].getY()) / 2.0);
				return centroid;
			}
			for (int i = 1; i < pts.Length-1; i++)
			{
				// centroid3 leaves three times the triangle centroid, hence the later division by
				// 3 * twiceArea: the triangle above gives (2,2)*4 / 12 = (0.67, 0.67). Collinear
				// points leave twiceArea at zero and the result not finite.
				centroid3(pts[0], pts[i], pts[i+1], centroid);
				a = area2(pts[0], pts[i], pts[i+1]);
				cx += a * centroid.getX();
				cy += a * centroid.getY();
				twiceArea += a;
			}
			cx /= 3 * twiceArea;
			cy /= 3 * twiceArea;
			centroid.setLocation(cx, cy);
			return centroid;
		}

		static void centroid3(Point2D p1, Point2D p2, Point2D p3, Point2D c)
		{
			c.setLocation(
				p1.getX() + p2.getX() + p3.getX(),
				p1.getY() + p2.getY() + p3.getY());
		}

		/// <summary>
		/// Raises d[0..3] (up, down, left, right) to the distance from the ray origin to this edge
		/// along whichever ray it crosses, keeping the largest per direction. Vertical rays solve
		/// the edge as y = slope*x + icept, horizontal rays as x = slope*y + icept; vertical edges
		/// skip the first block and horizontal edges the second, so no slope divides by zero.
		/// </summary>
		static void checkLines(Line2D[] line, double x0, double y0, double x1, double y1, double[] d)
		{
			double dd;
			double slope;
			double icept;
			if (x1 != x0)
			{
				slope = (y1 - y0) / (x1 - x0);
				icept = y0 - slope * x0;
				if (line[0].intersectsLine(x0, y0, x1, y1))
				{
					// line[1]'s start point is p, so dd is p.y minus the edge's y at p.x, positive
					// when the edge lies at smaller y.
					dd = line[1].getY1() - (slope * line[1].getX1() + icept);
					if (dd > d[0])
						d[0] = dd;
				}
				else if (line[1].intersectsLine(x0, y0, x1, y1))
				{
					dd = slope * line[0].getX1() + icept - line[0].getY1();
					if (dd > d[1])
						d[1] = dd;
				}
			}
			if (y1 != y0)
			{
				slope = (x1 - x0) / (y1 - y0);
				icept = x0 - slope * y0;
				if (line[2].intersectsLine(x0, y0, x1, y1))
				{
					dd = line[0].getX1() - (slope * line[0].getY1() + icept);
					if (dd > d[2])
						d[2] = dd;
				}
				else if (line[3].intersectsLine(x0, y0, x1, y1))
				{
					dd = slope * line[0].getY1() + icept - line[0].getX1();
					if (dd > d[3])
						d[3] = dd;
				}
			}
		}

		/// <summary>
		/// Collects one closed run of vertices. A move-to starts a fresh list and drops earlier
		/// points, while a line-to back onto the move-to point, or a close with points present,
		/// ends the walk. Returns null if no move-to was seen.
		/// </summary>
		public static Point2D[] extractPoints(drasalix.chess.geom.Shape s)
		{
			Vector points = null;
			float mx=0, my=0;
			// Six floats, since one segment can report up to three coordinate pairs.
			float[] pts = new float[6];
			bool done = false;

			drasalix.chess.geom.PathIterator it = s.getPathIterator(null);
			while (!done && !it.isDone())
			{
				switch (it.currentSegment(pts) )
				{
				case SEG_MOVETO :
					mx = pts[0];
					my = pts[1];
					points = new Vector();
					points.addElement(new Point2D.Float(pts[0], pts[1]));
					break;
				case SEG_LINETO :
					if (pts[0] == mx && pts[1] == my)
					{
						done = true;
						break;
					}
					points.addElement(new Point2D.Float(pts[0], pts[1]));
					break;
				case SEG_CLOSE :
					if (points.size() != 0)
						done = true;
					break;
				}
				if (!done)
					it.next();
			}
			if (points == null || points.size() == 0)
				return null;
			Point2D[] p = new Point2D[points.size()];
			points.copyInto(p);
			return p;
		}

		/// <summary>
		/// Each move-to starts a new polygon of the straight segments that follow; curve segments
		/// are ignored.
		/// </summary>
		public static Vector extractPolygons(drasalix.chess.geom.Shape s)
		{
			Vector polygons = new Vector();
			GeneralPath polygon = null;
			float[] pts = new float[6];
			for (drasalix.chess.geom.PathIterator it = s.getPathIterator(null); !it.isDone(); it.next())
			{
				switch (it.currentSegment(pts))
				{
				case SEG_MOVETO :
					polygon = new GeneralPath();
					polygon.moveTo(pts[0], pts[1]);
					polygons.addElement(polygon);
					break;
				case SEG_LINETO :
					polygon.lineTo(pts[0], pts[1]);
					break;
				case SEG_CLOSE :
					polygon.closePath();
					break;
				}
			}
			return polygons;
		}

		public static void printShape(drasalix.chess.geom.Shape s)
		{
		}

		public static double[] room(drasalix.chess.geom.Shape s, Point2D p)
		{
			double[] rm = new double[] { 0.0, 0.0, 0.0, 0.0 };
			Vector polygons = extractPolygons(s);
			if (polygons.size() == 0)
				return rm;
			// Only the first subpath is measured, and a p outside it gives all zeros.
			s = (drasalix.chess.geom.Shape)polygons.elementAt(0);
			if (!s.contains(p))
				return rm;

			Rectangle2D rect = s.getBounds2D();
			// Rays from p run up, down, left and right to one full height or width past the
			// bounds, so each reaches beyond every edge.
			Line2D[] line = new drasalix.chess.geom.Line2D[] {
				new Line2D.Double(p.getX(), p.getY(), p.getX(), rect.getY() - rect.getHeight()),
				new Line2D.Double(p.getX(), p.getY(), p.getX(), rect.getY() + rect.getHeight() * 2),
				new Line2D.Double(p.getX(), p.getY(), rect.getX() - rect.getWidth(), p.getY()),
				new Line2D.Double(p.getX(), p.getY(), rect.getX() + rect.getWidth() * 2, p.getY())
			};
			float[] pts = new float[6];
			drasalix.chess.geom.PathIterator it = s.getPathIterator(null);
			double mx = 0.0, my = 0.0, x0 = 0.0, y0 = 0.0, x1 = 0.0, y1 = 0.0;
			while (!it.isDone())
			{
				int segment = it.currentSegment(pts);
				switch (segment)
				{
				case SEG_MOVETO :
				case SEG_LINETO :
					// A move-to makes x0,y0 equal x1,y1, so checkLines gets a zero-length edge
					// that neither of its blocks handles.
					if (segment == SEG_MOVETO)
					{
						mx = x0 = pts[0];
						my = y0 = pts[1];
					}
					x1 = pts[0];
					y1 = pts[1];
					checkLines(line, x0, y0, x1, y1, rm);
					x0 = x1; y0 = y1;
					break;
				case SEG_CLOSE :
					// Close measures the edge back to the subpath's move-to point.
					checkLines(line, x0, y0, mx, my, rm);
					break;
				}
				it.next();
			}
			return rm;
		}
	}
}
