/*
 * Maps a mode name to a cursor. It asks the base CursorManager first and uses its own fixed list
 * of names only when the base returns null. The checks run in order, and the first exact match
 * returns a newly built CCursor. A name that matches nowhere gives null.
 */
namespace drasalix.chess {
/// <summary>The board's cursor manager knows about the cursors we actually use</summary>
public class BoardCursorManager : CursorManager {
    /// <summary>
    /// Whenever the base lookup finds a cursor, callers get that one, so the checks below cannot
    /// redefine a name the base already handles.
    /// </summary>
    public override drasalix.chess.graphics.CCursor getCursor(string mode) {
        drasalix.chess.graphics.CCursor fromCursorManager = base.getCursor(mode);
        if (fromCursorManager != null) { return fromCursorManager; }
        // String.Equals is exact and case-sensitive, so "hand pan" or "Hand Pan " falls through to
        // null. If mode is null and the base returned null, this first Equals call throws a
        // NullReferenceException.
        if (mode.Equals("Hand Pan")) { return new drasalix.chess.graphics.CCursor(drasalix.chess.graphics.CCursor.HAND_CURSOR); }
        if (mode.Equals("Create")) { return new drasalix.chess.graphics.CCursor(drasalix.chess.graphics.CCursor.CROSSHAIR_CURSOR); }
        if (mode.Equals("Edit")) { return new drasalix.chess.graphics.CCursor(drasalix.chess.graphics.CCursor.HAND_CURSOR); }
        if (mode.Equals("Hand")) { return new drasalix.chess.graphics.CCursor(drasalix.chess.graphics.CCursor.MOVE_CURSOR); }
        if (mode.Equals("Zoom")) { return new drasalix.chess.graphics.CCursor(drasalix.chess.graphics.CCursor.CROSSHAIR_CURSOR); }
        if (mode.Equals("Zoom SE")) { return new drasalix.chess.graphics.CCursor(drasalix.chess.graphics.CCursor.SE_RESIZE_CURSOR); }
        if (mode.Equals("Zoom SW")) { return new drasalix.chess.graphics.CCursor(drasalix.chess.graphics.CCursor.SW_RESIZE_CURSOR); }
        if (mode.Equals("Zoom NW")) { return new drasalix.chess.graphics.CCursor(drasalix.chess.graphics.CCursor.NW_RESIZE_CURSOR); }
        if (mode.Equals("Zoom NE")) { return new drasalix.chess.graphics.CCursor(drasalix.chess.graphics.CCursor.SW_RESIZE_CURSOR); }
        if (mode.Equals("Edit SE")) { return new drasalix.chess.graphics.CCursor(drasalix.chess.graphics.CCursor.SE_RESIZE_CURSOR); }
        if (mode.Equals("Edit SW")) { return new drasalix.chess.graphics.CCursor(drasalix.chess.graphics.CCursor.SW_RESIZE_CURSOR); }
        if (mode.Equals("Edit NW")) { return new drasalix.chess.graphics.CCursor(drasalix.chess.graphics.CCursor.NW_RESIZE_CURSOR); }
        if (mode.Equals("Edit NE")) { return new drasalix.chess.graphics.CCursor(drasalix.chess.graphics.CCursor.SW_RESIZE_CURSOR); }
        if (mode.Equals("Edit NORTH")) { return new drasalix.chess.graphics.CCursor(drasalix.chess.graphics.CCursor.N_RESIZE_CURSOR); }
        if (mode.Equals("Edit SOUTH")) { return new drasalix.chess.graphics.CCursor(drasalix.chess.graphics.CCursor.S_RESIZE_CURSOR); }
        if (mode.Equals("Edit EAST")) { return new drasalix.chess.graphics.CCursor(drasalix.chess.graphics.CCursor.E_RESIZE_CURSOR); }
        if (mode.Equals("Edit WEST")) { return new drasalix.chess.graphics.CCursor(drasalix.chess.graphics.CCursor.W_RESIZE_CURSOR);
        }
        // Null means the mode is unknown, and callers must handle it.
        return null;
    }
}
}
