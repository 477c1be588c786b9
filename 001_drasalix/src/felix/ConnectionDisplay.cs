/*
 * Shows a 118-pixel square board with a fixed, unselectable centre square and six connection
 * pieces around it. Four pieces are side lines from the square to the view edge, and two are width
 * and height lines inside the square. Selecting a piece makes it `current`, deselects the others
 * and tells the panel through updateFromTextFields and newCurrent. The edit methods show the piece
 * set for a component, a vertical bar, a horizontal bar or nothing. Callers select and assign
 * connections by integer codes: 0 to 3 for sides, 6 and 7 for width and height.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using com.ms.vjsharp.awt.events;

using drasalix.chess;
using drasalix.chess.geom;
using drasalix.chess.graphics;
using drasalix.helix.core;

using java.awt.@event;
namespace drasalix.felix
{
	public class ConnectionDisplay : CBoardView
	{
		private const int SIDE_LEFT = 0;
		private const int SIDE_RIGHT = 1;
		private const int SIDE_TOP = 2;
		private const int SIDE_BOTTOM = 3;
		private const int CONNECTION_WIDTH = 6;
		private const int CONNECTION_HEIGHT = 7;
		/// <summary>
		/// Returned by getEditSide when no piece is current.
		/// </summary>
		private const int NO_SIDES = 19;

		public Board board = new Board();

		private const int size = 118;

		/// <summary>
		/// Centre coordinate of the view, used as the line position for all six pieces.
		/// </summary>
		private const int half = 59;

		private const int third = 39;

		/// <summary>
		/// The centre square spans 39 to 78 on each axis. Left runs from x=38, just outside it, to
		/// the view edge at 0; right runs from 79 to 117; width and height stay inside, from 40 to
		/// 77.
		/// </summary>
		public ConnectionPiece left = new ConnectionPiece(new drasalix.chess.geom.Point(38, half), new drasalix.chess.geom.Point(0, half));

		public ConnectionPiece right = new ConnectionPiece(new drasalix.chess.geom.Point(79, half), new drasalix.chess.geom.Point(117, half));

		public ConnectionPiece top = new ConnectionPiece(new drasalix.chess.geom.Point(half, 38), new drasalix.chess.geom.Point(half, 0));

		public ConnectionPiece bottom = new ConnectionPiece(new drasalix.chess.geom.Point(half, 79), new drasalix.chess.geom.Point(half, 117));

		public ConnectionPiece width = new ConnectionPiece(new drasalix.chess.geom.Point(40, half), new drasalix.chess.geom.Point(77, half));

		public ConnectionPiece height = new ConnectionPiece(new drasalix.chess.geom.Point(half, 40), new drasalix.chess.geom.Point(half, 77));

		/// <summary>
		/// The one selected connection piece, or null when none is selected.
		/// </summary>
		public ConnectionPiece current = null;
		public ConnectionInterface panel = null;
		/// <summary>
		/// The board area of interest covers 0 to 117, matching the 118-pixel size. editNone at the
		/// end hides every piece and clears selection, so the view starts with nothing to edit.
		/// </summary>
		public ConnectionDisplay(ConnectionInterface panel)
		{
			this.panel = panel;
			this.setBoard(board);
			this.setTransform(new AffineTransform());
			this.enterSelectMode();
			drasalix.chess.geom.Rectangle2D componentRectangle = new Rectangle2D.Double(39, 39, 39, 39);
			BoardShape componentShape = new BoardShape(componentRectangle);
			componentShape.setSelectable(false);
			BoardLayer layer = new BoardLayer();
			board.addLayer(layer);
			this.Size = new System.Drawing.Size(size, size);
			board.setAreaOfInterest(new Rectangle2D.Double(0, 0, 117, 117));
			layer.addPiece(componentShape);
			layer.setPaint(Colors.outline());
			left.setSelectable(true);
			layer.addPiece(left);
			layer.addPiece(right);
			layer.addPiece(top);
			layer.addPiece(bottom);
			layer.addPiece(width);
			layer.addPiece(height);
			layer.setSelectable(true);
			this.editNone();
		}
		public override void  boardDeselectPiece(Piece piece)
		{
			base.boardDeselectPiece(piece);
			// Current is cleared only if the deselected piece is the current one.
			if (piece == (Piece) current)
				current = null;
		}
		public override void  boardSelectPiece(Piece piece)
		{
			base.boardSelectPiece(piece);
			if (piece is ConnectionPiece)
			{
				// When another piece was current, the panel reads its text fields before current
				// changes, so those values go with the previous piece.
				if (current != null)
					panel.updateFromTextFields();
				current = (ConnectionPiece) piece;
				// Leaves only the newly selected piece selected before the panel is told about the
				// new current.
				this.clearNotSelected();
				panel.newCurrent();
			}
			else
				current = null;
		}
		public virtual void  clearNotSelected()
		{
			if (left != current)
				left.deselect();
			if (right != current)
				right.deselect();
			if (top != current)
				top.deselect();
			if (bottom != current)
				bottom.deselect();
			if (width != current)
				width.deselect();
			if (height != current)
				height.deselect();
		}

		/// <summary>
		/// Throws when nothing is current; getEditSide returns NO_SIDES in that case instead.
		/// </summary>
		public virtual int getConnectionType()
		{
			if (current == width)
			{
				return CONNECTION_WIDTH;
			}
			else
			{
				if (current == height)
				{
					return CONNECTION_HEIGHT;
				}
				else
				{
					if (current == left)
					{
						return SIDE_LEFT;
					}
					else
					{
						if (current == right)
						{
							return SIDE_RIGHT;
						}
						else
						{
							if (current == top)
							{
								return SIDE_TOP;
							}
							else
							{
								if (current == bottom)
								{
									return SIDE_BOTTOM;
								}
							}
						}
					}
				}
			}
			throw new java.lang.RuntimeException("Internal Error");
		}
		public virtual ConnectionPiece getCurrent()
		{
			return current;
		}
		public virtual int getEditSide()
		{
			if (left == current)
			{
				return SIDE_LEFT;
			}
			else
			{
				if (right == current)
				{
					return SIDE_RIGHT;
				}
				else
				{
					if (top == current)
					{
						return SIDE_TOP;
					}
					else
					{
						if (bottom == current)
						{
							return SIDE_BOTTOM;
						}
						else
						{
							if (width == current)
							{
								return CONNECTION_WIDTH;
							}
							else
							{
								if (height == current)
								{
									return CONNECTION_HEIGHT;
								}
								else
								{
									return NO_SIDES;
								}
							}
						}
					}
				}
			}
		}
		public virtual drasalix.chess.geom.Dimension getPreferredSize()
		{
			return new drasalix.chess.geom.Dimension(size, size);
		}
		/// <summary>
		/// The size layouts ask for, as getPreferredSize gives it.
		/// </summary>
		public override System.Drawing.Size GetPreferredSize(System.Drawing.Size proposedSize)
		{
			drasalix.chess.geom.Dimension preferred = getPreferredSize();
			return new System.Drawing.Size(preferred.width, preferred.height);
		}
		/// <summary>
		/// Width and height are the internal connections; the four sides are external.
		/// </summary>
		public virtual bool isCurrentInternal()
		{
			return current == width || current == height;
		}
		public virtual bool isEditing()
		{
			return current != null;
		}
		public virtual void  editComponent()
		{
			left.show();
			right.show();
			top.show();
			bottom.show();
			width.show();
			height.show();
			this.boardCatchupNow();
		}
		/// <summary>
		/// A vertical bar offers only left and right; editHBar offers only top and bottom.
		/// </summary>
		public virtual void  editVBar()
		{
			left.show();
			right.show();
			top.hide();
			bottom.hide();
			width.hide();
			height.hide();
			this.boardCatchupNow();
		}
		public virtual void  editHBar()
		{
			left.hide();
			right.hide();
			top.show();
			bottom.show();
			width.hide();
			height.hide();
			this.boardCatchupNow();
		}
		public virtual void  editNone()
		{
			left.hide();
			right.hide();
			top.hide();
			bottom.hide();
			width.hide();
			height.hide();
			// Besides hiding every piece, this also drops any selection.
			this.getBoard().clearSelection();
			this.boardCatchupNow();
		}
		/// <summary>
		/// The selection is cleared first, so only the chosen piece stays selected. Any code other
		/// than 0 to 3, 6 or 7 throws, including NO_SIDES.
		/// </summary>
		public virtual void  selectSide(int side)
		{
			this.getBoard().clearSelection();
			switch (side)
			{
				case SIDE_LEFT: 
					left.select();
					break;

				case SIDE_RIGHT: 
					right.select();
					break;

				case SIDE_TOP: 
					top.select();
					break;

				case SIDE_BOTTOM: 
					bottom.select();
					break;

				case CONNECTION_WIDTH: 
					width.select();
					break;

				case CONNECTION_HEIGHT: 
					height.select();
					break;

				default: 
					throw new java.lang.IllegalArgumentException("Invalid select side");

			}
		}
		/// <summary>
		/// Takes the same codes as selectSide and throws for any other value.
		/// </summary>
		public virtual void  setConnection(Connection connection, int connectionType)
		{
			switch (connectionType)
			{
				case SIDE_LEFT: 
					left.setConnection(connection);
					break;

				case SIDE_RIGHT: 
					right.setConnection(connection);
					break;

				case SIDE_BOTTOM: 
					bottom.setConnection(connection);
					break;

				case SIDE_TOP: 
					top.setConnection(connection);
					break;

				case CONNECTION_WIDTH: 
					width.setConnection(connection);
					break;

				case CONNECTION_HEIGHT: 
					height.setConnection(connection);
					break;

				default: 
					throw new java.lang.RuntimeException("set connection exception");

			}
		}
	}
}
