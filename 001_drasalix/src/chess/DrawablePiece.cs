/*
 * Extends Piece with drawing and hit testing. A piece draws plainly, as background or as selected
 * into a BoardContext, tests point and rubber-band selection, and measures how close a point is.
 * Under a BoardTransform it gives its bounds in device units. Overloads add optional bounds or
 * transform arguments, and setBoardLayer is marked as throwing BoardException.
 */
using com.ms.vjsharp.lang;
using com.ms.vjsharp.cor;
using drasalix.chess;
using drasalix.chess.geom;
using drasalix.chess.graphics;

namespace drasalix.chess
{
	/**
	* Interface		: DrawablePiece
	*/
	[JavaInterface]
	[JavaInterfaces("1;drasalix/chess/Piece;")]
	public interface DrawablePiece : Piece
	{
		bool					doesPointSelect			(Point2D point);
		bool					doesPointSelect			(Point2D point, Rectangle2D bounds);
		bool					doesRectangleSelect		(Rectangle2D rubberBand, Rectangle2D bounds);
		void					draw					(BoardContext context, Rectangle2D bounds);
		void					drawBackground			(BoardContext context, Rectangle2D bounds);
		void					drawSelected			(BoardContext context, Rectangle2D bounds);
		Rectangle2D				getDrawDeviceUnitsBounds(BoardTransform transform);
		double					howCloseIsPoint			(Point2D point);
		double					howCloseIsPoint			(Point2D point, BoardTransform transform);
		double					howCloseIsPoint			(Point2D point, Rectangle2D bounds, BoardTransform transform);
		[JavaThrownExceptions("1;drasalix/chess/BoardException;")]
		void					setBoardLayer			(BoardLayer value);
	} // interface DrawablePiece
} // namespace drasalix.chess
