namespace drasalix.chess.tree
{
	/// <summary>
	/// Tells a TreeModelListener that nodes changed, were inserted or were removed. The listeners
	/// here read the model again, so the event carries nothing more.
	/// </summary>
	public class TreeModelEvent
	{
	}
}
