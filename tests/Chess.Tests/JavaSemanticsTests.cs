/*
 * Pins the geometry rules that the board's hit tests and transforms depend on: half-open
 * rectangles, union, how translate and scale compose, inverse and equality of transforms, line and
 * segment distances, and containment in a path.
 */
using drasalix.chess.geom;
using Xunit;

namespace Chess.Tests
{
	/// <summary>
	/// The Java behaviour that the board's jobs rest on, grouped by kind.
	/// </summary>
	public class JavaSemanticsTests
	{
		[Fact]
		public void GeometryFollowsJava()
		{
			Rectangle2D box = new Rectangle2D.Double(0, 0, 10, 10);
			Assert.True(box.contains(new Point2D.Double(0, 0)));
			// A rectangle includes its left and top edges but not its right edge at x 10.
			Assert.False(box.contains(new Point2D.Double(10, 5)));
			Assert.False(box.intersects(new Rectangle2D.Double(10, 0, 5, 5)));
			// A rectangle with zero width intersects nothing.
			Assert.False(box.intersects(new Rectangle2D.Double(2, 2, 0, 5)));
			Rectangle2D union = box.createUnion(new Rectangle2D.Double(20, -5, 1, 1));
			Assert.Equal(10, box.getMaxX());
			// The union of 0..10 by 0..10 with 20..21 by -5..-4 runs from 0 to 21 in x and from -5
			// to 10 in y: width 21, height 15.
			Assert.Equal(new[] { 0.0, -5, 21, 15 }, new[] { union.getX(), union.getY(), union.getWidth(), union.getHeight() });
			Rectangle2D copy = (Rectangle2D)box.MemberwiseClone();
			Assert.NotSame(box, copy);
			Assert.Equal(10, copy.getWidth());

			AffineTransform view = new AffineTransform();
			view.translate(5, 7);
			view.scale(2, -3);
			AffineTransform same = new AffineTransform(view);
			Assert.Equal(view, same);
			Point2D device = view.transform(new Point2D.Double(1, 1), null);
			// The scale added last applies to the point first: x 1 times 2 plus 5 gives 7, and y 1
			// times -3 plus 7 gives 4.
			Assert.Equal(new[] { 7.0, 4.0 }, new[] { device.getX(), device.getY() });
			Point2D back = view.inverseTransform(device, null);
			Assert.Equal(new[] { 1.0, 1.0 }, new[] { back.getX(), back.getY() });
			// A zero x scale leaves the transform with no inverse, so inverseTransform throws.
			same.scale(0, 1);
			Assert.NotEqual(view, same);
			Assert.Throws<NoninvertibleTransformException>(() => same.inverseTransform(device, null));

			Assert.True(Line2D.linesIntersect(0, 0, 10, 10, 0, 10, 10, 0));
			Assert.False(Line2D.linesIntersect(0, 0, 1, 1, 2, 2, 3, 3));
			// 3,5 is 5 from the line along y 0, and the squared distance is 25.
			Assert.Equal(25, Line2D.ptLineDistSq(0, 0, 10, 0, 3, 5));
			// 13,4 lies past the segment's end at 10,0, so the distance is measured to that end:
			// the square root of 9 plus 16, which is 5.
			Assert.Equal(5, new Line2D.Double(new Point2D.Double(0, 0), new Point2D.Double(10, 0)).ptSegDist(new Point2D.Double(13, 4)));

			GeneralPath triangle = new GeneralPath();
			triangle.moveTo(0, 0);
			triangle.lineTo(10, 0);
			triangle.lineTo(0, 10);
			triangle.closePath();
			Assert.True(triangle.contains(2, 2));
			// 8,8 lies beyond the edge from 10,0 to 0,10, where x plus y exceeds 10.
			Assert.False(triangle.contains(8, 8));
			Assert.Equal(10, triangle.getBounds2D().getMaxX());
		}
	}
}
