/*
 * A polygon piece that is selected by hitting its outline; it is edited by an unlimited polygon
 * editor, and it draws that editor's handles when selected.
 */
namespace drasalix.chess
{

public class EditablePolygon : BoardShape
{

public EditablePolygon()
{
	setSelectOnLine(true);
}

public override PieceEditor createEditor()
{
	return new DefaultPolygonEditor(this);
}

public override void drawSelected(BoardContext context, drasalix.chess.geom.Rectangle2D bounds)
{
	base.drawSelected(context, bounds);
	if (getEditor() != null)
		((DefaultPolygonEditor)getEditor()).drawSelected(context, bounds);
}

}

}
