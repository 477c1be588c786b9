/*
 * Hosts the chess board in a Windows Forms control and hands its painting and mouse input to a
 * BoardView, which draws through a CComponent wrapping this control. A board given to setBoard is
 * held here and passed to the view only once the view already has one, or when the control next
 * paints. Forms mouse events are turned into the package's MouseEvent objects. A press sets down
 * so that moves until the release are reported as drags, and the press's click count is kept for
 * the release. The BoardListener callbacks do nothing here.
 */
namespace drasalix.chess.graphics
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using Microsoft.Win32;
	using com.ms.com;
	using java.awt;
	using java.applet;

	using drasalix.chess;
	using drasalix.chess.mouse;
	using drasalix.chess.geom;
	using drasalix.chess.graphics;

	/// <summary>
	///    Summary description for CBoardView
	///    An element view board fr .NET
	/// </summary>
	[ToolboxItem(false)]
	[DesignerCategory("code")]
	public class CBoardView : System.Windows.Forms.UserControl, drasalix.chess.BoardListener
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// The board last given to setBoard; OnPaint draws nothing while it is null.
		/// </summary>
		private drasalix.chess.Board enclosedBoard = null;
		public drasalix.chess.BoardView boardView;
		public java.awt.Panel panel = new java.awt.Panel();
		/// <summary>
		/// True from a mouse press until the next release; it picks between mouseDragged and
		/// mouseMoved.
		/// </summary>
		public System.Boolean down = false;

		public CBoardView()
		{
			// The view is given a CComponent over this control, through which it can reach this
			// control's size, graphics and cursor.
			this.boardView = new drasalix.chess.BoardView(new drasalix.chess.graphics.CComponent(this));
			this.InitializeComponent();
		}

		public virtual int getWidth()
		{
			return this.Width;
		}

		public virtual int getHeight()
		{
			return this.Height;
		}

		public virtual void setDoubleBuffering(System.Boolean value)
		{
			this.boardView.setDoubleBuffering(value);
		}

		public virtual void setTransform(drasalix.chess.geom.AffineTransform affineTransform)
		{
			this.boardView.setTransform(affineTransform);
		}

		public virtual void enterSelectMode()
		{
			this.boardView.enterSelectMode();
		}

		public virtual drasalix.chess.Board getBoard()
		{
			return this.enclosedBoard;
		}

		public virtual void setBoard(drasalix.chess.Board board)
		{
			this.enclosedBoard = board;
			// Until the view holds a board, the new one only waits here for OnPaint to pass it on;
			// after that it goes straight to the view. Setting null after a board was shown also
			// sets null on the view, and OnPaint then stops drawing.
			if (this.boardView.getBoard() != null)
				this.boardView.setBoard(this.enclosedBoard);
		}

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			if (this.enclosedBoard != null)
			{
				if (this.boardView.getBoard() == null)
					this.boardView.setBoard(this.enclosedBoard);
				// Each paint wraps the event's Graphics anew, and the save and restore around the
				// view's paint undo any transform, clip, pen, brush or font it changes.
				drasalix.chess.graphics.CGraphics g = new drasalix.chess.graphics.CGraphics(e.Graphics);
				drasalix.chess.graphics.CGraphicsState state = g.save();
				this.boardView.paint(g);
				g.restore(state);
				// base.OnPaint, which raises the Paint event, runs only when a board is set.
				base.OnPaint(e);
			}
		}

		public virtual void setBackground(drasalix.chess.graphics.CColor color)
		{
			this.boardView.setBackground(color);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(System.Boolean disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.Name = "CBoardView";
			this.MouseLeave += new System.EventHandler(this.CBoardView_MouseLeave);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.CBoardView_MouseMove);
			this.MouseHover += new System.EventHandler(this.CBoardView_MouseHover);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CBoardView_MouseUp);
			this.MouseEnter += new System.EventHandler(this.CBoardView_MouseEnter);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CBoardView_MouseDown);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// The click count of the last press. Forms reports 1 on the release of a double click,
		/// where Java reports the press's count.
		/// </summary>
		private int clicks = 0;

		private drasalix.chess.mouse.MouseEvent mouseEvent(System.Windows.Forms.MouseEventArgs e)
		{
			// Press, click and move use the click count Forms reports and never mark a popup
			// trigger.
			return mouseEvent(e, e.Clicks, false);
		}

		/// <summary>
		/// Coordinates are in control pixels and the id is always zero. Shift, Ctrl and the right
		/// button become the Java modifier bits 1, 2 and 4 (button 3) that the view tests, and a
		/// right-button release is the popup trigger, as on Windows.
		/// </summary>
		private drasalix.chess.mouse.MouseEvent mouseEvent(System.Windows.Forms.MouseEventArgs e, int clicks, System.Boolean release)
		{
			bool right = (e.Button & MouseButtons.Right) != 0;
			// Example: Ctrl held with the right button gives 2 | 4 = 6; with Shift also held, 7.
			int modifiers = ((Control.ModifierKeys & Keys.Shift) != 0 ? 1 : 0) | ((Control.ModifierKeys & Keys.Control) != 0 ? 2 : 0) | (right ? 4 : 0);
			return new drasalix.chess.mouse.MouseEvent(0, modifiers, e.X, e.Y, clicks, release && right);
		}

		private drasalix.chess.mouse.MouseEvent mouseEventDouble(System.Windows.Forms.MouseEventArgs e)
		{
			// A double click is sent with no modifier bits and a count of 2.
			return new drasalix.chess.mouse.MouseEvent(0, 0, e.X, e.Y, 2, false);
		}

		private MouseEvent mouseEvent(System.EventArgs e)
		{
			// Enter and leave carry no position in Forms, so the view gets an event at 0, 0 with
			// no modifiers and a count of 0.
			return new MouseEvent(0, 0, 0, 0, 0, false);
		}

		private void CBoardView_MouseClick(System.Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.boardView.mouseClicked(this.mouseEvent(e));
		}

		private void CBoardView_MouseEnter(System.Object sender, System.EventArgs e)
		{
			this.boardView.mouseEntered(this.mouseEvent(e));
		}

		private void CBoardView_MouseHover(System.Object sender, System.EventArgs e)
		{
		}

		private void CBoardView_MouseLeave(System.Object sender, System.EventArgs e)
		{
			this.boardView.mouseExited(this.mouseEvent(e));
		}

		private void CBoardView_MouseMove(System.Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (this.down)
				this.boardView.mouseDragged(this.mouseEvent(e));
			else
				this.boardView.mouseMoved(this.mouseEvent(e));
		}

		private void CBoardView_MouseUp(System.Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.down = false;
			// The release carries the count stored at the press, not the one on e, and down is
			// cleared first so that a following move is reported as a move.
			this.boardView.mouseReleased(this.mouseEvent(e, this.clicks, true));
		}

		private void CBoardView_MouseDown(System.Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.down = true;
			this.clicks = e.Clicks;
			this.boardView.mousePressed(this.mouseEvent(e));
		}

		private void CBoardView_MouseDoubleClick(System.Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.boardView.mouseClicked(this.mouseEventDouble(e));
		}

		/// <summary>
		/// Board notifications are accepted and have no effect on this control.
		/// </summary>
		public virtual void boardAddPiece(drasalix.chess.Piece piece)
		{
		}

		public virtual void boardAddPieces(drasalix.chess.PieceSet set)
		{
		}

		public virtual void boardBlockTillPaint()
		{
		}

		public virtual void boardCatchupNow()
		{
		}

		public virtual void boardDeselectPiece(Piece piece)
		{
		}

		public virtual void boardDeselectPieces(PieceSet set)
		{
		}

		public virtual void boardHidePiece(Piece piece)
		{
		}

		public virtual void boardHidePieces(PieceSet set)
		{
		}

		public virtual void boardReconfigure()
		{
		}

		public virtual void boardRemovePiece(Piece piece)
		{
		}

		public virtual void boardRemovePieces(PieceSet set)
		{
		}

		public virtual void boardRestartListening()
		{
		}

		public virtual void boardSelectPiece(Piece piece)
		{
		}

		public virtual void boardSelectPieces(PieceSet set)
		{
		}

		public virtual void boardShowPiece(Piece piece)
		{
		}

		public virtual void boardShowPieces(PieceSet set)
		{
		}

		public virtual void boardSuspendListening()
		{
		}
	}
}
