/*
 * Tests CBoardView and Board through TestView, which sends paint and mouse events straight into
 * the control's protected handlers at a fixed 200 by 200 size. They cover layer order by group
 * name, redrawing after a reorder, click and band selection, the font given to pieces, zoom, pan
 * and centring of the view transform, and dragging a vertex with the polygon editor. The helper
 * pieces each override one hook to record or inject what the code under test does.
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
	/// A 200 by 200 CBoardView that gets its paint and mouse input through the control's own
	/// handlers, as Windows Forms would send them.
	/// </summary>
	internal class TestView : CBoardView
	{
		public TestView(Board board)
		{
			Size = new Size(200, 200);
			setBoard(board);
			// An identity transform makes board units equal pixels, so the tests can give
			// positions in either.
			setTransform(new drasalix.chess.geom.AffineTransform());
			enterSelectMode();
			PaintNow();
		}

		/// <summary>
		/// Disposes the bitmap at once for callers that only need the side effects of a paint.
		/// </summary>
		public void PaintNow() => Paint().Dispose();

		/// <summary>
		/// What a paint puts on the screen.
		/// </summary>
		public Bitmap Paint()
		{
			Bitmap bitmap = new Bitmap(200, 200);
			using (Graphics graphics = Graphics.FromImage(bitmap))
				OnPaint(new PaintEventArgs(graphics, new System.Drawing.Rectangle(0, 0, 200, 200)));
			return bitmap;
		}

		/// <summary>
		/// Clicks defaults to 1 and the wheel delta is always 0.
		/// </summary>
		public static MouseEventArgs At(int x, int y, MouseButtons button = MouseButtons.Left, int clicks = 1) =>
			new MouseEventArgs(button, clicks, x, y, 0);

		public void Press(MouseEventArgs e) => OnMouseDown(e);

		public void Release(MouseEventArgs e) => OnMouseUp(e);

		/// <summary>
		/// A move carries a click count of 0; the button argument says which buttons are held
		/// during it.
		/// </summary>
		public void Move(int x, int y, MouseButtons button = MouseButtons.None) => OnMouseMove(At(x, y, button, 0));

		public void Click(int x, int y)
		{
			OnMouseDown(At(x, y));
			OnMouseUp(At(x, y));
		}

		public void Drag(int x1, int y1, int x2, int y2)
		{
			OnMouseDown(At(x1, y1));
			// The midpoint uses integer division: a drag from 5,5 to 70,40 passes through 37,22.
			// Both moves carry the Left button from At's default.
			OnMouseMove(At((x1 + x2) / 2, (y1 + y2) / 2));
			OnMouseMove(At(x2, y2));
			OnMouseUp(At(x2, y2));
		}

		public BoardTransform Transform => boardView.getTransform();

		public Point2D ToDevice(double x, double y) =>
			Transform.transform(new Point2D.Double(x, y), null);
	}

	/// <summary>
	/// A box that offers its part whenever a band looks for sub-parts.
	/// </summary>
	internal class BoxWithPart : BoardRectangle
	{
		public Piece part;

		/// <summary>
		/// Adds part whatever the band or transform, so any band that asks this box for sub-parts
		/// picks it up.
		/// </summary>
		public override void addSubSelectionAtRectangle(PieceSet objectsSoFar, Rectangle2D rubberBand, BoardTransform transform) =>
			objectsSoFar.add(part);
	}

	/// <summary>
	/// Keeps the font it was last drawn with.
	/// </summary>
	internal class FontRecorder : AbstractPiece
	{
		public CFont font;

		/// <summary>
		/// Records the context's font on every draw, so the last paint's font can be read back.
		/// </summary>
		public override void draw(BoardContext context, Rectangle2D bounds) => font = context.getFont();
	}

	public class BoardViewTests
	{
		internal static BoardRectangle Box(BoardLayer layer, double x, double y, double w, double h)
		{
			BoardRectangle box = new BoardRectangle();
			box.setBoundingBox(new Rectangle2D.Double(x, y, w, h));
			layer.addPiece(box);
			return box;
		}

		/// <summary>
		/// Hit-tests the board's base in board coordinates with the view's own transform.
		/// </summary>
		private static Piece TopAt(Board board, TestView view, double x, double y) =>
			board.getBase().getTopPieceAtPoint(new Point2D.Double(x, y), view.Transform);

		[Fact]
		public void LayersDrawInGroupOrderAndSwapChangesTheTopPiece()
		{
			Board board = new Board();
			BoardLayer low = new BoardLayer(), high = new BoardLayer(), lowAgain = new BoardLayer();
			board.addLayer(low, "low");
			board.addLayer(high, "high");
			board.addLayer(lowAgain, "low");
			BoardRectangle inLow = Box(low, 10, 10, 50, 50);
			BoardRectangle inHigh = Box(high, 20, 20, 50, 50);
			BoardRectangle inLowAgain = Box(lowAgain, 30, 30, 50, 50);
			TestView view = new TestView(board);

			// The "high" group was made after "low", so its layer draws over both "low" layers.
			Assert.Same(inHigh, TopAt(board, view, 40, 40));
			// 75,75 is only inside inLowAgain, which spans 30..80, and 15,15 only inside inLow,
			// 10..60, so these two check plain hit testing.
			Assert.Same(inLowAgain, TopAt(board, view, 75, 75));
			Assert.Same(inLow, TopAt(board, view, 15, 15));
			// After the swap, the lowAgain layer draws over high at 40,40, where all three boxes
			// overlap.
			board.swapLayers(high, lowAgain);
			Assert.Same(inLowAgain, TopAt(board, view, 40, 40));
		}

		[Fact]
		public void OrderLayersRedrawsTheViewInTheNewOrder()
		{
			Board board = new Board();
			BoardLayer red = new BoardLayer(), plain = new BoardLayer();
			red.setPaint(new CColor(255, 0, 0));
			board.addLayer(red);
			board.addLayer(plain);
			Box(red, 50, 50, 20, 20);
			Box(plain, 50, 50, 20, 20);
			TestView view = new TestView(board);

			// The boxes share their left edge at x 50; 50,60 shows red only if the red layer's box
			// now draws after the plain one.
			board.orderLayers(plain, red);
			using (Bitmap screen = view.Paint())
				Assert.True(DrawingTests.Red(screen, 50, 60));
		}

		[Fact]
		public void ClickSelectsThePieceUnderThePointerAndABandSelectsThePiecesItHolds()
		{
			BoardLayer layer;
			Board board = InputTests.OneLayer(out layer);
			BoardRectangle a = Box(layer, 10, 10, 20, 20), b = Box(layer, 40, 10, 20, 20), c = Box(layer, 100, 100, 20, 20);
			// A hidden piece inside the band offers nothing, not even its part.
			BoxWithPart hidden = new BoxWithPart { part = c };
			hidden.setBoundingBox(new Rectangle2D.Double(10, 10, 5, 5));
			layer.addPiece(hidden);
			hidden.hide();
			TestView view = new TestView(board);

			// 45,15 is inside b alone, since a spans 10..30 and b 40..60.
			view.Click(45, 15);
			Assert.True(b.isSelected());
			Assert.Equal(1, board.getSelection().size());

			// The band from 5,5 to 70,40 holds a and b whole and misses c at 100..120.
			view.Drag(5, 5, 70, 40);
			Assert.True(a.isSelected() && b.isSelected());
			Assert.False(c.isSelected());
			Assert.Equal(2, board.getSelection().size());

			// A click on empty board clears the selection.
			view.Click(150, 150);
			Assert.Equal(0, board.getSelection().size());
		}

		[Fact]
		public void PiecesDrawWithTheFontGivenToTheView()
		{
			BoardLayer layer;
			Board board = InputTests.OneLayer(out layer);
			FontRecorder piece = new FontRecorder();
			piece.setBoundingBox(new Rectangle2D.Double(10, 10, 20, 20));
			layer.addPiece(piece);
			TestView view = new TestView(board);

			// The font is set after the view has painted once; the next paint has to pass the new
			// font to the piece.
			view.boardView.setFont(new CFont("Serif", new CFontStyle(), 30));
			view.PaintNow();
			Assert.Equal(30, piece.font.getSize());
		}

		[Fact]
		public void ZoomPanAndCentreMoveTheViewTransform()
		{
			Board board = new Board();
			board.addLayer(new BoardLayer());
			TestView view = new TestView(board);

			// A zoom keeps the board point at the middle of the view in place.
			Point2D middle = view.Transform.inverseTransform(new Point2D.Double(100, 100), null);
			view.boardView.scale(2);
			Assert.Equal(2, view.Transform.getScaleX());
			Point2D stillMiddle = view.ToDevice(middle.getX(), middle.getY());
			Assert.Equal(100, stillMiddle.getX(), 6);
			Assert.Equal(100, stillMiddle.getY(), 6);

			// The pan is in board units scaled by the zoom: 5 and -3 become 10 and -6 pixels,
			// moving the middle from 100,100 to 110,94.
			view.boardView.translate(new Point2D.Double(5, -3));
			Point2D moved = view.ToDevice(middle.getX(), middle.getY());
			Assert.Equal(110, moved.getX(), 6);
			Assert.Equal(94, moved.getY(), 6);

			// Centring puts board point 30,40 at the view's middle, 100,100, and leaves the scale
			// at 2.
			view.boardView.centreOn(new Point2D.Double(30, 40));
			Point2D centred = view.ToDevice(30, 40);
			Assert.Equal(100, centred.getX(), 6);
			Assert.Equal(100, centred.getY(), 6);
			Assert.Equal(2, view.Transform.getScaleY());
		}

		[Fact]
		public void PolygonEditorMovesTheVertexThatIsDragged()
		{
			BoardLayer layer;
			Board board = InputTests.OneLayer(out layer);
			drasalix.chess.geom.GeneralPath square = new drasalix.chess.geom.GeneralPath();
			square.moveTo(10, 10);
			square.lineTo(50, 10);
			square.lineTo(50, 50);
			square.lineTo(10, 50);
			square.closePath();
			EditablePolygon polygon = new EditablePolygon();
			polygon.setShape(square);
			layer.addPiece(polygon);
			TestView view = new TestView(board);
			PieceEditor editor = polygon.createEditor();

			// 51,11 is one unit from the corner 50,10; the transform is the identity, so board and
			// device points match.
			Assert.Equal(PieceEditorConstants.NORTHEAST_CLOSE, editor.isCloseEnough(view.Transform, new drasalix.chess.mouse.MouseEvent(0, 0, 51, 11, 1, false)));
			editor.mousePressed(view.Transform, new drasalix.chess.mouse.MouseEvent(0, 0, 51, 11, 1, false));
			// The press grabs vertex 50,10 between its neighbours 10,10 and 50,50: the first edit
			// point has x 10 and the second has y 50.
			Assert.Equal(PieceEditorConstants.DOUBLE_LINE, editor.getEditType());
			Assert.Equal(10, editor.getEditPoint1().getX());
			Assert.Equal(50, editor.getEditPoint2().getY());
			// The release at 80,20 moves the vertex there and ends editing.
			Assert.True(editor.mouseReleased(view.Transform, new drasalix.chess.mouse.MouseEvent(0, 0, 80, 20, 1, false)));
			Assert.False(editor.isEditing());

			// The vertex now answers at its new place, between the same neighbours.
			editor.mousePressed(view.Transform, new drasalix.chess.mouse.MouseEvent(0, 0, 79, 21, 1, false));
			Assert.Equal(PieceEditorConstants.DOUBLE_LINE, editor.getEditType());
			Assert.Equal(10, editor.getEditPoint1().getX());
			// The second edit point is again neighbour 50,50, so its x is 50.
			Assert.Equal(50, editor.getEditPoint2().getX());
		}
	}
}
