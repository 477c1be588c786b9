/*
 * Maps Java-style cursor numbers to Windows Forms cursors, or wraps a Forms cursor directly, and
 * get hands back the result. Forms has one cursor per resize axis, so opposite directions share
 * one: north-west and south-east use SizeNWSE, north-east and south-west use SizeNESW, north and
 * south use SizeNS, and east and west use SizeWE.
 */
namespace drasalix.chess.graphics
{
	/// <summary>
	/// A mouse cursor for elements drawn on .NET
	/// </summary>
	public class CCursor
	{
		/// <summary>
		/// The values run from 0 to 12 and are what the int constructor switches on.
		/// </summary>
		public const int MOVE_CURSOR = 0;
		public const int CROSSHAIR_CURSOR = 1;
		public const int HAND_CURSOR = 2;
		public const int SE_RESIZE_CURSOR = 3;
		public const int SW_RESIZE_CURSOR = 4;
		public const int NW_RESIZE_CURSOR = 5;
		public const int NE_RESIZE_CURSOR = 6;
		public const int N_RESIZE_CURSOR = 7;
		public const int S_RESIZE_CURSOR = 8;
		public const int E_RESIZE_CURSOR = 9;
		public const int W_RESIZE_CURSOR = 10;
		public const int WAIT_CURSOR = 11;
		public const int DEFAULT_CURSOR = 12;
		System.Windows.Forms.Cursor cursor;
		
		/// <summary>
		/// Leaves cursor null, so get returns null.
		/// </summary>
		public CCursor()
		{
		}
		
		public CCursor(int cursorEnum)
		{
			switch (cursorEnum)
			{
				
				case MOVE_CURSOR: 
					cursor = System.Windows.Forms.Cursors.SizeAll;
					break;
				
				case CROSSHAIR_CURSOR: 
					cursor = System.Windows.Forms.Cursors.Cross;
					break;
				
				case HAND_CURSOR: 
					cursor = System.Windows.Forms.Cursors.Hand;
					break;
				
				case SE_RESIZE_CURSOR: 
					cursor = System.Windows.Forms.Cursors.SizeNWSE;
					break;
				
				case SW_RESIZE_CURSOR: 
					cursor = System.Windows.Forms.Cursors.SizeNESW;
					break;
				
				case NW_RESIZE_CURSOR: 
					cursor = System.Windows.Forms.Cursors.SizeNWSE;
					break;
				
				case NE_RESIZE_CURSOR: 
					cursor = System.Windows.Forms.Cursors.SizeNESW;
					break;
				
				case N_RESIZE_CURSOR: 
					cursor = System.Windows.Forms.Cursors.SizeNS;
					break;
				
				case S_RESIZE_CURSOR: 
					cursor = System.Windows.Forms.Cursors.SizeNS;
					break;
				
				case E_RESIZE_CURSOR: 
					cursor = System.Windows.Forms.Cursors.SizeWE;
					break;
				
				case W_RESIZE_CURSOR: 
					cursor = System.Windows.Forms.Cursors.SizeWE;
					break;
				
				case WAIT_CURSOR: 
					cursor = System.Windows.Forms.Cursors.WaitCursor;
					break;
				
				case DEFAULT_CURSOR: 
					cursor = System.Windows.Forms.Cursors.Arrow;
					break;
				
				// Any number outside 0 to 12 falls back to the arrow, the same cursor as
				// DEFAULT_CURSOR.
				default: 
					cursor = System.Windows.Forms.Cursors.Arrow;
					break;
				
			}
		}
		
		/// <summary>
		/// The given cursor is stored as is, null included.
		/// </summary>
		public CCursor(System.Windows.Forms.Cursor cursor)
		{
			this.cursor = cursor;
		}
		
		public virtual System.Windows.Forms.Cursor get()
		{
			return cursor;
		}
	}
}
