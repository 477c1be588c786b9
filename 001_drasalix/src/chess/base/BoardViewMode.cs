/*
 * Tracks the board view's interaction mode (none, zoom, pan, select or create) and a separate
 * edge-edit hint, and mirrors each change into the cursor manager as named cursor modes. Mode
 * changes run through endAllModes, which exits the cursor modes of both the hint and the current
 * mode. enterMode then enters the cursor mode for the new one. Zoom and create save the previous
 * mode and restore it when they end. blockTillPaint and releaseBlockTillPaint pair the cursor
 * manager's block and unblock, sending each only when the flag changes.
 */
using System; using drasalix.chess.@base; using com.ms.vjsharp.lang; using com.ms.vjsharp.cor;

namespace drasalix.chess.@base
{
	
	public class BoardViewMode
	{
		/// <summary>
		/// May be null; leaving create mode then skips the band cleanup.
		/// </summary>
		private BoardViewBase @base;

		private const int NO_OPERATION_MODE = 0;

		private const int ZOOM_MODE = 1;

		private const int PAN_MODE = 2;

		private const int SELECT_MODE = 3;

		private const int CREATE_MODE = 4;

		/// <summary>
		/// 0 means no hint. Positive values are PieceEditorConstants codes, which
		/// getCloseEnoughMode maps to cursor mode names.
		/// </summary>
		private int couldDoAnEditType;

		/// <summary>
		/// One of the five mode constants; the constructor leaves it at 0, NO_OPERATION_MODE.
		/// </summary>
		private int mode;

		/// <summary>
		/// Mode to return to when endCreateMode runs.
		/// </summary>
		private int modeBeforeCreate;

		/// <summary>
		/// Mode to return to when hand zoom ends.
		/// </summary>
		private int modeBeforeZoom;

		/// <summary>
		/// True by default; endHandZoomIfOneShot leaves zoom only while this is set.
		/// </summary>
		private bool oneShotZoom;

		private bool realTimeSelect;

		private  CursorManager cursorManager;

		[JavaFlags(66)]
		private volatile bool blockedTillPaint;

