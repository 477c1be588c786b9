namespace drasalix.chess.tree
{
	/// <summary>
	/// Tells a TreeExpansionListener or TreeWillExpandListener of a path that expands or collapses.
	/// </summary>
	public class TreeExpansionEvent
	{
	}

	/// <summary>
	/// Tells a TreeSelectionListener that the selection changed.
	/// </summary>
	public class TreeSelectionEvent
	{
	}
}
