namespace drasalix.chess.tree
{
	/// <summary>
	/// The nodes from the root down to one node, root first.
	/// </summary>
	public class TreePath
	{
		private readonly object[] path;

		public TreePath(object[] path)
		{
			this.path = path;
		}

		public virtual object[] getPath() => (object[])path.Clone();

		public virtual int getPathCount() => path.Length;

		public virtual object getLastPathComponent() => path[path.Length - 1];
	}
}
