/*
 * Declares an editor contract for border work: finding the closest piece or border side at a
 * point, reaching the board, helix and builder, pushing helix and connection updates, and
 * receiving border press, drag and release events. EditorInterface repeats every member here
 * except those three border events, without either interface extending the other.
 */
using System.Windows.Forms;
using com.ms.vjsharp.cor;
using drasalix.chess;
using drasalix.helix;
using drasalix.helix.net;
using drasalix.chess.geom;

namespace drasalix.felix
{
	[JavaInterface()]
	public interface BorderEditorInterface
	{
		Piece getClosestPiece(Piece exclude, int side, Point point);
		
		int getBorderSide(int side, Point point);
		
		ComponentPiece getTopPiece(Point point);
		
		Board getBoard();
		
		void  updateHelix();
		
		void  updateConnectionDisplay();
		
		/// <summary>
		/// The result is an untyped java.util.Vector, so each element must be cast by the caller.
		/// </summary>
		java.util.Vector getHorizontalErrors();
		
		java.util.Vector getVerticalErrors();
		
		void  updateHelix(HComponent component);
		
		int getEditSide();
		
		HelixBuilder getBuilder();
		
		Helix getHelix();
		
		void  borderDragged(BorderPiece piece, int deltaX, int deltaY);
		
		void  borderPressed();
		
		void  borderReleased();
		
		void  refreshJustify();
		
		void  selectionChanged();
		
		void  selectSide(ComponentPiece piece, int side);
		
		void  selectSide(BarPiece piece, int side);
		
		void  updateHelix(HelixBar bar);
		
		BarPiece getBarPiece(HelixBar bar);
	}
}
