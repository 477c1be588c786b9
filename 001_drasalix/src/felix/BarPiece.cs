/*
 * Shows one helix bar on the board as a dashed line with a 9-pixel handle, and lets the user drag
 * the bar along its single axis. The constructor takes the bar from the connected object and
 * builds four BarExternalPiece objects, one for each side. updateBox works out the bounding box
 * from the bar's distance, the editor's scroll offset and the bar's chain index, and then updates
 * those four pieces. select and dragToLocation both call updateBox and then showExternals between
 * a suspend and an inform on the board, so listeners see a single change. Only the handle box
 * responds to hit tests, and the inside flag decides whether handles sit within the adorned area
 * or past the outer border.
 */
namespace drasalix.felix {
	public class BarPiece: drasalix.chess.AbstractPiece {
		public const int HORIZONTAL = 1;
		public const int VERTICAL = 2;
		public const int SPACING = 2;
		public const int BAR_WIDTH = 5;
		public const int HANDLE_LENGTH = 8;
		/// <summary>
		/// Number of other bars at the same position, as set by updateBox. When it is above zero,
		/// the line is drawn with a stroke of width identicalBars + 1 and the handle is painted in
		/// the warning color.
		/// </summary>
		private int identicalBars;
		private EditorInterface felixEditor;
		private drasalix.helix.core.ConnectedObject connectedObject;
		private drasalix.helix.HelixBar bar;
		private BarEditor barEditor;
		private BarExternalPiece left;
		private BarExternalPiece right;
		private BarExternalPiece top;
		private BarExternalPiece bottom;
		/// <summary>
		/// Position of the bar in its chain, as set by updateBox; it stays -1 until then. Each step
		/// shifts the handle by 10 pixels: a 9-pixel handle plus a 1-pixel gap.
		/// </summary>
		private int index;
		private bool inside;
		public BarPiece(drasalix.helix.core.ConnectedObject connectedObject, EditorInterface felixEditor):
			base() {
			identicalBars = 0;
			this.felixEditor = null;
			barEditor = null;
			left = null;
			right = null;
			top = null;
			bottom = null;
			index = -1;
			inside = false;
			this.connectedObject = connectedObject;
			this.felixEditor = felixEditor;
			// The cast throws InvalidCastException if the connected object does not hold a
			// HelixBar.
			bar = (drasalix.helix.HelixBar)connectedObject.getObject();
			// The sides must match the cases in getBarExternalPiece.
			left = new BarExternalPiece(this, drasalix.helix.Helix.LEFT, felixEditor);
			right = new BarExternalPiece(this, drasalix.helix.Helix.RIGHT, felixEditor);
			top = new BarExternalPiece(this, drasalix.helix.Helix.TOP, felixEditor);
			bottom = new BarExternalPiece(this, drasalix.helix.Helix.BOTTOM, felixEditor);
			// Starts with a 4 by 4 box at (3,3); updateBox replaces it with bounds taken from the
			// bar's distance.
			setBox(3, 3, 4, 4);
		}
		public virtual drasalix.helix.core.ConnectedObject getConnectedObject() {
			return connectedObject;
		}
		public virtual BarExternalPiece getRight() {
			return right;
		}
		public virtual BarExternalPiece getLeft() {
			return left;
		}
		public virtual BarExternalPiece getTop() {
			return top;
		}
		public virtual BarExternalPiece getBottom() {
			return bottom;
		}
		public virtual void updateConnections() {
			// Refreshes the whole helix first, so the connection display then draws from updated
			// data.
			felixEditor.updateHelix();
			felixEditor.updateConnectionDisplay();
		}
		public virtual void startTransaction(System.String transactionName) {
			felixEditor.startTransaction(transactionName, this);
		}
		public virtual void endTransaction() {
			felixEditor.endTransaction(this);
		}
		public virtual void cancelTransaction(System.String reason) {
			felixEditor.cancelTransaction(reason);
		}
		public virtual void updateConnectionsAndHold() {
			// Passes the bar's current location back through dragToLocation. This clamps it into
			// the layout and refreshes the helix, box and side pieces; only Y counts for
			// horizontal bars and only X for vertical ones.
			dragToLocation(bar.getLocation().X, bar.getLocation().Y);
		}
		public virtual drasalix.chess.geom.Rectangle getBox() {
			drasalix.chess.geom.Rectangle2D bounds = getBoundingBox();
			// Casting to int truncates the double bounds toward zero.
			return new drasalix.chess.geom.Rectangle((int)bounds.getX(), (int)bounds.getY(), (int)bounds.getWidth(), (int)bounds.getHeight());
		}
		public override drasalix.chess.PieceEditor getEditor() {
			// Creates one editor per piece the first time it is asked for, and reuses it after
			// that.
			if (barEditor == null)
				barEditor = new BarEditor(this);
			return barEditor;
		}
		public override bool doesPointSelect(drasalix.chess.geom.Point2D point) {
			// Only the handle selects the bar; a click on the dashed line does not.
			return getHandleBox().contains(point);
		}
		public virtual drasalix.helix.HelixBar getBar() {
			return bar;
		}
		public virtual BarExternalPiece getBarExternalPiece(int side) {
			switch (side) {
				case drasalix.helix.Helix.LEFT:
					return left;
				case drasalix.helix.Helix.RIGHT:
					return right;
				case drasalix.helix.Helix.TOP:
					return top;
				case drasalix.helix.Helix.BOTTOM:
					return bottom;
			}
			// Any side value other than the four Helix sides returns null.
			return null;
		}// getBarExternalPiece
		public override void draw(drasalix.chess.BoardContext context, drasalix.chess.geom.Rectangle2D bounds) {
			if (inside)
				drawInside(context, bounds);
			else
				drawOutside(context, bounds);
		}
		// draw
		public virtual void drawInside(drasalix.chess.BoardContext context, drasalix.chess.geom.Rectangle2D bounds) {
			// Draws 4-pixel dashes with 4-pixel gaps. For a width of 38, (38-2)/8 truncates to 4
			// dashes at 0–4, 8–12, 16–20 and 24–28, and a final solid stretch then runs from 32 to
			// 36.
			drasalix.chess.geom.GeneralPath line = new drasalix.chess.geom.GeneralPath();
			int xDashes, x, i, yDashes, y, j;
			if (isHorizontal()) {
				line.moveTo(0, scrollDistance());
				xDashes = System.Math.Abs((int)((bounds.getWidth() - 2) / 8));
				x = 0;
				for (i = 0; i < xDashes; i++) {
					x += 4;
					line.lineTo(x, scrollDistance());
					x += 4;
					line.moveTo(x, scrollDistance());
				}
				line.lineTo((int)(bounds.getWidth()-2), scrollDistance());
			} else {
				line.moveTo(scrollDistance(), 0); 
				yDashes = System.Math.Abs((int)((bounds.getHeight() - 2) / 8));
				y = 0;
				for (j = 0; j < yDashes; j++) {
					y += 4;
					line.lineTo(scrollDistance(), y);
					y += 4;
					line.moveTo(scrollDistance(), y);
				}
				line.lineTo(scrollDistance(), (int)(bounds.getHeight()-2));
			}
			context.setPaint(Colors.bar());
			// The stroke is saved and restored so that the wider duplicate-bar stroke does not
			// carry over to later drawing on the same context.
			drasalix.chess.graphics.CStroke oldStroke = context.getStroke();
			if (identicalBars > 0)
				context.setStroke(new drasalix.chess.graphics.CBasicStroke(Colors.bar(), identicalBars + 1));
			context.draw(line);
			context.setStroke(oldStroke);
			// With no duplicates, the handle is filled in the bar color set above.
			if (identicalBars > 0)
				context.setPaint(Colors.warning());
			// start of the handle
			if (isHorizontal())
				context.fill3DRect((int)bounds.getWidth() - index*10 + 1, (int)(bounds.getY()), 9, (int)(bounds.getHeight()), true);
			else
				context.fill3DRect((int)(bounds.getX()), (int)bounds.getHeight() - index*10 + 1, (int)(bounds.getWidth()), 9, true);
		}// drawInside
		/// <summary>
		/// Draws the same dashed line as drawInside, but puts the handle past the editor's outer
		/// border. For example, index 2 puts a horizontal handle at outerBorderRight + 21.
		/// </summary>
		public virtual void drawOutside(drasalix.chess.BoardContext context, drasalix.chess.geom.Rectangle2D bounds) {
			drasalix.chess.geom.GeneralPath line = new drasalix.chess.geom.GeneralPath();
			int xDashes, x, i, yDashes, y, j;
			// make the line
			if (isHorizontal()) {
				line.moveTo(0, scrollDistance());
				xDashes = System.Math.Abs((int)((bounds.getWidth() - 2) / 8));
				x = 0;
				for (i = 0; i < xDashes; i++) {
					x += 4;
					line.lineTo(x, scrollDistance());
					x += 4;
					line.moveTo(x, scrollDistance());
				}
				line.lineTo((int)(bounds.getWidth()-2), scrollDistance());
			} else {
				line.moveTo(scrollDistance(), 0); 
				yDashes = System.Math.Abs((int)((bounds.getHeight() - 2) / 8));
				y = 0;
				for (j = 0; j < yDashes; j++) {
					y += 4;
					line.lineTo(scrollDistance(), y);
					y += 4;
					line.moveTo(scrollDistance(), y);
				}
				line.lineTo(scrollDistance(), (int)(bounds.getHeight()-2));
			}
			context.setPaint(Colors.bar());
			drasalix.chess.graphics.CStroke oldStroke = context.getStroke();
			if (identicalBars > 0)
				context.setStroke(new drasalix.chess.graphics.CBasicStroke(Colors.bar(), identicalBars + 1));
			context.draw(line);
			context.setStroke(oldStroke);
			if (identicalBars > 0)
				context.setPaint(Colors.warning());
			// start of the handle
			if (isHorizontal())
				context.fill3DRect(felixEditor.getOuterBorderRight() + (index * 10 + 1), (int)(bounds.getY()), 9, (int)bounds.getHeight(), true);
			else
				context.fill3DRect((int)(bounds.getX()), felixEditor.getOuterBorderBottom() + (index * 10 + 1), (int)bounds.getWidth(), 9, true);
		}// drawOutside
		/// <summary>
		/// Gives the rectangle used for hit testing. In the outside case it matches the rectangle
		/// drawOutside fills: 9 pixels long and as thick as the bar box.
		/// </summary>
		public virtual drasalix.chess.geom.Rectangle getHandleBox() {
			if (inside) {
				drasalix.chess.geom.Rectangle2D bounds = getBoundingBox();
				if (isHorizontal())
					return new drasalix.chess.geom.Rectangle((int)bounds.getWidth() - (index + 1) * 10 - 1, (int)bounds.getY(), 9, (int)bounds.getHeight());
				else
				  	return new drasalix.chess.geom.Rectangle((int)bounds.getX(), felixEditor.getAdornedWidth() - ((index + 1) * 10 + 1), (int)bounds.getWidth(), 9);
			} else {
				drasalix.chess.geom.Rectangle2D bounds = getBoundingBox();
				if (isHorizontal())
					return new drasalix.chess.geom.Rectangle(felixEditor.getOuterBorderRight() + (index * 10 + 1), (int)bounds.getY(), 9, (int)bounds.getHeight());
				else
				  	return new drasalix.chess.geom.Rectangle((int)bounds.getX(), felixEditor.getOuterBorderBottom() + (index * 10 + 1), (int)bounds.getWidth(), 9);
			}// if inside
		}
		/// <summary>
		/// A one-pixel-thick line through the bar's scrolled position, shortened by 10 pixels for
		/// each chain index step.
		/// </summary>
		public virtual java.awt.Rectangle getLineBox() {
			if (isHorizontal())
				return new java.awt.Rectangle(0, scrollDistance(), felixEditor.getViewableWidth() - index*10, 1);
			else
				return new java.awt.Rectangle(scrollDistance(), 0, 1, felixEditor.getViewableHeight() - index*10);
		}
		/// <summary>
		/// Horizontal bars shift with the vertical scroll and vertical bars with the horizontal
		/// scroll.
		/// </summary>
		public virtual int scrollDistance() {
			if (isHorizontal())
				return bar.getDistance() + felixEditor.getScrollPositionY();
			else
				return bar.getDistance() + felixEditor.getScrollPositionX();
		}
		/// <summary>
		/// Reads the duplicate count and chain index first, because the box size and handle
		/// position both depend on them.
		/// </summary>
		public virtual void updateBox() {
			drasalix.helix.HelixAccess helixAccess = new drasalix.helix.HelixAccess(felixEditor.getHelix());
			identicalBars = helixAccess.getNumberOfBarAtSamePosition(bar);
			index = helixAccess.getBarChainIndex(bar);
			if (inside) {
				if (isHorizontal())
					setBox(0, scrollDistance() - 2, felixEditor.getAdornedWidth(), BAR_WIDTH);
				else
					setBox(scrollDistance() - 2, 0, BAR_WIDTH, felixEditor.getAdornedHeight());
			} else {
				if (isHorizontal())
					setBox(0, scrollDistance() - 2, (felixEditor.getOuterBorderRight() + HANDLE_LENGTH + index*10 + 2), BAR_WIDTH);
				else
					setBox(scrollDistance() - 2, 0, BAR_WIDTH, (felixEditor.getOuterBorderBottom() + HANDLE_LENGTH + (index*10 + 2) + 2));
			}// if inside
			// The side pieces are updated last, after the count, index and box have all been
			// recomputed.
			left.update();
			right.update();
			top.update();
			bottom.update();
		}
		public virtual bool isHorizontal() {
			return bar.getOrientation() == drasalix.helix.HelixBar.HORIZONTAL;
		}
		public override void deselect() {
			// Listener notices are paused while the four side pieces are hidden and the piece is
			// deselected, then sent once at the end.
			if (getBoardLayer() != null)
				getBoardLayer().suspendInformingListeners();
			left.hide();
			right.hide();
			bottom.hide();
			top.hide();
			base.deselect();
			if (getBoardLayer() != null)
				getBoardLayer().informListeners();
		}
		/// <summary>
		/// A horizontal bar shows its top and bottom pieces, and a vertical bar shows its left and
		/// right pieces.
		/// </summary>
		private void showExternals() {
			if (isHorizontal()) {
				bottom.show();
				top.show();
				left.hide();
				right.hide();
			} else {
				bottom.hide();
				top.hide();
				left.show();
				right.show();
			}
		}
		public override void select() {
			drasalix.chess.BoardLayer layer = getBoardLayer();
			if (layer != null)
				layer.suspendInformingListeners();
			// The box is refreshed before the side pieces are shown, so they are shown for the
			// bar's current position.
			updateBox();
			showExternals();
			base.select();
			if (getBoardLayer() != null)
				getBoardLayer().informListeners();
		}
		public virtual void setBox(int x, int y, int width, int height) {
			setBoundingBox(new drasalix.chess.geom.Rectangle2D.Double(x, y, width, height));
		}
		public virtual void setFelixEditor(Editor felixEditor) {
			this.felixEditor = felixEditor;
		}
		/// <summary>
		/// Uses the raw bar distance without the scroll offset that scrollDistance adds.
		/// </summary>
		public virtual drasalix.chess.geom.Point getLocation() {
			if (isHorizontal())
				return new drasalix.chess.geom.Point(0, bar.getDistance());
			else
				return new drasalix.chess.geom.Point(bar.getDistance(), 0);
		}
		public virtual EditorInterface getFelixEditor() {
			return felixEditor;
		}
		/// <summary>
		/// Clamps the position to the layout: values below 0 become 0, values at or beyond the
		/// size become size-1.
		/// </summary>
		public virtual void dragToLocation(int x, int y) {
			// For example, with a layout height of 300, a horizontal bar dragged to y = 350 gets
			// distance 299, and one dragged to y = -5 gets 0.
			felixEditor.getBoard().suspendInformingListeners();
			if (isHorizontal()) {
				if (y < 0)
					bar.setDistance(0);
				else if (y >= felixEditor.getLayoutHeight())
					bar.setDistance(felixEditor.getLayoutHeight() - 1);
				else
					bar.setDistance(y);
			} else {
				if (x < 0)
					bar.setDistance(0);
				else if (x >= felixEditor.getLayoutWidth())
					bar.setDistance(felixEditor.getLayoutWidth() - 1);
				else
					bar.setDistance(x);
			}
			// Only this bar is passed to the helix update; the connection display is refreshed
			// next, before the box is rebuilt from the new distance.
			felixEditor.updateHelix(bar);
			felixEditor.updateConnectionDisplay();
			updateBox();
			showExternals();
			felixEditor.getBoard().informListeners();
		}
	}// BarPiece

}
