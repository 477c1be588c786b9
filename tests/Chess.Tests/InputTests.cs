/*
 * Input tests for CBoardView: a double click delivered the way Windows Forms sends it, a
 * right-button drag, and a right click that opens the layer's popup menu and hands the chosen item
 * to the piece. RecordingBox counts double clicks and keeps the last command, and OneLayer builds
 * the one-layer board the other test files share.
 */
using System.Windows.Forms;
using drasalix.chess;
using drasalix.chess.graphics;
using Xunit;
using Rectangle2D = drasalix.chess.geom.Rectangle2D;

namespace Chess.Tests
{
	/// <summary>
	/// A box that records the clicks and popup commands it gets.
	/// </summary>
	internal class RecordingBox : BoardRectangle
	{
		public int doubleClicks;
		public string command;

		public override void doubleClick() => doubleClicks++;

		public override void popupAction(string actionCommand) => command = actionCommand;
	}

	public class InputTests
	{
		internal static Board OneLayer(out BoardLayer layer)
		{
			Board board = new Board();
			layer = new BoardLayer();
			board.addLayer(layer);
			return board;
		}

		// CBoardView input

		[Fact]
		public void DoubleClickReachesThePieceThoughFormsReportsOneClickOnTheRelease()
		{
			BoardLayer layer;
			Board board = OneLayer(out layer);
			RecordingBox box = new RecordingBox();
			box.setBoundingBox(new Rectangle2D.Double(10, 10, 20, 20));
			layer.addPiece(box);
			TestView view = new TestView(board);

			// A full click, then a press with a click count of 2 and a release that reports 1,
			// must add up to exactly one double click.
			view.Click(15, 15);
			view.Press(TestView.At(15, 15, MouseButtons.Left, 2));
			view.Release(TestView.At(15, 15, MouseButtons.Left, 1));
			Assert.Equal(1, box.doubleClicks);
		}

		[Fact]
		public void RightButtonDragSelectsNothing()
		{
			BoardLayer layer;
			Board board = OneLayer(out layer);
			BoardViewTests.Box(layer, 10, 10, 20, 20);
			TestView view = new TestView(board);

			// A left-button band over this path would take the box at 10..30; with the right
			// button nothing may be selected.
			view.Press(TestView.At(5, 5, MouseButtons.Right));
			view.Move(40, 20, MouseButtons.Right);
			view.Move(70, 40, MouseButtons.Right);
			view.Release(TestView.At(70, 40, MouseButtons.Right));
			Assert.Equal(0, board.getSelection().size());
		}

		// CPopupMenu

		[Fact]
		public void RightClickShowsTheLayersMenuAndTheChosenItemReachesThePiece()
		{
			BoardLayer layer;
			Board board = OneLayer(out layer);
			ContextMenuStrip strip = new ContextMenuStrip();
			strip.Items.Add("Cut");
			strip.Items.Add("Delete");
			layer.setPopupMenu(new CPopupMenu(strip));
			RecordingBox box = new RecordingBox();
			box.setBoundingBox(new Rectangle2D.Double(10, 10, 20, 20));
			layer.addPiece(box);
			TestView view = new TestView(board);

			view.Press(TestView.At(15, 15, MouseButtons.Right));
			view.Release(TestView.At(15, 15, MouseButtons.Right));
			// The right click has to leave the layer's menu open.
			Assert.True(strip.Visible);
			// Item 1 is "Delete"; its text has to arrive at the piece as the command.
			strip.Items[1].PerformClick();
			strip.Close();
			Assert.Equal("Delete", box.command);
			// The right click leaves the selection empty.
			Assert.Equal(0, board.getSelection().size());
		}
	}
}
