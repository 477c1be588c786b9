/*
 * Declares a geometric shape with integer and Rectangle2D bounds, tests for containing a point or
 * rectangle and for intersecting a rectangle, and path iterators under an AffineTransform with an
 * optional flatness.
 */
using System.Drawing;
using com.ms.vjsharp.cor;
using drasalix.chess.geom;

namespace drasalix.chess.geom
{
	[JavaInterface]
	public interface Shape
	{
		Rectangle	getBounds	();
		Rectangle2D getBounds2D	();
		bool		contains	(double x, double y);
		bool		contains	(Point2D p);
		bool		intersects	(double x, double y, double w, double h);
		bool		intersects	(Rectangle2D r);
		bool		contains	(double x, double y, double w, double h);
		bool		contains	(Rectangle2D r);
		PathIterator getPathIterator(AffineTransform at);
		PathIterator getPathIterator(AffineTransform at, double flatness);
	} // interface drasalix.chess.geom.Shape
} // namespace drasalix.chess.geom
