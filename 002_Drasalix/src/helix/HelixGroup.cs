namespace drasalix.helix
{
	using System.Collections;
	using drasalix.helix.core;

	/// <summary>
	/// A grid of the ConnectedObjects that the given objects stand for, filled row by row, that
	/// the Helix.apply* group verbs walk. It is one row holding every object until setColumns is
	/// called, so a group of one object is 1 x 1.
	/// </summary>
	public class HelixGroup
	{
		private HelixImplementation layout;
		private ArrayList objects = new ArrayList();
		private int columns;

		public HelixGroup(HelixImplementation layout, params object[] objects)
		{
			this.layout = layout;
			foreach (object o in objects)
			{
				add(o);
			}
		}

		public void add(object o)
		{
			objects.Add(layout.getHelix().getConnectedObject(o));
		}

		public IEnumerator connectedIterator()
		{
			return objects.GetEnumerator();
		}

		public bool contains(ConnectedObject connectedObject)
		{
			return connectedObject != null && objects.Contains(connectedObject);
		}

		public void setColumns(int columns)
		{
			this.columns = columns;
		}

		public int getColumns()
		{
			return columns == 0 ? objects.Count : columns;
		}

		public int getRows()
		{
			int columns = getColumns();
			return columns == 0 ? 0 : (objects.Count + columns - 1) / columns;
		}

		public ConnectedObject getConnectedObject(int row, int column)
		{
			return (ConnectedObject) objects[row * getColumns() + column];
		}

		/// <summary>
		/// Makes the members one justify group of the given type in the given direction.
		/// </summary>
		public void justify(int type, int direction)
		{
			layout.getHelix().justify(new ArrayList(objects), type, direction);
		}

		public void makeWidthsEqual()
		{
			justify(Helix.JUSTIFY_EQUAL_LENGTH, Helix.WIDTH);
		}

		/// <summary>
		/// Links each member to its right-hand neighbour in the grid and to the one below it.
		/// </summary>
		public void connect()
		{
			HelixBuilder builder = new HelixBuilder(layout.getHelix());
			int columns = getColumns();
			for (int i = 0; i < objects.Count; i++)
			{
				if ((i + 1) % columns != 0 && i + 1 < objects.Count)
					builder.connect(item(i), Helix.RIGHT, item(i + 1), Helix.LEFT);
				if (i + columns < objects.Count)
					builder.connect(item(i), Helix.BOTTOM, item(i + columns), Helix.TOP);
			}
		}

		/// <summary>
		/// Links the side of each member to the other side of the other group's member at the same
		/// place.
		/// </summary>
		public void connect(int side, HelixGroup other, int otherSide)
		{
			HelixBuilder builder = new HelixBuilder(layout.getHelix());
			for (int i = 0; i < objects.Count && i < other.objects.Count; i++)
			{
				builder.connect(item(i), side, other.item(i), otherSide);
			}
		}

		/// <summary>
		/// Ties each member's top and bottom to those of the other group's member at the same
		/// place.
		/// </summary>
		public void chainHorizontal(HelixGroup other)
		{
			HelixBuilder builder = new HelixBuilder(layout.getHelix());
			for (int i = 0; i < objects.Count && i < other.objects.Count; i++)
			{
				builder.chainHorizontal(item(i), other.item(i));
			}
		}

		/// <summary>
		/// Lines the side of every member up with the same side of the object.
		/// </summary>
		public void align(object o, int side)
		{
			HelixBuilder builder = new HelixBuilder(layout.getHelix());
			for (int i = 0; i < objects.Count; i++)
			{
				builder.connectOneWay(item(i), side, o, side);
			}
		}

		public void spring(int connectionType)
		{
			constrain(connectionType, RapidLayoutConstraint.SPRING_ONLY, 0);
		}

		public void preferred(int connectionType)
		{
			constrain(connectionType, RapidLayoutConstraint.PREFERRED_LENGTH, 0);
		}

		public void fix(int connectionType, int length)
		{
			constrain(connectionType, RapidLayoutConstraint.FIXED_LENGTH, length);
		}

		/// <summary>
		/// INTERNAL, WIDTH and HEIGHT constrain the members' own lengths, BETWEEN the links between
		/// members, and a side, LEFT_AND_RIGHT, TOP_AND_BOTTOM or FRINGE the outer edge of the
		/// grid.
		/// </summary>
		private void constrain(int connectionType, int constraint, int length)
		{
			Helix helix = layout.getHelix();
			RapidLayoutConstraints constraints = new RapidLayoutConstraints(0, 0);
			constraints.Width = length;
			constraints.Height = length;
			constraints.setExternalLength(length);
			switch (connectionType)
			{
				case Helix.INTERNAL:
					constraints.setInternalConstraints(constraint, constraint);
					helix.applyInternalConstraints(this, constraints);
					break;
				case Helix.WIDTH:
					constraints.setInternalConstraints(constraint, 0);
					helix.applyInternalConstraints(this, constraints);
					break;
				case Helix.HEIGHT:
					constraints.setInternalConstraints(0, constraint);
					helix.applyInternalConstraints(this, constraints);
					break;
				case Helix.BETWEEN:
					constraints.setExternalConstraint(constraint);
					helix.applyExternalConstraintsBetween(this, constraints);
					break;
				default:
					constraints.setExternalConstraint(constraint);
					helix.applyExternalConstraintsFringe(this, constraints, connectionType);
					break;
			}
		}

		/// <summary>
		/// What the builder looks a member up by.
		/// </summary>
		private HelixObject item(int index)
		{
			return ((ConnectedObject) objects[index]).getObject();
		}
	}
}
