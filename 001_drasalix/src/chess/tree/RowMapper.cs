using com.ms.vjsharp.cor;

namespace drasalix.chess.tree
{
	/**
	* Interface		: RowMapper
	*/
	[JavaInterface]
	public interface RowMapper
	{
		/// <summary>
		/// Batch form: takes every TreePath at once and returns ints.
		/// </summary>
		int[]		getRowsForPaths	(TreePath[] path);
	} // interface RowMapper
} // namespace drasalix.chess.tree
