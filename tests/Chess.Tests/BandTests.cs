/*
 * Tests the band drawing of a CBoardView: the rubber line while a polygon is being created,
 * selecting a polygon just created, and the outline or box shown while a whole shape is dragged.
 * Each test builds a one-layer board, drives TestView with mouse calls, then paints into a bitmap
 * and samples pixel brightness.
 */
using System.Drawing;
using System.Windows.Forms;
using drasalix.chess;
using Xunit;

namespace Chess.Tests
{
	/// <summary>
	/// Shows a whole-shape move as a box around the shape.
	/// </summary>
	internal class BoxMovePolygon : EditablePolygon
	{
		private class BoxEditor : DefaultPolygonEditor
		{
			public BoxEditor(BoardShape shape) : base(shape) { }

			/// <summary>
			/// Only the SHAPE edit type becomes BOX; every other type from the base editor passes
			/// through, so vertex and edge edits work as in DefaultPolygonEditor.
			/// </summary>
			public override int getEditType() =>
				base.getEditType() == PieceEditorConstants.SHAPE ? PieceEditorConstants.BOX : base.getEditType();
		}

		public override PieceEditor createEditor() => new BoxEditor(this);
	}

	public class BandTests
	{
		/// <summary>
		/// A view in create mode with a polygon started at 20,100, over a board whose right half
		/// is black.
		/// </summary>
		private static TestView Creating()
		{
			BoardLayer layer;
			Board board = InputTests.OneLayer(out layer);
			layer.addPiece(new BoardPoint(100, 0, 200));
			EditablePolygon polygon = new EditablePolygon();
			polygon.create();
			layer.addPiece(polygon);
			TestView view = new TestView(board);
			// The polygon has to be the band's editable piece before create mode starts, so the
			// click at 20,100 becomes its first vertex.
			view.boardView.@base.getBand().setEditablePiece(polygon);
			view.boardView.enterCreateMode();
			view.Click(20, 100);
			return view;
		}

		private static TestView Square(EditablePolygon polygon, double scale)
		{
			BoardLayer layer;
			Board board = InputTests.OneLayer(out layer);
			polygon.setShape(ShapeTests.Path(10, 10, 50, 10, 50, 50, 10, 50));
			layer.addPiece(polygon);
			TestView view = new TestView(board);
			BoardTransform zoom = new BoardTransform();
			zoom.scale(scale, scale);
			view.boardView.setTransform(zoom);
			view.PaintNow();
			return view;
		}

		[Fact]
		public void TheCreateLineRunsFromTheLastPointToThePointer()
		{
			TestView view = Creating();
			view.Move(180, 100);
			using (Bitmap screen = view.Paint())
			{
				// The line from 20,100 to 180,100 is horizontal, so 60,100 lies on it and 60,99,
				// one pixel above, does not.
				Assert.True(DrawingTests.Dark(screen, 60, 100));
				Assert.False(DrawingTests.Dark(screen, 60, 99));
			}
		}

		[Fact]
		public void TheCreateLineInvertsWhatItCrossesAndLeavesNoTrail()
		{
			TestView view = Creating();
			view.Move(180, 100);
			using (Bitmap screen = view.Paint())
				Assert.False(DrawingTests.Dark(screen, 150, 100));
			view.Move(180, 180);
			using (Bitmap screen = view.Paint())
			{
				// After the pointer moves to 180,180 the old line has to be gone: 150,100 is black
				// again and 60,100 is back to white.
				Assert.True(DrawingTests.Dark(screen, 150, 100));
				Assert.False(DrawingTests.Dark(screen, 60, 100));
			}
		}

		[Fact]
		public void APolygonJustCreatedIsSelectedByAClickOnItsEdge()
		{
			TestView view = Creating();
			AbstractPiece polygon = (AbstractPiece)view.boardView.@base.getBand().getEditablePiece();
			view.Click(60, 60);
			view.Click(60, 140);
			// 40,80 lies on the edge from the first vertex 20,100 to 60,60, since that edge drops
			// one unit in y for each unit in x.
			view.Click(21, 101);
			view.Click(40, 80);
			Assert.True(polygon.isSelected());
		}

		[Fact]
		public void MovingAShapeOnALayerWithNoExtraTransformShowsItsOutline()
		{
			EditablePolygon polygon = new EditablePolygon();
			TestView view = Square(polygon, 1);
			// The click on the top edge selects the polygon, so the following press and drag move
			// the whole shape.
			view.Click(30, 10);
			view.Press(TestView.At(30, 10));
			view.Move(30, 20, MouseButtons.Left);
			view.Move(30, 30, MouseButtons.Left);
			using (Bitmap screen = view.Paint())
				Assert.True(DrawingTests.Dark(screen, 20, 30));
			view.Release(TestView.At(30, 30));
			// The release ends the move: the bounding box's y goes from 10 to 30.
			Assert.Equal(30, polygon.getBoundingBox().getY());
		}

		[Fact]
		public void TheMoveBoxIsDrawnWhereTheShapeIsOnScreen()
		{
			TestView view = Square(new BoxMovePolygon(), 2);
			view.Click(60, 20);
			view.Press(TestView.At(60, 20));
			view.Move(60, 30, MouseButtons.Left);
			view.Move(60, 40, MouseButtons.Left);

			// The shape covers 20..100 on screen; the box has moved down by 20.
			using (Bitmap screen = view.Paint())
			{
				// A downward move of 20 puts the box's top edge at 40 and its bottom edge at 120;
				// x 90 is within the 20..100 span.
				Assert.True(DrawingTests.Dark(screen, 90, 40));
				Assert.True(DrawingTests.Dark(screen, 90, 120));
			}
		}
	}
}
