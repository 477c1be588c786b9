namespace drasalix.helix
{
	using System.Collections;
	using drasalix.helix.core;

	/// <summary>
	/// A grid of the ConnectedObjects that the given objects stand for, filled row by row, that
	/// the Helix.apply* group verbs walk. It starts as one row holding every object, so a group of
	/// one object is 1 x 1.
	/// </summary>
	public class HelixGroup
	{
		private ArrayList objects = new ArrayList();
		private int columns;

		public HelixGroup(HelixImplementation layout, params object[] objects)
		{
			foreach (object o in objects)
			{
				this.objects.Add(layout.getHelix().getConnectedObject(o));
			}
			columns = this.objects.Count;
		}

		public IEnumerator connectedIterator()
		{
			return objects.GetEnumerator();
		}

		public bool contains(ConnectedObject connectedObject)
		{
			return connectedObject != null && objects.Contains(connectedObject);
		}

		public int getRows()
		{
			return columns == 0 ? 0 : (objects.Count + columns - 1) / columns;
		}

		public int getColumns()
		{
			return columns;
		}

		public ConnectedObject getConnectedObject(int row, int column)
		{
			return (ConnectedObject) objects[row * columns + column];
		}
	}
}
