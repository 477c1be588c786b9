/*
 * Pixel tests of drawing: pieces are painted through TestView, or straight through BoardContext
 * and CGraphics, into a bitmap whose pixels are sampled with Dark and Red. They cover selected
 * points, layer paints, circle and image points, centred text, device-unit drawing and copies of a
 * context, filling a quadratic curve, and CColor.darker. Label, RedImages and Arch are small
 * classes built only to feed these tests.
 */
using System.Drawing;
using drasalix.chess;
using drasalix.chess.graphics;
using drasalix.chess.geom;
using Xunit;
using Rectangle2D = drasalix.chess.geom.Rectangle2D;

namespace Chess.Tests
{
	/// <summary>
	/// Draws its text centred on the middle of its box.
	/// </summary>
	internal class Label : AbstractPiece
	{
		/// <summary>
		/// Draws "Hello" at size 20 centred on the middle of the piece's box.
		/// </summary>
		public override void draw(BoardContext context, Rectangle2D bounds) =>
			context.drawCentredString("Hello", 20, (float) bounds.getCenterX(), (float) bounds.getCenterY());
	}

	/// <summary>
	/// Gives every image name a plain red picture.
	/// </summary>
	internal class RedImages : BoardLayerContext
	{
		/// <summary>
		/// Ignores the name and builds a new 10 by 10 red bitmap on every call.
		/// </summary>
		public CImage getImage(string imageName)
		{
			Bitmap red = new Bitmap(10, 10);
			using (Graphics graphics = Graphics.FromImage(red))
				graphics.Clear(Color.Red);
			return new CImage(red);
		}

		public void openWebPage(string url) { }
	}

	/// <summary>
	/// An arch: from 10,90 a quadratic segment over 50,10 to 90,90, then closed.
	/// </summary>
	internal class Arch : Shape, PathIterator
	{
		private int segment;

		/// <summary>
		/// Each call returns a new Arch at segment 0, so every iteration starts from the first
		/// segment; the transform and flatness are ignored.
		/// </summary>
		public PathIterator getPathIterator(AffineTransform at) => new Arch();
		public PathIterator getPathIterator(AffineTransform at, double flatness) => new Arch();
		public int getWindingRule() => PathIteratorConstants.WIND_NON_ZERO;
		/// <summary>
		/// There are three segments, numbered 0 to 2.
		/// </summary>
		public bool isDone() => segment > 2;
		public void next() => segment++;

		public int currentSegment(float[] coords)
		{
			// Copies the current segment's points: 10,90 for the move, control point 50,10 and end
			// 90,90 for the quadratic, and nothing for the close.
			new[] { new float[] { 10, 90 }, new float[] { 50, 10, 90, 90 }, new float[0] }[segment].CopyTo(coords, 0);
			return new[] { PathIteratorConstants.SEG_MOVETO, PathIteratorConstants.SEG_QUADTO, PathIteratorConstants.SEG_CLOSE }[segment];
		}

		public int currentSegment(double[] coords) => throw new System.NotSupportedException();
		public drasalix.chess.geom.Rectangle getBounds() => throw new System.NotSupportedException();
		public Rectangle2D getBounds2D() => throw new System.NotSupportedException();
		public bool contains(double x, double y) => throw new System.NotSupportedException();
		public bool contains(Point2D p) => throw new System.NotSupportedException();
		public bool intersects(double x, double y, double w, double h) => throw new System.NotSupportedException();
		public bool intersects(Rectangle2D r) => throw new System.NotSupportedException();
		public bool contains(double x, double y, double w, double h) => throw new System.NotSupportedException();
		public bool contains(Rectangle2D r) => throw new System.NotSupportedException();
	}

	public class DrawingTests
	{
		/// <summary>
		/// GetBrightness runs from 0 for black to 1 for white; anything below half counts as dark.
		/// </summary>
		internal static bool Dark(Bitmap bitmap, int x, int y) => bitmap.GetPixel(x, y).GetBrightness() < 0.5;

		internal static bool Red(Bitmap bitmap, int x, int y)
		{
			Color c = bitmap.GetPixel(x, y);
			// Red means a high red channel, above 200, with green and blue both below 60.
			return c.R > 200 && c.G < 60 && c.B < 60;
		}

		private static BoardLayer Layer(Board board, CColor paint)
		{
			BoardLayer layer = new BoardLayer();
			// A null paint leaves the layer with its default paint.
			if (paint != null)
				layer.setPaint(paint);
			board.addLayer(layer);
			return layer;
		}

		// BoardContext and CGraphics

		[Fact]
		public void ASelectedPointIsOutlinedOnItsFillAndLaterLayersStillDraw()
		{
			Board board = new Board();
			BoardPoint point = new BoardPoint(40, 40, 40);
			Layer(board, new CColor(255, 0, 0)).addPiece(point);
			BoardViewTests.Box(Layer(board, null), 10, 10, 20, 20);
			point.select();
			TestView view = new TestView(board);
			view.boardView.scale(2);
			view.boardView.centreOn(new drasalix.chess.geom.Point2D.Double(50, 50));

			// Scaled by 2 about the middle: the point covers 80..160, the box 20..60.
			using (Bitmap screen = view.Paint())
			{
				// 120,120 is the middle of the point, red from its layer's paint; 80,120, on its
				// left edge, is the dark outline.
				Assert.True(Red(screen, 120, 120));
				Assert.True(Dark(screen, 80, 120));
				// 20,40 is on the box's left edge, so the layer after the selected point still
				// drew.
				Assert.True(Dark(screen, 20, 40));
			}
		}

