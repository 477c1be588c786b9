using drasalix.chess;
using Xunit;
using Rectangle2D = drasalix.chess.geom.Rectangle2D;
using Point2D = drasalix.chess.geom.Point2D;

namespace Chess.Tests
{
	public class PieceStoreTests
	{
		/// <summary>
		/// The same boxes on a board whose layer keeps them in the given store.
		/// </summary>
		private static Board BoardWith(BoardLayer layer, out BoardRectangle[] boxes)
		{
			Board board = new Board();
			board.addLayer(layer);
			boxes = new BoardRectangle[12];
			for (int i = 0; i < boxes.Length; i++)
				boxes[i] = BoardViewTests.Box(layer, (i * 37) % 90, (i * 53) % 80, 10 + i * 3, 25 - i);
			return board;
		}

		private static string Names(PieceSet found, BoardRectangle[] boxes)
		{
			string names = "";
			for (int i = 0; i < boxes.Length; i++)
				if (found.contains(boxes[i]))
					names += i + " ";
			return names;
		}

		[Fact]
		public void QuadTreeAndLinkedListStoresFindTheSamePieces()
		{
			BoardRectangle[] quadBoxes, listBoxes;
			Board quad = BoardWith(new BoardLayer(), out quadBoxes);
			// The way felix makes its layers: the store named by its class.
			Board list = BoardWith(new BoardLayer(java.lang.Class.FromType(typeof(LinkedListPieceStore))), out listBoxes);
			BoardTransform identity = new BoardTransform();

			for (double x = 0.5; x < 120; x += 7)
				for (double y = 0.5; y < 110; y += 9)
				{
					Point2D point = new Point2D.Double(x, y);
					Assert.Equal(Names(list.getBase().getPiecesAtPoint(point, identity), listBoxes),
						Names(quad.getBase().getPiecesAtPoint(point, identity), quadBoxes));
				}
			Rectangle2D band = new Rectangle2D.Double(-1.5, -1.5, 60.25, 70.25);
			string inBand = Names(quad.getBase().getPiecesAtRectangle(band, identity), quadBoxes);
			Assert.Equal(Names(list.getBase().getPiecesAtRectangle(band, identity), listBoxes), inBand);
			Assert.NotEqual("", inBand);
		}
	}
}
