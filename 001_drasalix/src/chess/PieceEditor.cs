/*
 * Declares an editor attached to a piece through setPiece. It takes mouse pressed, dragged, moved
 * and released events along with the BoardTransform. It reports whether it is creating or editing
 * and exposes a bounding box, two edit points, a move shape and a move-only flag. getEditType and
 * isCloseEnough return plain integers.
 */
using com.ms.vjsharp.cor;
using drasalix.chess.geom;
using drasalix.chess.mouse;

namespace drasalix.chess
{
	[JavaInterface]
	public interface PieceEditor
	{
		void			create				();
		Rectangle2D		getBoundingBox		();
		Point2D			getEditPoint1		();
		Point2D			getEditPoint2		();
		int				getEditType			();
		bool			getMoveOnly			();
		Shape			getMoveShape		();
		int				isCloseEnough		(BoardTransform transform, MouseEvent @event);
		bool			isCreating			();
		bool			isEditing			();
		bool			mouseDragged		(BoardTransform transform, MouseEvent @event);
		bool			mouseMoved			(BoardTransform transform, MouseEvent @event);
		bool			mousePressed		(BoardTransform transform, MouseEvent @event);
		bool			mouseReleased		(BoardTransform transform, MouseEvent @event);
		void			setMoveOnly			(bool value);
		void			setPiece			(Piece @object);
	} // interface PieceEditor
	/// <summary>
	/// The constants of PieceEditor, kept in a class because .NET Framework takes none in an
	/// interface.
	/// </summary>
	public static class PieceEditorConstants
	{
		/// <summary>
		/// Edit kinds, numbered 0 to 6.
		/// </summary>
		public const int	CLICK			= 0;
		public const int	CLICK_LINE		= 1;
		public const int	LINE			= 2;
		public const int	DOUBLE_LINE		= 3;
		public const int	BOX				= 4;
		public const int	SHAPE			= 5;
		public const int	DRAW			= 6;
		/// <summary>
		/// Closeness codes start again at 0, so NOT_CLOSE equals CLICK; a value means something
		/// only within its own group.
		/// </summary>
		public const int	NOT_CLOSE		= 0;
		/// <summary>
		/// Corners take 1 to 4 and sides 5 to 8; MOVE_CLOSE and HAND_CLOSE follow at 9 and 10.
		/// </summary>
		public const int	NORTHWEST_CLOSE	= 1;
		public const int	NORTHEAST_CLOSE	= 2;
		public const int	SOUTHEAST_CLOSE	= 3;
		public const int	SOUTHWEST_CLOSE	= 4;
		public const int	NORTH_CLOSE		= 5;
		public const int	EAST_CLOSE		= 6;
		public const int	SOUTH_CLOSE		= 7;
		public const int	WEST_CLOSE		= 8;
		public const int	MOVE_CLOSE		= 9;
		public const int	HAND_CLOSE		= 10;
	}
} // namespace drasalix.chess
