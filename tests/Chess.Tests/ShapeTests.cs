/*
 * Tests of shapes and their editing: the board's joined bounding box and lookup of layers by type,
 * dragging polygon vertices, picking edge handles at a zoom, the centroid and label room of a
 * shape, and hit tests on shapes with curves. Path builds closed polygons from coordinate pairs
 * for these tests and for others.
 */
using drasalix.chess;
using drasalix.chess.geom;
using Xunit;
using MouseEvent = drasalix.chess.mouse.MouseEvent;

namespace Chess.Tests
{
	public class ShapeTests
	{
		/// <summary>
		/// Takes x,y pairs: the first pair starts the path and each later one adds a straight edge,
		/// so the count has to be even.
		/// </summary>
		internal static GeneralPath Path(params double[] xy)
		{
			GeneralPath path = new GeneralPath();
			path.moveTo(xy[0], xy[1]);
			for (int i = 2; i < xy.Length; i += 2)
				path.lineTo(xy[i], xy[i + 1]);
			path.closePath();
			return path;
		}

		// Board

		[Fact]
		public void TheBoardJoinsItsLayersBoxesAndFindsLayersByType()
		{
			Board board = new Board();
			BoardLayer first = new BoardLayer(), second = new BoardLayer();
			second.setType(7);
			board.addLayer(first);
			board.addLayer(second);
			BoardViewTests.Box(first, 10, 10, 20, 20);
			BoardViewTests.Box(second, 50, 60, 10, 10);

			Rectangle2D box = board.calculateBoundingBox();
			// The union runs from 10 to 60 in x and from 10 to 70 in y: width 50, height 60.
			Assert.Equal(new[] { 10.0, 10, 50, 60 }, new[] { box.getX(), box.getY(), box.getWidth(), box.getHeight() });
			Assert.Equal(1, board.getLayersOfType(7).size());
			// Only the second layer has type 7, so it is the one layer found.
			Assert.Same(second, board.getLayersOfType(7).elementAt(0));
		}

		// DefaultPolygonEditor

		[Fact]
		public void ADraggedVertexMovesTheShapeItself()
		{
			BoardLayer layer;
			Board board = InputTests.OneLayer(out layer);
			EditablePolygon polygon = new EditablePolygon();
			polygon.setShape(Path(10, 10, 50, 10, 50, 50, 10, 50));
			layer.addPiece(polygon);
			TestView view = new TestView(board);

			// The click on the top edge selects the polygon; the drag then moves vertex 10,10 to
			// 4,20.
			view.Click(30, 10);
			view.Drag(10, 10, 4, 20);
			Rectangle2D box = polygon.getShape().getBounds2D();
			// The shape's left edge now starts at 4.
			Assert.Equal(4, box.getMinX());
			// 27,15 is inside the reshaped polygon, so a hit test there finds it.
			Assert.Same(polygon, board.getBase().getTopPieceAtPoint(new Point2D.Double(27, 15), view.Transform));
		}

		[Fact]
		public void TopEdgeHandlesStayOnTopWhenZoomedOut()
		{
			EditablePolygon diamond = new EditablePolygon();
			diamond.setShape(Path(30, 10, 50, 30, 30, 50, 10, 30));
			PieceEditor editor = diamond.createEditor();
			BoardTransform half = new BoardTransform();
			half.scale(0.5, 0.5);

			// At half scale, the top vertex 30,10 sits at device point 15,5 and the bottom vertex
			// 30,50 at 15,25, so the handles are matched in device units.
			Assert.Equal(PieceEditorConstants.NORTH_CLOSE, editor.isCloseEnough(half, new MouseEvent(0, 0, 15, 5, 1, false)));
			Assert.Equal(PieceEditorConstants.SOUTH_CLOSE, editor.isCloseEnough(half, new MouseEvent(0, 0, 15, 25, 1, false)));
		}

		// BoardShape

		[Fact]
		public void TheLabelRoomOfASquareIsMostOfIt()
		{
			BoardShape square = new BoardShape(Path(0, 0, 100, 0, 100, 100, 0, 100));
			Point2D centroid = square.getCentroid();
			Assert.Equal(50, centroid.getX(), 6);
			Assert.Equal(50, centroid.getY(), 6);
			// The square's centroid is its middle, and its label room is 90 of its 100 units each
			// way.
			Assert.Equal(90, square.getCentroidWidth(), 6);
			Assert.Equal(90, square.getCentroidHeight(), 6);
		}

		[Fact]
		public void ShapesWithCurvesCanBeEditedAndHitOnTheirLines()
		{
			GeneralPath path = new GeneralPath();
			path.moveTo(0, 0);
			path.lineTo(100, 0);
			path.curveTo(100, 50, 50, 100, 0, 100);
			path.closePath();
			EditablePolygon shape = new EditablePolygon();
			shape.setShape(path);

			Assert.NotNull(shape.createEditor());
			// 50,1 is one unit below the straight top edge, so the curved part does not stop the
			// line hit test.
			Assert.Equal(1, shape.howCloseIsPoint(new Point2D.Double(50, 1), new BoardTransform()), 6);
		}

		[Fact]
		public void TheStraightEdgeAfterACurveStartsWhereTheCurveEnds()
		{
			GeneralPath path = new GeneralPath();
			path.moveTo(0, 0);
			path.curveTo(50, 0, 100, 50, 100, 100);
			path.lineTo(0, 100);
			path.closePath();
			BoardShape shape = new BoardShape(path);

			// Inside: the line to the outside point crosses the closing edge, 0,100 to 0,0, once.
			Assert.True(shape.doesPointSelect(new Point2D.Double(10, 90)));
			// 1 off the edge from 100,100, where the curve ends, to 0,100.
			shape.setSelectOnLine(true);
			// 50,99 is one unit from the bottom edge, which runs from 100,100 to 0,100.
			Assert.Equal(1, shape.howCloseIsPoint(new Point2D.Double(50, 99), new BoardTransform()), 6);
		}
	}
}
