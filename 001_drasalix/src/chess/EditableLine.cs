/*
 * A two-point line piece that is selected by hitting its outline; it is edited by a polygon editor
 * limited to two points, and it draws that editor's vertex handles.
 */
namespace drasalix.chess
{

public class EditableLine : BoardShape
{

public EditableLine()
{
	setSelectOnLine(true);
}

public override PieceEditor createEditor()
{
	DefaultPolygonEditor result = new DefaultPolygonEditor(this);
	result.setPolyline(2);
	return result;
}

public override void drawSelected(BoardContext context, drasalix.chess.geom.Rectangle2D bounds)
{
	base.drawSelected(context, bounds);
	if (getEditor() != null)
		((DefaultPolygonEditor)getEditor()).drawSelected(context, bounds);
}
}

}
