using System.Threading;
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

		[Fact]
		public void TheOrderedStoreAnswersInTheOrderPiecesWereAdded()
		{
			Board board = new Board();
			BoardLayer layer = new BoardLayer(java.lang.Class.FromType(typeof(OrderedQuadTreePieceStore)));
			board.addLayer(layer);
			BoardViewTests.Box(layer, 10, 10, 30, 30);
			BoardRectangle second = BoardViewTests.Box(layer, 20, 20, 30, 30);
			BoardRectangle third = BoardViewTests.Box(layer, 15, 15, 30, 30);
			Point2D point = new Point2D.Double(25, 25);
			BoardTransform identity = new BoardTransform();

			// Moving a piece rebuilds the tree; the last one added stays on top.
			second.setBoundingBox(new Rectangle2D.Double(20, 20, 31, 31));
			Assert.Same(third, board.getBase().getTopPieceAtPoint(point, identity));
			layer.removePiece(third);
			Assert.Same(second, board.getBase().getTopPieceAtPoint(point, identity));
			Assert.Equal(2, board.getBase().getPiecesAtPoint(point, identity).size());
		}

		[Fact]
		public void ABatchInsertKeepsEveryItem()
		{
			drasalix.chess.@base.QuadTree tree = new drasalix.chess.@base.QuadTree();
			java.util.Vector items = new java.util.Vector(), boxes = new java.util.Vector();
			for (int i = 0; i < 4; i++)
			{
				items.addElement("item " + i);
				boxes.addElement(new Rectangle2D.Double(i * 20, i * 10, 5, 5));
			}
			tree.insert(items, boxes);
			Assert.Equal(4, tree.getAll().size());
			Assert.Equal(1, tree.findAtPoint(new Point2D.Double(61, 31)).size());
		}

		/// <summary>
		/// Runs the given action on each item of the tree.
		/// </summary>
		private class Operation : drasalix.chess.@base.QuadTreeOperation
		{
			private readonly System.Action<object> action;

			public Operation(System.Action<object> action) { this.action = action; }

			public override void operate(object @object) => action(@object);
		}

		private static Thread Started(ThreadStart run)
		{
			Thread thread = new Thread(run) { IsBackground = true };
			thread.Start();
			return thread;
		}

		[Fact]
		public void TheQuadTreeLockKeepsEveryInsert()
		{
			drasalix.chess.@base.QuadTree tree = new drasalix.chess.@base.QuadTree();
			tree.insert("root", new Rectangle2D.Double(0, 0, 50, 50));
			// An operation that throws still gives the read lock back, so the next insert is
			// linked in at once instead of blocking every later reader.
			Assert.Throws<System.InvalidOperationException>(() =>
				tree.operateOnAll(new Operation(item => { throw new System.InvalidOperationException(); })));
			tree.insert("a", new Rectangle2D.Double(10, 10, 5, 5));
			Assert.True(Started(() => tree.getAll()).Join(5000));

			// An insert left pending by a reader holds a second writer back until it is linked in;
			// b and c would otherwise go under the same parent, and c would replace b.
			ManualResetEventSlim reading = new ManualResetEventSlim(), done = new ManualResetEventSlim();
			Thread reader = Started(() => tree.operateOnAll(new Operation(item => { reading.Set(); done.Wait(5000); })));
			Assert.True(reading.Wait(5000));
			tree.insert("b", new Rectangle2D.Double(30, 10, 5, 5));
			Thread writer = Started(() => tree.insert("c", new Rectangle2D.Double(10, 30, 5, 5)));
			writer.Join(500);
			done.Set();
			Assert.True(reader.Join(5000) && writer.Join(5000));
			Assert.Equal(4, tree.getAll().size());
		}
	}
}
