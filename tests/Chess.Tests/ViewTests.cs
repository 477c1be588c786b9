/*
 * Tests for the board view, its invalidator, its panner and its modes, using TestView and helpers
 * from InputTests, BoardViewTests and DrawingTests. Each test builds a one-layer board and wraps
 * it in a TestView. It drives the view through scroll, centre, mode or mouse calls. It then paints
 * to a bitmap and checks chosen pixels for darkness, or reads the transform and selection back.
 * The listener and decoration classes at the top hook into the view's start and paint. The
 * hand-pan theory alone shows the view in a real window and reads the screen, so it needs a
 * visible desktop with nothing covering the form.
 */
using System.Drawing;
using System.Windows.Forms;
using drasalix.chess;
using drasalix.chess.graphics;
using Xunit;
using Rectangle2D = drasalix.chess.geom.Rectangle2D;
using Point2D = drasalix.chess.geom.Point2D;

namespace Chess.Tests
{
	/// <summary>
	/// Scrolls the view halfway once the view has started.
	/// </summary>
	internal class ScrollOnStart : BoardViewListener
	{
		/// <summary>
		/// Must be set before the view starts, because boardViewStart dereferences it with no
		/// check.
		/// </summary>
		public BoardView view;

		public void boardViewConfigure(double percentX, double percentY) { }

		public void boardViewStart() => view.setScrollPercentage(0.5, 0.5);
	}

	/// <summary>
	/// Runs start when the view has started.
	/// </summary>
	internal class OnStart : BoardViewListener
	{
		/// <summary>
		/// Called by boardViewStart with no null check, so any listener that is told to start needs
		/// it set.
		/// </summary>
		public System.Action start;

		public void boardViewConfigure(double percentX, double percentY) { }

		public void boardViewStart() => start();
	}

	/// <summary>
	/// Fills a bar at device 10,150, wherever the board is.
	/// </summary>
	internal class Bar : BoardDecoration
	{
		/// <summary>
		/// Both bounds and transform go unused, so the rectangle always covers device x 10 to 110
		/// and y 150 to 155; the scroll test reads pixel 15,152 inside it.
		/// </summary>
		public void draw(BoardContext context, Rectangle2D bounds, BoardTransform transform) =>
			context.fill(new Rectangle2D.Double(10, 150, 100, 5));
	}

	public class ViewTests
	{
		// BoardView

		[Fact]
		public void ScrollPercentageAskedForDuringAPaintIsAppliedAfterIt()
		{
			BoardLayer layer;
			Board board = InputTests.OneLayer(out layer);
			// The 1000-square area is what the half scroll below is measured against.
			board.setBoardArea(new Rectangle2D.Double(0, 0, 1000, 1000));
			TestView view = new TestView(board);
			// The listener asks for a half scroll from inside boardViewStart, which the test
			// expects to run during the first paint requested by zoomToAreaOfInterestOnDraw.
			view.boardView.addBoardViewListener(new ScrollOnStart { view = view.boardView });
			view.boardView.zoomToAreaOfInterestOnDraw();
			view.PaintNow();

			// If the request made during the paint had been dropped, asking again for 0.5,0.5
			// would move the translate; equality to six places shows it was already applied once
			// the paint ended.
			double x = view.Transform.getTranslateX(), y = view.Transform.getTranslateY();
			view.boardView.setScrollPercentage(0.5, 0.5);
			Assert.Equal(view.Transform.getTranslateX(), x, 6);
			Assert.Equal(view.Transform.getTranslateY(), y, 6);
		}

		[Fact]
		public void AListenerAddedFromAnotherThreadWhileTheViewStartsWaitsForTheListenersToBeTold()
		{
			BoardLayer layer;
			TestView view = new TestView(InputTests.OneLayer(out layer));
			System.Threading.Thread adder = new System.Threading.Thread(() => view.boardView.addBoardViewListener(new OnStart()));
			// The start callback starts the adder and waits only 200 ms for it, so a view that
			// holds new listeners back until every listener is told cannot hang the paint.
			view.boardView.addBoardViewListener(new OnStart { start = () => { adder.Start(); adder.Join(200); } });
			view.boardView.zoomToAreaOfInterestOnDraw();
			view.PaintNow();
			// The adder must finish once the listeners have been told; a deadlock between the two
			// threads would fail this one-second join.
			Assert.True(adder.Join(1000));
		}

