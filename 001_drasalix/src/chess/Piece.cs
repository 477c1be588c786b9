/*
 * Declares the common surface of a board piece: click, double-click and popup actions, and
 * selection, visibility, background and text state. It has accessors for its layer code, data and
 * type, data, editor, popup menu, status and tip text. Bounds come both plain, from
 * getBoundingBox, and under a BoardTransform, from getDrawBoundsWithAdditional.
 */
using System;
using com.ms.vjsharp.cor;
using drasalix.chess;
using drasalix.chess.geom;
using drasalix.chess.graphics;

namespace drasalix.chess
{
	[JavaInterface]
	public interface Piece
	{
		void					click					();
		void					deselect				();
		void					doubleClick				();
		BoardLayer				getBoardLayer			();
		Rectangle2D				getBoundingBox			();
		Object					getData					();
		Rectangle2D				getDrawBoundsWithAdditional(BoardTransform transform);
		PieceEditor				getEditor				();
		String					getLayerCode			();
		Object					getLayerData			();
		int						getLayerType			();
		CPopupMenu				getPopupMenu			();
		String					getStatus				();
		String					getTip					();
		void					hide					();
		bool					isBackgroundHidden		();
		bool					isBackgroundShown		();
		bool					isEditable				();
		bool					isHidden				();
		bool					isSelectable			();
		bool					isTextHidden			();
		bool					isTextShown				();
		bool					isVisible				();
		void					popupAction				(String actionCommand);
		void					select					();
		void					setSelectable			(bool value);
		void					show					();
		void					toggleSelect			();
	} // interface Piece
} // namespace drasalix.chess
