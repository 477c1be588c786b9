/*
 * Tests BoardLayer: hiding by minimum scale, static scaling, hit testing with a minimum device
 * size, pieces hidden before they join a layer, largest-piece sizes, and bounding boxes of sets
 * with nothing to measure. Layers use the default store or a LinkedListPieceStore and are probed
 * by painting, by getTopPieceAtPoint or through BoardLayerSizes.
 */
using System.Drawing;
using drasalix.chess;
using drasalix.chess.graphics;
using Xunit;
using Point2D = drasalix.chess.geom.Point2D;
using Rectangle2D = drasalix.chess.geom.Rectangle2D;

namespace Chess.Tests
{
	public class LayerTests
	{
		[Fact]
		public void ALayerHiddenByItsMinimumScaleLeavesPaintAndTransformAsTheyWere()
		{
			Board board = new Board();
			BoardLayer small = new BoardLayer();
			small.setPaint(new CColor(255, 0, 0));
			BoardTransform shift = new BoardTransform();
			shift.translate(100, 0);
			small.setAdditionalTransform(shift);
			// The view's scale of 1 is below this minimum of 10, and showBelowMinimumSize false
			// keeps the layer from drawing at all.
			small.setMinimumScale(10);
			small.setShowBelowMinimumSize(false);
			board.addLayer(small);
			BoardViewTests.Box(small, 10, 10, 20, 20);
			BoardLayer plain = new BoardLayer();
			board.addLayer(plain);
			BoardViewTests.Box(plain, 50, 50, 20, 20);
			TestView view = new TestView(board);

			using (Bitmap screen = view.Paint())
			{
				// The plain box's left edge at 50 must be dark but not red, so the skipped layer's
				// paint did not stay set.
				Assert.True(DrawingTests.Dark(screen, 50, 60));
				Assert.False(DrawingTests.Red(screen, 50, 60));
				// Shifted by 100, the plain box's left edge would sit at 150, so a light 150,60
				// shows the skipped layer's extra transform did not stay set.
				Assert.False(DrawingTests.Dark(screen, 150, 60));
			}
		}

		[Fact]
		public void AZoomedViewDrawsAStaticLayersPiecesAtTheirDevicePlaceAndSize()
		{
			BoardLayer layer;
			Board board = InputTests.OneLayer(out layer);
			layer.setStaticScaling(1);
			BoardViewTests.Box(layer, 100, 80, 50, 50);
			TestView view = new TestView(board);
			view.boardView.scale(2);

			// 100,125 is on the left edge of a 50-unit box drawn at 100,80 in pixels, as the
			// static layer places it despite the zoom.
			using (Bitmap screen = view.Paint())
				Assert.True(DrawingTests.Dark(screen, 100, 125));
		}

		[Fact]
		public void EveryPieceOfAStaticLayerIsHitTestedWithTheSamePoint()
		{
			Board board = new Board();
			BoardLayer layer = new BoardLayer(java.lang.Class.FromType(typeof(LinkedListPieceStore)));
			layer.setStaticScaling(1);
			board.addLayer(layer);
			BoardViewTests.Box(layer, 0, 0, 50, 50);
			BoardRectangle top = BoardViewTests.Box(layer, 15, 15, 10, 10);
			BoardTransform zoom = new BoardTransform();
			zoom.scale(2, 2);

			// Board point 10,10 is device point 20,20, inside both boxes; the later one is on top.
			Assert.Same(top, layer.getTopPieceAtPoint(new Point2D.Double(10, 10), zoom, false));
		}

		[Fact]
		public void APieceWiderThanTheMinimumSizeIsHitAlongItsWholeWidth()
		{
			BoardLayer layer;
			InputTests.OneLayer(out layer);
			// The bar is 100 wide, far more than the minimum of 20, and 100,12 lies near its far
			// end.
			layer.setDeviceUnitsMinimumSize(20);
			BoardRectangle bar = BoardViewTests.Box(layer, 10, 10, 100, 5);

			Assert.Same(bar, layer.getTopPieceAtPoint(new Point2D.Double(100, 12), new BoardTransform(), false));
		}

		[Fact]
		public void APieceHiddenAndShownBeforeItJoinsALayerIsFoundThere()
		{
			BoardLayer layer;
			InputTests.OneLayer(out layer);
			BoardRectangle box = new BoardRectangle();
			box.setBoundingBox(new Rectangle2D.Double(10, 10, 20, 20));
			// Hiding and showing before the piece joins a layer has to leave it findable once
			// added.
			box.hide();
			box.show();
			layer.addPiece(box);

			Assert.Same(box, layer.getTopPieceAtPoint(new Point2D.Double(15, 15), new BoardTransform(), false));
		}

		[Fact]
		public void LayerSizesAreThoseOfTheLargestPiecesNotOfTheirUnion()
		{
			BoardLayer layer;
			InputTests.OneLayer(out layer);
			PieceSet pieces = new PieceSet(BoardViewTests.Box(layer, 0, 0, 10, 30));
			pieces.add(BoardViewTests.Box(layer, 100, 100, 20, 5));
			BoardLayerSizes rebuilt = new BoardLayerSizes(), added = new BoardLayerSizes();

			rebuilt.ensureSizesUpToDate(pieces.iterator());
			added.setSizesUptoDate(true);
			added.updateSizesOnAdd(pieces);
			foreach (BoardLayerSizes sizes in new[] { rebuilt, added })
				Assert.Equal(new[] { 20f, 30 }, new[] { sizes.getLargestWidth(), sizes.getLargestHeight() });
		}

		[Fact]
		public void ASetWithNothingToMeasureHasNoBoundingBox()
		{
			BoardLayer layer = new BoardLayer(java.lang.Class.FromType(typeof(LinkedListPieceStore)));
			new Board().addLayer(layer);
			// One piece is hidden and the other never gets a bounding box, so neither set has
			// anything to measure and both give null.
			BoardRectangle hidden = BoardViewTests.Box(layer, 10, 10, 20, 20), unplaced = new BoardRectangle();
			hidden.hide();
			layer.addPiece(unplaced);

			Assert.Null(Board.calculateBoundingBox(new PieceSet(hidden)));
			Assert.Null(new PieceSet(unplaced).getBoundingBox(new BoardTransform()));
		}
	}
}
