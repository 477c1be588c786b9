/*
 * Declares callbacks for board events: adding, removing, selecting, deselecting, showing and
 * hiding pieces, each for one Piece or a whole PieceSet. It also declares calls to reconfigure,
 * catch up now, block until painted, and suspend or restart listening.
 */
using com.ms.vjsharp.cor;
using drasalix.chess;
using drasalix.chess.geom;
using drasalix.chess.graphics;
using drasalix.chess.mouse;

namespace drasalix.chess
{
	/**
	* Interface 	: BoardListener
	*/
	[JavaInterface]
	public interface BoardListener
	{
		void		boardAddPiece		(Piece piece);
		void		boardAddPieces		(PieceSet set);
		void		boardBlockTillPaint	();
		void		boardCatchupNow		();
		void		boardDeselectPiece	(Piece piece);
		void		boardDeselectPieces	(PieceSet set);
		void		boardHidePiece		(Piece piece);
		void		boardHidePieces		(PieceSet set);
		void		boardReconfigure	();
		void		boardRemovePiece	(Piece piece);
		void		boardRemovePieces	(PieceSet set);
		void		boardRestartListening();
		void		boardSelectPiece	(Piece piece);
		void		boardSelectPieces	(PieceSet set);
		void		boardShowPiece		(Piece piece);
		void		boardShowPieces		(PieceSet set);
		void		boardSuspendListening();
	} // interface BoardListener
} // namespace drasalix.chess