		[Fact]
		public void CentreOnRedrawsThePiecesAtTheirNewPlace()
		{
			BoardLayer layer;
			Board board = InputTests.OneLayer(out layer);
			// The box spans 10 to 30 on both axes, so its centre is the board point 20,20.
			BoardViewTests.Box(layer, 10, 10, 20, 20);
			TestView view = new TestView(board);

			// Centring on the box's own middle moves it off the top-left corner: pixel 10,20,
			// inside its old place, must be repainted clear, and 90,100 must fall inside its new
			// place.
			view.boardView.centreOn(new Point2D.Double(20, 20));
			using (Bitmap screen = view.Paint())
			{
				Assert.True(DrawingTests.Dark(screen, 90, 100));
				Assert.False(DrawingTests.Dark(screen, 10, 20));
			}
		}

		[Fact]
		public void ADisposedViewIgnoresRepaints()
		{
			BoardLayer layer;
			TestView view = new TestView(InputTests.OneLayer(out layer));
			// The test has no assertion; it passes when repaint, region repaint and paint after
			// dispose all throw nothing.
			view.boardView.dispose();
			view.boardView.repaint();
			view.boardView.repaint(0, 0, 10, 10);
			using (Bitmap screen = new Bitmap(10, 10))
			using (Graphics graphics = Graphics.FromImage(screen))
				view.boardView.paint(new CGraphics(graphics));
		}

		[Fact]
		public void StaticLayersPaintWithNoDecoration()
		{
			BoardLayer layer;
			Board board = InputTests.OneLayer(out layer);
			BoardLayer fixedLayer = new BoardLayer();
			fixedLayer.setStaticScaling(1);
			board.addLayer(fixedLayer);
			// With no decoration set, the box at 50,50 sized 20 by 20 on the static-scaled layer
			// must still cover pixel 50,60.
			BoardViewTests.Box(fixedLayer, 50, 50, 20, 20);
			TestView view = new TestView(board);

			using (Bitmap screen = view.Paint())
				Assert.True(DrawingTests.Dark(screen, 50, 60));
		}

		[Fact]
		public void AScrolledViewPaintsTheStripsThatComeIntoViewAndTheDecorationInPlace()
		{
			BoardLayer layer;
			Board board = InputTests.OneLayer(out layer);
			// At 25% across and 50% down, the strips exposed by the scroll are repainted and must
			// stay light at 2,100.
			board.setBoardArea(new Rectangle2D.Double(0, 0, 800, 800));
			BoardLayer fixedLayer = new BoardLayer();
			fixedLayer.setStaticScaling(1);
			board.addLayer(fixedLayer);
			TestView view = new TestView(board);
			// The bar is drawn in device space, so pixel 15,152 must stay dark whatever the
			// scroll.
			view.boardView.setDecoration(new Bar());
			view.boardView.setScrollPercentage(0.25, 0.5);

			using (Bitmap screen = view.Paint())
			{
				Assert.False(DrawingTests.Dark(screen, 2, 100));
				Assert.True(DrawingTests.Dark(screen, 15, 152));
			}
		}

		/// <summary>
		/// Shows the view in a window, so that drawing straight to the screen can be read back.
		/// </summary>
		private static Form OnScreen(TestView view)
		{
			// 300 by 300 leaves room for the 200-square grab that Screen takes.
			Form form = new Form { ClientSize = new Size(300, 300) };
			form.Controls.Add(view);
			form.Show();
			// Pumps messages for about 400 ms, 20 times 20 ms, so that the form is shown and has
			// painted before the screen is read.
			for (int i = 0; i < 20; i++)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}
			return form;
		}

		private static Bitmap Screen(Control control)
		{
			Bitmap bitmap = new Bitmap(200, 200);
			// The grab starts at the control's client origin in screen coordinates, so bitmap
			// pixel x,y is the view's pixel x,y.
			System.Drawing.Point origin = control.PointToScreen(System.Drawing.Point.Empty);
			using (Graphics graphics = Graphics.FromImage(bitmap))
				graphics.CopyFromScreen(origin.X, origin.Y, 0, 0, new Size(200, 200));
			return bitmap;
		}

		private static bool OnScreenDark(Control control, int x, int y)
		{
			using (Bitmap screen = Screen(control))
				return DrawingTests.Dark(screen, x, y);
		}

		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void HandPanningMovesWhatIsOnScreenAtOnce(bool doubleBuffered)
		{
			BoardLayer layer;
			Board board = InputTests.OneLayer(out layer);
			// The piece is expected to cover pixel 60,60 before the pan and 100,60 after a
			// 40-pixel pan to the right.
			layer.addPiece(new BoardPoint(40, 40, 40));
			TestView view = new TestView(board);
			view.setDoubleBuffering(doubleBuffered);
			using (Form form = OnScreen(view))
			{
				// the piece is on screen before the pan
				for (int i = 0; i < 100 && !OnScreenDark(view, 60, 60); i++)
				{
					Application.DoEvents();
					System.Threading.Thread.Sleep(20);
				}
				view.boardView.enterMode(2);
				// The press at 50,50 and two moves with the left button held drag 40 pixels to the
				// right, ending at 90,50.
				view.Press(TestView.At(50, 50));
				view.Move(70, 50, MouseButtons.Left);
				view.Move(90, 50, MouseButtons.Left);
				// The screen is read straight after the moves with no message pump, so the pan
				// must reach the screen inside Move itself, both with and without double
				// buffering.
				using (Bitmap screen = Screen(view))
				{
					Assert.False(DrawingTests.Dark(screen, 60, 60));
					Assert.True(DrawingTests.Dark(screen, 100, 60));
				}
				// Releasing ends the drag before the form is disposed.
				view.Release(TestView.At(90, 50));
			}
		}