		[Fact]
		public void ALayersPaintDoesNotColourTheLayersAfterIt()
		{
			Board board = new Board();
			BoardViewTests.Box(Layer(board, new CColor(255, 0, 0)), 10, 10, 20, 20);
			BoardViewTests.Box(Layer(board, null), 50, 50, 20, 20);
			TestView view = new TestView(board);

			using (Bitmap screen = view.Paint())
			{
				// 10,20 is on the first box's left edge and shows its layer's red.
				Assert.True(Red(screen, 10, 20));
				Assert.True(Dark(screen, 50, 60));
				// The second box's left edge is dark but not red, so the first layer's paint did
				// not carry over.
				Assert.False(Red(screen, 50, 60));
			}
		}

		[Fact]
		public void CirclePointsAreFilledRound()
		{
			Board board = new Board();
			BoardPoint point = new BoardPoint(40, 40, 40);
			point.setSymbolType(BoardPoint.CIRCLE);
			Layer(board, null).addPiece(point);
			TestView view = new TestView(board);

			using (Bitmap screen = view.Paint())
			{
				Assert.True(Dark(screen, 60, 60));
				// The symbol's square runs from 40 to 80; 42,42 is in its corner, outside a round
				// fill, while the middle 60,60 is filled.
				Assert.False(Dark(screen, 42, 42));
			}
		}

		[Fact]
		public void ImagePointsDrawTheImageTheirLayerGivesAndASymbolWithout()
		{
			Board board = new Board();
			BoardLayer withImages = Layer(board, null);
			withImages.setContext(new RedImages());
			withImages.addPiece(new BoardPointImage(40, 40, 40, "flag"));
			Layer(board, null).addPiece(new BoardPointImage(120, 120, 40, "flag"));
			TestView view = new TestView(board);

			using (Bitmap screen = view.Paint())
			{
				// Only the first layer has RedImages, so only its point shows a red picture; the
				// second point, spanning 120..160, draws a dark symbol, which covers 140,140.
				Assert.True(Red(screen, 60, 60));
				Assert.True(Dark(screen, 140, 140));
			}
		}

		[Fact]
		public void CentredTextIsCentredOnItsPoint()
		{
			Board board = new Board();
			Label label = new Label();
			label.setBoundingBox(new Rectangle2D.Double(60, 80, 80, 40));
			Layer(board, null).addPiece(label);
			TestView view = new TestView(board);

			// The bounds start inverted, so the first dark pixel found sets all four.
			int left = 200, right = 0, top = 200, bottom = 0;
			using (Bitmap screen = view.Paint())
				for (int x = 0; x < 200; x++)
					for (int y = 0; y < 200; y++)
						if (Dark(screen, x, y))
						{
							left = System.Math.Min(left, x);
							right = System.Math.Max(right, x);
							top = System.Math.Min(top, y);
							bottom = System.Math.Max(bottom, y);
						}
			// The box spans 60..140 by 80..120, so the text's middle should be near 100,100; the
			// range allows 4 pixels either way.
			Assert.InRange((left + right) / 2.0, 96, 104);
			Assert.InRange((top + bottom) / 2.0, 96, 104);
		}

		[Fact]
		public void AContextDrawsInDeviceUnitsBeforeItHasABoardTransformAndItsCopyKeepsItsOffset()
		{
			using (Bitmap bitmap = new Bitmap(100, 100))
			using (Graphics graphics = Graphics.FromImage(bitmap))
			{
				graphics.Clear(Color.White);
				BoardContext context = new BoardContext(new CGraphics(graphics));
				// With no board transform set, the square is drawn straight in pixels, from 10 to
				// 30 on each axis.
				context.fillPolygonDeviceUnits(new[] { 10, 30, 30, 10 }, new[] { 10, 10, 30, 30 }, 4);
				// The copy has to keep this shift of 50 pixels: its rectangle at 10,50 lands at
				// 60..70 by 50..60, which covers 65,55, while the unshifted spot 15,55 stays
				// light.
				context.translateDeviceUnits(50, 0);
				BoardContext copy = context.create();
				copy.fill(new Rectangle2D.Double(10, 50, 10, 10));
				copy.dispose();

				Assert.True(Dark(bitmap, 20, 20));
				Assert.True(Dark(bitmap, 65, 55));
				Assert.False(Dark(bitmap, 15, 55));
			}
		}

		[Fact]
		public void QuadraticCurvesAreFilledInPaintMode()
		{
			using (Bitmap bitmap = new Bitmap(100, 100))
			using (Graphics graphics = Graphics.FromImage(bitmap))
			{
				graphics.Clear(Color.White);
				CGraphics drawing = new CGraphics(graphics);
				// Paint mode replaces pixels with the fill colour, so the dark fill can be checked
				// directly.
				drawing.setPaintMode();
				drawing.fill(new Arch());

				// The top of the arch is at 50,50, halfway from the ends' line to the control point.
				Assert.True(Dark(bitmap, 50, 60));
				Assert.False(Dark(bitmap, 50, 40));
			}
		}

		// CColor

		[Fact]
		public void DarkerScalesEachChannelDownAndKeepsAlpha()
		{
			// Each channel is multiplied by 0.7 and truncated: 255 gives 178.5, kept as 178; 100
			// gives 70 and 200 gives 140; alpha stays 255.
			Assert.Equal(Color.FromArgb(255, 178, 178, 178).ToArgb(), CColor.white.darker().get().ToArgb());
			Assert.Equal(Color.FromArgb(255, 70, 0, 140).ToArgb(), new CColor(100, 0, 200).darker().get().ToArgb());
		}
	}
}
