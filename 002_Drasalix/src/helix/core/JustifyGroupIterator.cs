namespace drasalix.helix.core
{
	using System.Collections;

	/// <summary>
	/// Walks the members of a JustifyGroup in order.
	/// </summary>
	public class JustifyGroupIterator
	{
		private ArrayList group;
		private int index;

		public JustifyGroupIterator(ArrayList group)
		{
			this.group = group;
		}

		public bool hasNext()
		{
			return index < group.Count;
		}

		public object next()
		{
			return group[index++];
		}
	}
}
