namespace drasalix.chess.tree
{
	/// <summary>
	/// The selection of a tree, which maps its paths to rows through a RowMapper.
	/// </summary>
	public interface TreeSelectionModel
	{
		void setRowMapper(RowMapper newMapper);
	}
}
