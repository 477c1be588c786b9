/*
 * A graph piece that draws one Connection as a spring between two fixed points, taking the
 * spring's look (length type, stretch, lock, justification, length, flexibility) from that
 * connection. Direction tests compare the points: equal y means horizontal, equal x means
 * vertical, and ties count as right or down.
 */
using System;
using drasalix.chess;
using drasalix.chess.geom;
using drasalix.helix.core;

namespace drasalix.felix {

/**
   This ConnectionPiece is for the graph display in ConnectionDisplay.
   It has nothing to do with the board.  The board has its own
   ConnectionPiece.
 */
public class ConnectionPiece : AbstractPiece {
	/// <summary>
	/// Set only through setConnection; every drawing query reads it.
	/// </summary>
	Connection connection;
	Point start, end;

	public ConnectionPiece(Point start, Point end) {
		this.start = start;
		this.end = end;
	}
	public override void draw(BoardContext context, Rectangle2D bounds) {
		// A selected or hit piece is drawn highlighted; a hit also passes 4 instead of 1 as the
		// last argument.
		int selected = (isSelected() || getHit()) ? 1 : 0;
		SpringDrawing.draw(context,start,end,selected!=0,
				   isMinimumLength(), isPreferredLength(),
				   isStretchy(), isLocked(),
				   isJustified(), false, length(),
				   flexibility(), getHit() ? 4 : 1);
	}
	int flexibility() {
		return connection.getFlexibility();
	}
	/// <summary>
	/// A band 9 wide centred on the line, from 4 before it to 4 after it. For example, start
	/// (10,20) and end (50,20) give x 10, y 16, width 40, height 9.
	/// </summary>
	public override Rectangle2D getBoundingBox() {
		if (isHorizontal())
			return new Rectangle2D.Double(
					Math.Min(start.x,end.x),
					Math.Min(start.y,end.y)-4,
					Math.Abs(end.x-start.x),
					9);	// Hard coded elsewhere...
		else
			return new Rectangle2D.Double(
					Math.Min(start.x,end.x)-4,
					Math.Min(start.y,end.y),
					9, // Hard coded elsewhere...
					Math.Abs(end.y-start.y));
	}
	public virtual bool isDown() {
		return (isVertical() && start.y<=end.y) ? true : false;
	}
	bool isFixedLength() {
		return connection.isFixedLength();
	}
	public virtual bool isHorizontal() {
		return (start.y==end.y) ? true : false;
	}
	bool isJustified() {
		// Only an internal connection that belongs to a justify group is drawn as justified.
		if (connection is InternalConnection) {
			InternalConnection ic = (InternalConnection)connection;
			return (ic.getJustifyGroup()!=null) ? true : false;
		}
		return false;
	}
	public virtual bool isLeft() {
		return (isHorizontal() && start.x>end.x) ? true : false;
	}
	bool isLocked() {
		return connection.isLocked();
	}
	bool isMinimumLength() {
		return connection.isMinimumLength();
	}
	bool isPreferredLength() {
		return connection.isPreferredLength();
	}
	public virtual bool isRight() {
		return (isHorizontal() && start.x<=end.x) ? true : false;
	}
	bool isStretchy() {
		return connection.isStretchy();
	}
	public virtual bool isUp() {
		return (isVertical() && start.y>end.y) ? true : false;
	}
	public virtual bool isVertical() {
		return (start.x==end.x) ? true : false;
	}
	int length() {
		return connection.getLength();
	}
	[com.ms.vjsharp.cor.JavaFlags(0)]
	public virtual void setConnection(Connection connection) {
		// Hides before swapping and shows again only if the piece was visible, so a shown piece is
		// redrawn with the new connection and a hidden one stays hidden.
		bool isVisible = this.isVisible();
		hide();
		this.connection = connection;
		if (isVisible)
			show();
	}
}	// End ConnectionPiece
} // End drasalix.felix