		public BoardViewMode(CursorManager cursorManager)
		{
			@base = null;
			couldDoAnEditType = 0;
			modeBeforeCreate = NO_OPERATION_MODE;
			modeBeforeZoom = NO_OPERATION_MODE;
			oneShotZoom = true;
			realTimeSelect = true;
			blockedTillPaint = false;
			this.cursorManager = cursorManager;
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual void blockTillPaint()
		{
			// Repeat calls while blocked do nothing.
			if (!blockedTillPaint)
			{
				blockedTillPaint = true;
				this.cursorManager.block();
			}
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual bool doRealTimeSelect()
		{
			return realTimeSelect;
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual void endAllModes()
		{
			// The hint's cursor mode is exited before the mode's own.
			if (couldDoAnEditType > 0)
			{
				this.cursorManager.exitMode(BoardViewMode.getCloseEnoughMode(couldDoAnEditType));
				couldDoAnEditType = 0;
			}
			// NO_OPERATION_MODE and SELECT_MODE have no cursor mode to exit.
			switch (mode)
			{
			case ZOOM_MODE:
				this.cursorManager.exitMode("Zoom");
				break;
			case PAN_MODE:
				this.cursorManager.exitMode("Hand Pan");
				break;
			case CREATE_MODE:
				if (@base != null)
				{
					// The band is switched off and cleared before the cursor leaves create mode.
					this.@base.getBand().switchOff();
					@base.clearBand();
				}
				this.cursorManager.exitMode("Create");
				break;
			}
			// Reset even from modes with no cursor mode, so a following enterMode always runs.
			mode = NO_OPERATION_MODE;
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual void endCloseEnoughEditMode()
		{
			if (couldDoAnEditType > 0)
			{
				this.cursorManager.exitMode(BoardViewMode.getCloseEnoughMode(couldDoAnEditType));
				couldDoAnEditType = 0;
			}
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual void endCreateMode()
		{
			// Select, then enterCreateMode, then endCreateMode returns to select and re-enters no
			// cursor mode; pan would re-enter "Hand Pan".
			if (mode == CREATE_MODE)
			{
				endAllModes();
				// endAllModes has already set mode to NO_OPERATION_MODE, so enterMode always runs its
				// switch here.
				this.enterMode(modeBeforeCreate);
				modeBeforeCreate = NO_OPERATION_MODE;
			}
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual void endHandZoom()
		{
			// Pan, then handZoom, then endHandZoom exits "Zoom" and re-enters "Hand Pan".
			if (mode == ZOOM_MODE)
			{
				endAllModes();
				this.enterMode(modeBeforeZoom);
				modeBeforeZoom = NO_OPERATION_MODE;
			}
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual void endHandZoomIfOneShot()
		{
			// With oneShotZoom false, zoom mode stays until endHandZoom or another mode change.
			if (oneShotZoom && mode == ZOOM_MODE)
			{
				endAllModes();
				this.enterMode(modeBeforeZoom);
				modeBeforeZoom = NO_OPERATION_MODE;
			}
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual void enterCreateMode()
		{
			// Saved before endAllModes resets mode to NO_OPERATION_MODE.
			modeBeforeCreate = mode;
			endAllModes();
			this.enterMode(CREATE_MODE);
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual void enterMode(int mode)
		{
			// Asking for the current mode does nothing, cursor included. Otherwise, select and
			// no-operation enter no cursor mode, and any other value is stored with no cursor
			// change.
			if (this.mode != mode)
			{
				endAllModes();
				switch (mode)
				{
				case ZOOM_MODE:
					this.cursorManager.enterMode("Zoom");
					break;
				case PAN_MODE:
					this.cursorManager.enterMode("Hand Pan");
					break;
				case CREATE_MODE:
					this.cursorManager.enterMode("Create");
					break;
				}
				this.mode = mode;
			}
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual void enterSelectMode()
		{
			// endAllModes runs first, so re-entering select also clears the hint and leaves the
			// mode at select.
			endAllModes();
			this.enterMode(SELECT_MODE);
		}

		[JavaFlags(8)]
		public static System.String getCloseEnoughMode(int closeEnough)
		{
			switch (closeEnough)
			{
			default:
				return "";
			case PieceEditorConstants.NORTHWEST_CLOSE:
				return "Edit NW";
			case PieceEditorConstants.NORTHEAST_CLOSE:
				return "Edit NE";
			case PieceEditorConstants.SOUTHEAST_CLOSE:
				return "Edit SE";
			case PieceEditorConstants.SOUTHWEST_CLOSE:
				return "Edit SW";
			case PieceEditorConstants.NORTH_CLOSE:
				return "Edit NORTH";
			case PieceEditorConstants.EAST_CLOSE:
				return "Edit EAST";
			case PieceEditorConstants.SOUTH_CLOSE:
				return "Edit SOUTH";
			case PieceEditorConstants.WEST_CLOSE:
				return "Edit WEST";
			case PieceEditorConstants.MOVE_CLOSE:
				return "Edit";
			case PieceEditorConstants.HAND_CLOSE:
				return "Hand";
			}
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual void handZoom()
		{
			// Records the mode to restore before endAllModes resets it.
			modeBeforeZoom = mode;
			endAllModes();
			this.enterMode(ZOOM_MODE);
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual bool inCreateMode()
		{
			return mode == CREATE_MODE;
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        [JavaFlags(32)]
		public virtual bool inEditableMode()
		{
			int result;
			// True only in create or select mode.
			if (mode != CREATE_MODE && mode != SELECT_MODE)
			{
				result = 0;
			}
			else
			{
				result = 1;
			}
			return result != 0;
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual bool inPanMode()
		{
			return mode == PAN_MODE;
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual bool inRealTimeSelectMode()
		{
			int result;
			// True only in select mode with realTimeSelect set.
			if (mode != SELECT_MODE || !realTimeSelect)
			{
				result = 0;
			}
			else
			{
				result = 1;
			}
			return result != 0;
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual bool inSelectMode()
		{
			return mode == SELECT_MODE;
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        [JavaFlags(32)]
		public virtual bool inZoomMode()
		{
			return mode == ZOOM_MODE;
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual void releaseBlockTillPaint()
		{
			// Does nothing unless blockTillPaint blocked first.
			if (blockedTillPaint)
			{
				blockedTillPaint = false;
				cursorManager.unblock();
			}
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual void setBase(BoardViewBase @base)
		{
			this.@base = @base;
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        [JavaFlags(32)]
		public virtual void setCloseEnoughEditMode(int closeEnoughType)
		{
			// A positive code replaces the hint only when it differs: NORTH then EAST exits "Edit
			// NORTH" and enters "Edit EAST". The same code again does nothing, and 0 or less ends
			// the hint.
			if (closeEnoughType > 0)
			{
				if (couldDoAnEditType == 0 || closeEnoughType != couldDoAnEditType)
				{
					if (couldDoAnEditType > 0)
					{
						this.cursorManager.exitMode(BoardViewMode.getCloseEnoughMode(couldDoAnEditType));
					}
					this.cursorManager.enterMode(BoardViewMode.getCloseEnoughMode(closeEnoughType));
					couldDoAnEditType = closeEnoughType;
				}
			}
			else
			{
				endCloseEnoughEditMode();
			}
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual void setHandPanning(bool onOff)
		{
			// false does nothing; pan mode ends only through another mode change.
			if (onOff)
			{
				this.enterMode(PAN_MODE);
			}
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual void setOneShotZoom(bool value)
		{
			oneShotZoom = value;
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual void setRealTimeSelect(bool value)
		{
			realTimeSelect = value;
		}

		[JavaFlags(4227077)][JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		[JavaFlags(4227073)]
		public override System.String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
	}
}
