namespace drasalix.helix.core
{
	using System;
	using System.Collections;

	/// <summary>
	/// A group of objects whose lengths in one direction (WIDTH or HEIGHT) are made equal. Each
	/// pass Helix.updateJustifiedLengths sets every member's internal length to the largest
	/// preferred size, and Chain.arrange places each member inside that length by the type.
	/// </summary>
	[Serializable]
	public class JustifyGroup
	{
		/// <summary>
		/// Type codes, the Helix.JUSTIFY_* values: MIN and RIGHT align to the end of the group
		/// length, MAX and MIDDLE to its start, CENTRE centres and SIZE stretches to the length.
		/// </summary>
		public const int MIN = Helix.JUSTIFY_BOTTOM;
		public const int MAX = Helix.JUSTIFY_TOP;
		public const int RIGHT = Helix.JUSTIFY_RIGHT;
		public const int MIDDLE = Helix.JUSTIFY_LEFT;
		public const int CENTRE = Helix.JUSTIFY_CENTRE;
		public const int SIZE = Helix.JUSTIFY_EQUAL_LENGTH;

		private ArrayList group;
		private int type;
		private int direction;

		/// <summary>
		/// The list is kept, not copied: it is the live member list that Helix.remove edits.
		/// </summary>
		public JustifyGroup(ArrayList group, int type, int direction)
		{
			this.group = group;
			this.type = type;
			this.direction = direction;
		}

		public JustifyGroup(int direction) : this(new ArrayList(), MIDDLE, direction)
		{
		}

		public ArrayList Group
		{
			get
			{
				return group;
			}
		}

		public int Direction
		{
			get
			{
				return direction;
			}
		}

		public int Type
		{
			get
			{
				return type;
			}
		}

		public int getDirection()
		{
			return direction;
		}

		public int getType()
		{
			return type;
		}

		public void setType(int type)
		{
			this.type = type;
		}

		public void add(ConnectedObject connectedObject)
		{
			group.Add(connectedObject);
		}

		public JustifyGroupIterator iterator()
		{
			return new JustifyGroupIterator(group);
		}

		public int size()
		{
			return group.Count;
		}

		public ConnectedObject firstItem()
		{
			return (ConnectedObject) group[0];
		}

		public void remove(ConnectedObject connectedObject)
		{
			group.Remove(connectedObject);
		}

		/// <summary>
		/// A copy with its own member list, so it keeps the members when the group changes.
		/// </summary>
		public JustifyGroup Clone()
		{
			return new JustifyGroup(new ArrayList(group), type, direction);
		}
	}
}