		// BoardViewInvalidator

		[Fact]
		public void AreasInvalidatedAfterATransformChangeAreRedrawnAlone()
		{
			drasalix.chess.@base.BoardViewInvalidator invalidator = new drasalix.chess.@base.BoardViewInvalidator();
			BoardTransform moved = new BoardTransform();
			// This transform differs from the identity only by a 10-unit x translation.
			moved.translate(10, 0);
			Rectangle2D area = new Rectangle2D.Double(0, 0, 5, 5);
			// An area invalidated under one transform and read under another is dropped, so this
			// read yields null and also resets the invalidator.
			invalidator.invalidate(area, new BoardTransform());
			Assert.Null(invalidator.getInvalidAreaAndReset(moved));

			// When the area is invalidated and read under the same transform, it is returned.
			invalidator.invalidate(area, moved);
			Assert.NotNull(invalidator.getInvalidAreaAndReset(moved));
		}

		// BoardViewPanner

		[Fact]
		public void APanMeasuredFromAReusedTranslatePointMovesTheMainInvalidArea()
		{
			drasalix.chess.@base.BoardViewPanner panner = new drasalix.chess.@base.BoardViewPanner();
			drasalix.chess.@base.BoardViewInvalidAreas areas = new drasalix.chess.@base.BoardViewInvalidAreas();
			areas.setMainArea(new drasalix.chess.geom.Rectangle(0, 0, 100, 100));
			panner.setup(null, areas);
			// The same point object goes to both calls and is changed in between.
			Point2D.Double translate = new Point2D.Double(0, 0);
			panner.calculatePanAndMoveInvalidArea(translate);
			translate.x = 10;
			// If the panner kept a reference to the point as its last translate, changing x would
			// show no pan; the main area moving from x 0 to 10 needs the 0 from the first call to
			// be kept as a value.
			panner.calculatePanAndMoveInvalidArea(translate);
			Assert.Equal(10, areas.getMainArea().x);
		}

		// BoardViewMode

		[Fact]
		public void EndHandZoomGoesBackToSelecting()
		{
			BoardLayer layer;
			Board board = InputTests.OneLayer(out layer);
			BoardRectangle box = BoardViewTests.Box(layer, 10, 10, 20, 20);
			TestView view = new TestView(board);

			// One-shot zoom is turned off so that ending the hand zoom is left to endHandZoom.
			view.boardView.setOneShotZoom(false);
			view.boardView.handZoom();
			view.boardView.endHandZoom();
			// The click at 15,15 falls inside the 10-to-30 box, so it must select the box rather
			// than zoom, and the scale stays 1.
			view.Click(15, 15);
			Assert.True(box.isSelected());
			Assert.Equal(1, view.Transform.getScaleX());
		}

		// BoardViewBase create mode

		[Fact]
		public void CreateModeBuildsAPolygonClickByClick()
		{
			BoardLayer layer;
			Board board = InputTests.OneLayer(out layer);
			EditablePolygon polygon = new EditablePolygon();
			polygon.create();
			layer.addPiece(polygon);
			TestView view = new TestView(board);
			// The band is given the polygon as its editable piece before create mode starts, so
			// the clicks below build that polygon.
			view.boardView.@base.getBand().setEditablePiece(polygon);
			view.boardView.enterCreateMode();

			// The clicks at 20,20, 80,20 and 80,80 are the corners; the move at 50,30 and the last
			// click at 21,21, near the first, both lie inside them.
			view.Click(20, 20);
			view.Move(50, 30);
			view.Click(80, 20);
			view.Click(80, 80);
			view.Click(21, 21);
			// The corners span 20 to 80 on each axis, giving a box at 20,20 with width and height
			// 60.
			Rectangle2D box = polygon.getBoundingBox();
			Assert.Equal(new[] { 20.0, 20, 60, 60 }, new[] { box.getX(), box.getY(), box.getWidth(), box.getHeight() });

			// Back in select mode, a band selects the new polygon.
			view.Drag(10, 10, 95, 95);
			Assert.True(polygon.isSelected());
		}
	}
}
