/*
 * Declares a collection of pieces with add, remove, reconfigure, size, randomise and an operation
 * applied to all. It gives iterators for a point or a rectangle, optionally with a minimum width
 * and height. It also gives slow iterators, ordered and unordered.
 */
using com.ms.vjsharp.cor;
using drasalix.chess;
using drasalix.chess.geom;
using drasalix.chess.graphics;

namespace drasalix.chess
{
	[JavaInterface]
	public interface PieceStore
	{
		void				add				(Piece @object);
		java.util.Iterator	iterator		(Point2D point);
		java.util.Iterator	iterator		(Point2D point, float minimumWidth, float minimumHeight);
		java.util.Iterator	iterator		(Rectangle2D rectangle);
		java.util.Iterator	iterator		(Rectangle2D rectangle, float minimumWidth, float minimumHeight);
		void				operateOnAll	(PieceStoreOperation operation);
		void				randomise		();
		void				reconfigure		(Piece @object);
		void				remove			(Piece removeObject);
		int					size			();
		java.util.Iterator	slowIterator	();
		java.util.Iterator	slowIteratorUnOrdered();
	} // interface PieceStore
} // namespace drasalix.chess
