/*
 * Declares the full editor contract: hit-testing pieces and border sides at a point, transaction
 * brackets around edits to a component, a bar piece or the aligner, viewport, layout and scroll
 * dimensions, designer selection, board and helix access, side clicks, and creating or changing
 * justify groups. It carries every member of BorderEditorInterface except the border press, drag
 * and release events, but does not extend that interface, so a class must implement both to serve
 * as either.
 */
using System;
using System.Windows.Forms;
using com.ms.vjsharp.cor;
using drasalix.chess;
using drasalix.helix;
using drasalix.helix.net;
using drasalix.chess.geom;
using drasalix.helix.core;

namespace drasalix.felix
{
	
	
	[JavaInterface()]
	public interface EditorInterface
	{
		Piece getClosestPiece(Piece exclude, int side, Point point);
		
		int getBorderSide(int side, Point point);
		
		/// <summary>
		/// Start and end overloads pair up on the same HComponent or BarPiece, while
		/// cancelTransaction takes only a reason string.
		/// </summary>
		void  startTransaction(System.String transactionName, HComponent component);
		
		void  endTransaction(HComponent component);
		
		void  startTransaction(System.String transactionName, BarPiece barPiece);
		
		void  endTransaction(BarPiece barPiece);
		
		void  cancelTransaction(System.String reason);
		
		void  startAlignerTransaction(System.String transactionName);
		
		void  endAlignerTransaction();

		void  menuClicked(Point point);

		int getViewableWidth();

		int getViewableHeight();

		int getLayoutWidth();

		int getLayoutHeight();

		int getAdornedWidth();

		int getAdornedHeight();

		int getScrollPositionX();

		int getScrollPositionY();

		int getOuterBorderRight();

		int getOuterBorderBottom();

		void  clearDesignerSelection();

		void  designerSelectBar(HelixBar bar);

		void  deselectRootEditor();
		
		ComponentPiece getTopPiece(Point point);
		
		Board getBoard();
		
		void  updateHelix();
		
		void  updateConnectionDisplay();
		
		java.util.Vector getHorizontalErrors();
		
		java.util.Vector getVerticalErrors();
		
		void  updateHelix(HComponent component);
		
		int getEditSide();
		
		HelixBuilder getBuilder();
		
		Helix getHelix();
		
		void  refreshJustify();
		
		void  selectionChanged();
		
		void  selectSide(ComponentPiece piece, int side);
		
		void  sideClicked(ComponentPiece piece, int side, Point point);
		
		void  sideClicked(BarPiece piece, int side, Point point);
		
		void  justifyGroupClicked(JustifyGroup group, Point point);
		
		void  selectSide(BarPiece piece, int side);
		
		void  updateHelix(HelixBar bar);
		
		BarPiece getBarPiece(HelixBar bar);
		
		void  newJustifyGroup(HComponent component1, HComponent component2, int direction);
		
		void  addToJustifyGroup(HComponent component1, HComponent component2, int direction);
		
		/// <summary>
		/// Takes one component, a direction and a keepIfOne flag, whereas creating or adding to a
		/// group takes two components.
		/// </summary>
		void  removeFromJustifyGroup(HComponent component1, int direction, bool keepIfOne);
	}
}
