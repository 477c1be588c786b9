/*
 * Lays out a set of objects and guide bars by linking their sides into chains along the width and
 * height axes, then sizing and placing each chain within a given area. The objects list holds a
 * ConnectedObject wrapper for every added item, bars included. recalculate refills the size cache
 * on every call, but rebuilds the four chain lists only when this layout or any wrapper is marked
 * dirty. Size queries, error lists and layout calls all run recalculate and updateJustifiedLengths
 * before reading the chains. layout and layoutWithHold then arrange the chains against one shared
 * Sizer, and finally push each object's new size and location back to it through publishSizes.
 */
namespace drasalix.helix
{
	
	using System;
	using System.Collections;
	using drasalix.helix.core;
	using drasalix.helix.net;
	
	/// <summary>
	/// The chain lists, the size cache, dirty and layingOut are not serialised. After
	/// deserialisation sizeCache is null, and recalculate treats that as the signal to recreate
	/// them and rebuild every chain.
	/// </summary>
	[Serializable]
	public class Helix:HelixImplementation
	{
		/// <summary>
		/// This is true only while layout or layoutWithHold is running, between the flag being set
		/// and being cleared around the arrange and publish steps.
		/// </summary>
		virtual public bool LayingOut
		{
			get
			{
				return layingOut;
			}
		}
		/// <summary>
		/// This returns the live synchronised list, not a copy. Any change a caller makes to it
		/// changes which groups updateJustifiedLengths applies on the next size query or layout.
		/// </summary>
		virtual public System.Collections.ArrayList JustifyGroups
		{
			get
			{
				return justifyGroups;
			}
		}
		/// <summary>
		/// Runs recalculate first so the chains are current, then updateJustifiedLengths so that
		/// justified lengths count toward each chain's minimum. Width is the largest MinimumLength
		/// over both width-axis lists, and height is the largest over both height-axis lists. For
		/// example, horizontal chains with minimums of 120 and 80 give a width of 120. With no
		/// chains the result is 0 by 0.
		/// </summary>
		virtual public System.Drawing.Size MinimumSize
		{
			get
			{
				recalculate();
				
				updateJustifiedLengths();
				
				System.Collections.IEnumerator ci = horizontalChains.GetEnumerator();
				
				// horizontalChains
				System.Drawing.Size size = new System.Drawing.Size(0, 0);
				while (ci.MoveNext())
				{
					Chain chain = (Chain) ci.Current;
					int minimumLength = chain.MinimumLength;
					size.Width = System.Math.Max(size.Width, minimumLength);
				}

				// verticalGuideHorizontalChains
				ci = verticalGuideHorizontalChains.GetEnumerator();
				while (ci.MoveNext())
				{
					Chain chain = (Chain) ci.Current;
					int minimumLength = chain.MinimumLength;
					size.Width = System.Math.Max(size.Width, minimumLength);
				}
				
				// verticalChains
				ci = verticalChains.GetEnumerator();
				while (ci.MoveNext())
				{
					Chain chain = (Chain) ci.Current;
					int minimumLength = chain.MinimumLength;
					size.Height = System.Math.Max(size.Height, minimumLength);
				}

				// horizontalGuideVerticalChains
				ci = horizontalGuideVerticalChains.GetEnumerator();
				while (ci.MoveNext())
				{
					Chain chain = (Chain) ci.Current;
					int minimumLength = chain.MinimumLength;
					size.Height = System.Math.Max(size.Height, minimumLength);
				}

				return size;
			}
			
		}
		/// <summary>
		/// Counts only wrappers that are not bars. This matches the numbering used by
		/// getConnectedObject(int) and indexOf, where indices run over non-bar objects in the order
		/// they were added.
		/// </summary>
		internal virtual int NumberOfConnectedObjects
		{
			get
			{
				int number = 0;
				
				System.Collections.IEnumerator objI = objects.GetEnumerator();
				while (objI.MoveNext())
				{
					ConnectedObject connectedObject = (ConnectedObject) objI.Current;
					if (!connectedObject.isBar())
						number++;
				}
				
				return number;
			}
			
		}
		/// <summary>
		/// Counts bar wrappers, matching the separate bar numbering used by getBar and indexOf.
		/// </summary>
		internal virtual int NumberOfBars
		{
			get
			{
				int number = 0;
				
				System.Collections.IEnumerator objI = objects.GetEnumerator();
				while (objI.MoveNext())
				{
					ConnectedObject connectedObject = (ConnectedObject) objI.Current;
					if (connectedObject.isBar())
						number++;
				}
				
				return number;
			}
			
		}
		/// <summary>
		/// LEFT through BOTTOM name the four external sides, and WIDTH and HEIGHT name the two
		/// internal directions. opposite maps each side or direction to its partner.
		/// LEFT_AND_RIGHT, TOP_AND_BOTTOM and FRINGE select edge sets in
		/// applyExternalConstraintsFringe. INTERNAL makes applyInternalFlexibility act on both
		/// WIDTH and HEIGHT.
		/// </summary>
		public const int LEFT = 0;
		public const int RIGHT = 1;
		public const int TOP = 2;
		public const int BOTTOM = 3;
		public const int LEFT_AND_RIGHT = 4;
		public const int TOP_AND_BOTTOM = 5;
		public const int WIDTH = 6;
		public const int HEIGHT = 7;
		public const int EXTERNAL = 10;
		public const int INTERNAL = 12;
		public const int BETWEEN = 13;
		public const int FRINGE = 14;
		public const int NONE = 19;
		/// <summary>
		/// Justify type codes are stored in a JustifyGroup by justify. JUSTIFY_CENTER is an alias
		/// with the same value as JUSTIFY_CENTRE.
		/// </summary>
		public const int JUSTIFY_BOTTOM = 20;
		public const int JUSTIFY_TOP = 21;
		public const int JUSTIFY_RIGHT = 22;
		public const int JUSTIFY_LEFT = 23;
		public const int JUSTIFY_CENTRE = 24;
		public const int JUSTIFY_CENTER = JUSTIFY_CENTRE;
		public const int JUSTIFY_EQUAL_LENGTH = 25;
		
		/// <summary>
		/// This flag is static, so every Helix instance shares it.
		/// </summary>
		private static bool firstTime = true;
		
		private System.Collections.ArrayList justifyGroups = System.Collections.ArrayList.Synchronized(new System.Collections.ArrayList(10));
		
		/// <summary>
		/// Holds wrappers for ordinary objects and bars together, in the order they were added.
		/// That order sets the indices used by getConnectedObject(int), getBar and indexOf, and it
		/// is also the order in which publishSizes is called.
		/// </summary>
		private System.Collections.ArrayList objects = System.Collections.ArrayList.Synchronized(new System.Collections.ArrayList(10));
		
		/// <summary>
		/// Chains of non-bar objects along WIDTH. They are built by makeChains without start or end
		/// bars.
		/// </summary>
		[NonSerialized]
		private System.Collections.ArrayList horizontalChains = System.Collections.ArrayList.Synchronized(new System.Collections.ArrayList(10));

		/// <summary>
		/// Chains of vertical bars along WIDTH, built by makeBarChains. These are arranged before
		/// horizontalChains.
		/// </summary>
		[NonSerialized]
		private System.Collections.ArrayList verticalGuideHorizontalChains = System.Collections.ArrayList.Synchronized(new System.Collections.ArrayList(10));
		
		/// <summary>
		/// Chains of non-bar objects along HEIGHT.
		/// </summary>
		[NonSerialized]
		private System.Collections.ArrayList verticalChains = System.Collections.ArrayList.Synchronized(new System.Collections.ArrayList(10));
		
		/// <summary>
		/// Chains of horizontal bars along HEIGHT. These are arranged before verticalChains.
		/// </summary>
		[NonSerialized]
		private System.Collections.ArrayList horizontalGuideVerticalChains = System.Collections.ArrayList.Synchronized(new System.Collections.ArrayList(10));
		
		/// <summary>
		/// Starts as true so that the first recalculate builds every chain. It is set by add and
		/// remove and cleared once recalculate has rebuilt the chains.
		/// </summary>
		[NonSerialized]
		private bool dirty = true;
		
		/// <summary>
		/// Cleared and refilled with every object on each recalculate. Chains, arrangeWithHold and
		/// updateJustifiedLengths read sizes from it.
		/// </summary>
		[NonSerialized]
		private HelixObjectSizeCache sizeCache = new HelixObjectSizeCache();
		
		[NonSerialized]
		private bool layingOut;
		
		/// <summary>
		/// Apart from field initialisers, the only effect is clearing the shared firstTime flag
		/// when the first instance is built.
		/// </summary>
		public Helix()
		{
			if (firstTime)
			{
				firstTime = false;
			}
		}
		
		/// <summary>
		/// Each call adds a new wrapper, so adding the same item twice yields two wrappers.
		/// getConnectedObject(object) then finds only the first. Setting dirty forces the next
		/// recalculate to rebuild the chains.
		/// </summary>
		public virtual void  add(HelixObject helixObject)
		{
			dirty = true;

			objects.Add(new ConnectedObject(helixObject));
		}
		
		/// <summary>
		/// For each object in the group, each of the four sides is passed to the overload below.
		/// That overload applies the constraint only where the neighbour on that side also belongs
		/// to the group, so it constrains the gaps inside the group but not its outer edges.
		/// </summary>
		internal virtual void  applyExternalConstraintsBetween(HelixGroup group, RapidLayoutConstraints constraints)
		{
			System.Collections.IEnumerator connectedI = group.connectedIterator();

			while (connectedI.MoveNext())
			{
				ConnectedObject connectedObject = (ConnectedObject) connectedI.Current;
				applyExternalConstraintsBetween(group, constraints, connectedObject, Helix.LEFT);
				applyExternalConstraintsBetween(group, constraints, connectedObject, Helix.RIGHT);
				applyExternalConstraintsBetween(group, constraints, connectedObject, Helix.TOP);
				applyExternalConstraintsBetween(group, constraints, connectedObject, Helix.BOTTOM);
			}
		}
		
		/// <summary>
		/// A constraint code of 0 means this side has no constraint, so it is skipped before the
		/// neighbour is looked up.
		/// </summary>
		internal virtual void  applyExternalConstraintsBetween(HelixGroup group, RapidLayoutConstraints constraints, ConnectedObject connectedObject, int side)
		{
			int constraint = constraints.getConstraint(side);
			if (constraint != 0)
			{
				ExternalConnection connection = connectedObject.getExternalConnection(side);
				ConnectedObject connectedTo = connection.ConnectToObject;
				if (group.contains(connectedTo))
				{
					connectedObject.applyConstraint(side, constraint, constraints.getLength(side), constraints.getFlexibility(side));
				}
			}
		}
		
		/// <summary>
		/// Unlike the between form, this applies the side's constraint without checking the
		/// neighbour, because fringe sides face outward from the group.
		/// </summary>
		private void  applyExternalConstraintsFringe(RapidLayoutConstraints constraints, ConnectedObject connectedObject, int side)
		{
			int constraint = constraints.getConstraint(side);
			if (constraint != 0)
			{
				connectedObject.applyConstraint(side, constraint, constraints.getLength(side), constraints.getFlexibility(side));
			}
		}
		
		/// <summary>
		/// Treats the group as a grid of rows by columns. The top row gets TOP, the bottom row
		/// BOTTOM, the first column LEFT and the last column RIGHT. FRINGE selects all four edges,
		/// and the paired or single codes select a subset. In a one-row group, rows minus 1 is 0,
		/// so with TOP_AND_BOTTOM the same cells receive both TOP and BOTTOM.
		/// </summary>
		internal virtual void  applyExternalConstraintsFringe(HelixGroup group, RapidLayoutConstraints constraints, int connectionType)
		{
			int rows = group.getRows();
			int columns = group.getColumns();
			
			if (connectionType == Helix.FRINGE || connectionType == Helix.TOP_AND_BOTTOM || connectionType == Helix.TOP)
			{
				for (int column = 0; column < columns; column++)
				{
					ConnectedObject connectedObject = group.getConnectedObject(0, column);
					applyExternalConstraintsFringe(constraints, connectedObject, Helix.TOP);
				}
			}
			
			if (connectionType == Helix.FRINGE || connectionType == Helix.TOP_AND_BOTTOM || connectionType == Helix.BOTTOM)
			{
				for (int column = 0; column < columns; column++)
				{
					ConnectedObject connectedObject = group.getConnectedObject(rows - 1, column);
					applyExternalConstraintsFringe(constraints, connectedObject, Helix.BOTTOM);
				}
			}
			
			if (connectionType == Helix.FRINGE || connectionType == Helix.LEFT_AND_RIGHT || connectionType == Helix.LEFT)
			{
				for (int row = 0; row < rows; row++)
				{
					ConnectedObject  connectedObject = group.getConnectedObject(row, 0);
					applyExternalConstraintsFringe(constraints, connectedObject, Helix.LEFT);
				}
			}
			
			if (connectionType == Helix.FRINGE || connectionType == Helix.LEFT_AND_RIGHT || connectionType == Helix.RIGHT)
			{
				for (int row = 0; row < rows; row++)
				{
					ConnectedObject connectedObject = group.getConnectedObject(row, columns - 1);
					applyExternalConstraintsFringe(constraints, connectedObject, Helix.RIGHT);
				}
			}
		}
		
		/// <summary>
		/// Uses the same within-group neighbour test as applyExternalConstraintsBetween. However,
		/// flexibility is applied with no zero check.
		/// </summary>
		internal virtual void  applyExternalFlexibilityBetween(HelixGroup group, int flexibility)
		{
			
			System.Collections.IEnumerator connectedI = group.connectedIterator();
			
			while (connectedI.MoveNext())
			{
				ConnectedObject connectedObject = (ConnectedObject) connectedI.Current;
				applyExternalFlexibilityBetween(group, connectedObject, Helix.LEFT, flexibility);
				applyExternalFlexibilityBetween(group, connectedObject, Helix.RIGHT, flexibility);
				applyExternalFlexibilityBetween(group, connectedObject, Helix.TOP, flexibility);
				applyExternalFlexibilityBetween(group, connectedObject, Helix.BOTTOM, flexibility);
			}
		}
		
		private void  applyExternalFlexibilityBetween(HelixGroup group, ConnectedObject connectedObject, int side, int flexibility)
		{
			ExternalConnection connection = connectedObject.getExternalConnection(side);
			ConnectedObject connectedTo = connection.ConnectToObject;
			if (group.contains(connectedTo))
			{
				connectedObject.applyFlexibility(side, flexibility);
			}
		}
		
		/// <summary>
		/// Always covers all four edges. Corner cells therefore receive two sides, and a
		/// single-cell group receives all four.
		/// </summary>
		internal virtual void  applyExternalFlexibilityFringe(HelixGroup group, int flexibility)
		{
			int rows = group.getRows();
			int columns = group.getColumns();
			for (int column = 0; column < columns; column++)
			{
				ConnectedObject connectedObject = group.getConnectedObject(0, column);
				connectedObject.applyFlexibility(Helix.TOP, flexibility);
			}
			
			for (int column = 0; column < columns; column++)
			{
				ConnectedObject connectedObject = group.getConnectedObject(rows - 1, column);
				connectedObject.applyFlexibility(Helix.BOTTOM, flexibility);
			}
			
			for (int row = 0; row < rows; row++)
			{
				ConnectedObject connectedObject = group.getConnectedObject(row, 0);
				connectedObject.applyFlexibility(Helix.LEFT, flexibility);
			}
			
			for (int row = 0; row < rows; row++)
			{
				ConnectedObject connectedObject = group.getConnectedObject(row, columns - 1);
				connectedObject.applyFlexibility(Helix.RIGHT, flexibility);
			}
		}
		
		/// <summary>
		/// Applies a WIDTH or HEIGHT constraint to the object's own length. A constraint code of 0
		/// is skipped.
		/// </summary>
		private void  applyInternalConstraints(RapidLayoutConstraints constraints, ConnectedObject connectedObject, int direction)
		{
			int constraint = constraints.getConstraint(direction);
			if (constraint != 0)
			{
				connectedObject.applyConstraint(direction, constraint, constraints.getLength(direction), constraints.getFlexibility(direction));
			}
		}
		
		internal virtual void  applyInternalConstraints(HelixGroup group, RapidLayoutConstraints constraints)
		{
			System.Collections.IEnumerator connectedI = group.connectedIterator();
			while (connectedI.MoveNext())
			{
				ConnectedObject connectedObject = (ConnectedObject) connectedI.Current;
				applyInternalConstraints(constraints, connectedObject, Helix.WIDTH);
				applyInternalConstraints(constraints, connectedObject, Helix.HEIGHT);
			}
		}
		
		/// <summary>
		/// INTERNAL applies the flexibility to both WIDTH and HEIGHT. Any other value is passed
		/// through unchanged as the single direction to set.
		/// </summary>
		internal virtual void  applyInternalFlexibility(HelixGroup group, int direction, int flexibility)
		{
			System.Collections.IEnumerator connectedI = group.connectedIterator();

			while (connectedI.MoveNext())
			{
				ConnectedObject connectedObject = (ConnectedObject) connectedI.Current;
				if (direction == Helix.INTERNAL)
				{
					connectedObject.applyFlexibility(Helix.WIDTH, flexibility);
					connectedObject.applyFlexibility(Helix.HEIGHT, flexibility);
				}
				else
				{
					connectedObject.applyFlexibility(direction, flexibility);
				}
			}
		}
		
		/// <summary>
		/// One Sizer for the target size is shared by every chain, so placements made by earlier
		/// chains are visible to later ones. Within each axis the bar chains run before the
		/// ordinary chains, and the width axis runs before the height axis. Each chain is given the
		/// span from 0 to the full width or height.
		/// </summary>
		private void  arrange(System.Drawing.Size dimension)
		{
			recalculate();

			updateJustifiedLengths();
			
			Sizer sizer = new Sizer(dimension);
			
			System.Collections.IEnumerator chainI = verticalGuideHorizontalChains.GetEnumerator();
			while (chainI.MoveNext())
			{
				Chain chain = (Chain) chainI.Current;
				chain.arrange(sizer, 0, dimension.Width);
			}

			chainI = horizontalChains.GetEnumerator();
			while (chainI.MoveNext())
			{
				Chain chain = (Chain) chainI.Current;
				chain.arrange(sizer, 0, dimension.Width);
			}

			chainI = horizontalGuideVerticalChains.GetEnumerator();
			while (chainI.MoveNext())
			{
				Chain chain = (Chain) chainI.Current;
				chain.arrange(sizer, 0, dimension.Height);
			}
			
			chainI = verticalChains.GetEnumerator();
			while (chainI.MoveNext())
			{
				Chain chain = (Chain) chainI.Current;
				chain.arrange(sizer, 0, dimension.Height);
			}
		}
		
		/// <summary>
		/// Lays out only the chains that contain the held object, leaving every other chain
		/// unarranged in this call. If the object's width or height is fixed-length-only, that
		/// length is first set from its current cached size, so the object keeps its size. The
		/// cache still holds values from the recalculate that layoutWithHold ran before this call,
		/// because the recalculate further down clears and refills it.
		/// </summary>
		private void  arrangeWithHold(System.Drawing.Size dimension, object objectToHold)
		{
			bool hasFixedWidth = true;
			bool hasFixedHeight = true;
			
			ConnectedObject connectedObjectToHold = getConnectedObject(objectToHold);
			HelixObject helixObjectToHold = connectedObjectToHold.Object;
			ExternalConnection left = connectedObjectToHold.getExternalConnection(Helix.LEFT);
			ExternalConnection right = connectedObjectToHold.getExternalConnection(Helix.RIGHT);
			ExternalConnection top = connectedObjectToHold.getExternalConnection(Helix.TOP);
			ExternalConnection bottom = connectedObjectToHold.getExternalConnection(Helix.BOTTOM);
			InternalConnection width = connectedObjectToHold.getInternalConnection(Helix.WIDTH);
			if (width.isFixedLengthOnly())
			{
				width.Length = sizeCache.getSize(helixObjectToHold, Helix.WIDTH);
			}
			InternalConnection height = connectedObjectToHold.getInternalConnection(Helix.HEIGHT);
			if (height.isFixedLengthOnly())
			{
				height.Length = sizeCache.getSize(helixObjectToHold, Helix.HEIGHT);
			}
			
			// An axis counts as anchored when at least one of its two sides is fixed-length-only.
			// Only then is optimise called with those sides, before arrange.
			if (!left.isFixedLengthOnly() && !right.isFixedLengthOnly())
			{
				hasFixedWidth = false;
			}
			if (!top.isFixedLengthOnly() && !bottom.isFixedLengthOnly())
			{
				hasFixedHeight = false;
			}
			
			recalculate();

			updateJustifiedLengths();
			
			Sizer sizer = new Sizer(dimension);
			
			System.Collections.IEnumerator chainI = verticalGuideHorizontalChains.GetEnumerator();
			while (chainI.MoveNext())
			{
				Chain chain = (Chain) chainI.Current;
				if (chain.contains(connectedObjectToHold))
				{
					if (hasFixedWidth)
					{
						chain.optimise(sizer, 0, dimension.Width, left, right, connectedObjectToHold);
					}
					chain.arrange(sizer, 0, dimension.Width);
				}
			}

			chainI = horizontalChains.GetEnumerator();
			while (chainI.MoveNext())
			{
				Chain chain = (Chain) chainI.Current;
				if (chain.contains(connectedObjectToHold))
				{
					// When neither side is fixed and the chain is valid, the code searches outward
					// for a fixed connection to anchor on. For example, in a row A, B, held, if
					// held's left side is free but B's left side is fixed, then left becomes B's
					// left connection and the width counts as fixed. The search stops at a bar or
					// at the end of the row.
					if (!hasFixedWidth && !chain.InError)
					{
						ConnectedObject neighbour = left.getConnectToObject();
						while (!hasFixedWidth && neighbour != null && !neighbour.isBar())
						{
							// This walks leftward from neighbour to neighbour.
							ExternalConnection neighbourLeft = neighbour.getExternalConnection(Helix.LEFT);
							if (neighbourLeft.isFixedLengthOnly())
							{
								hasFixedWidth = true;
								left = neighbourLeft;
								break;
							}
							neighbour = neighbourLeft.getConnectToObject();
						}

						neighbour = right.getConnectToObject();
						while (!hasFixedWidth && neighbour != null && !neighbour.isBar())
						{
							// The walk from the right neighbour goes rightward.
							ExternalConnection neighbourRight = neighbour.getExternalConnection(Helix.RIGHT);
							if (neighbourRight.isFixedLengthOnly())
							{
								hasFixedWidth = true;
								right = neighbourRight;
								break;
							}
							neighbour = neighbourRight.getConnectToObject();
						}
					}
					if (hasFixedWidth)
					{
						chain.optimise(sizer, 0, dimension.Width, left, right, connectedObjectToHold);
					}
					chain.arrange(sizer, 0, dimension.Width);
				}
			}
			
			chainI = horizontalGuideVerticalChains.GetEnumerator();
			while (chainI.MoveNext())
			{
				Chain chain = (Chain) chainI.Current;
				if (chain.contains(connectedObjectToHold))
				{
					if (hasFixedHeight)
					{
						chain.optimise(sizer, 0, dimension.Height, top, bottom, connectedObjectToHold);
					}
					chain.arrange(sizer, 0, dimension.Height);
				}
			}
			
			chainI = verticalChains.GetEnumerator();
			while (chainI.MoveNext())
			{
				Chain chain = (Chain) chainI.Current;
				if (chain.contains(connectedObjectToHold))
				{
					// Repeats the outward search along the vertical axis, first upward through the
					// top neighbours and then downward through the bottom ones. A fixed connection
					// found this way replaces top or bottom as the anchor passed to optimise.
					if (!hasFixedHeight && !chain.InError)
					{
						ConnectedObject neighbour = top.getConnectToObject();
						while (!hasFixedHeight && neighbour != null && !neighbour.isBar())
						{
							// The walk goes upward from the top neighbour.
							ExternalConnection neighbourTop = neighbour.getExternalConnection(Helix.TOP);
							if (neighbourTop.isFixedLengthOnly())
							{
								hasFixedHeight = true;
								top = neighbourTop;
								break;
							}
							neighbour = neighbourTop.getConnectToObject();
						}

						neighbour = bottom.getConnectToObject();
						while (!hasFixedHeight && neighbour != null && !neighbour.isBar())
						{
							// The walk goes downward.
							ExternalConnection neighbourBottom = neighbour.getExternalConnection(Helix.BOTTOM);
							if (neighbourBottom.isFixedLengthOnly())
							{
								hasFixedHeight = true;
								bottom = neighbourBottom;
								break;
							}
							neighbour = neighbourBottom.getConnectToObject();
						}
					}
					if (hasFixedHeight)
					{
						chain.optimise(sizer, 0, dimension.Height, top, bottom, connectedObjectToHold);
					}
					chain.arrange(sizer, 0, dimension.Height);
				}
			}
		}
		
		/// <summary>
		/// The index counts only non-bar wrappers, in list order. For objects [A, bar, B], index 1
		/// returns B. An index that is out of range, or negative, returns null.
		/// </summary>
		internal virtual ConnectedObject getConnectedObject(int index)
		{
			int count = 0;
			System.Collections.IEnumerator objI = objects.GetEnumerator();
			while (objI.MoveNext())
			{
				ConnectedObject connectedObject = (ConnectedObject) objI.Current;
				if (!connectedObject.isBar())
				{
					if (count == index)
						return connectedObject;
					count++;
				}
			}
			return null;
		}
		
		/// <summary>
		/// Works the same way as getConnectedObject(int) but counts only bars, so with [A, bar1, B,
		/// bar2], index 1 returns bar2.
		/// </summary>
		internal virtual ConnectedObject getBar(int index)
		{
			int count = 0;
			System.Collections.IEnumerator objI = objects.GetEnumerator();
			while (objI.MoveNext())
			{
				ConnectedObject connectedObject = (ConnectedObject) objI.Current;
				if (connectedObject.isBar())
				{
					if (count == index)
						return connectedObject;
					count++;
				}
			}
			return null;
		}
		
		public virtual ConnectedObject getConnectedObject(object item)
		{
			System.Collections.IEnumerator objI = objects.GetEnumerator();
			while (objI.MoveNext())
			{
				ConnectedObject connectedObject = (ConnectedObject) objI.Current;
				if (connectedObject.Object == item || connectedObject.Object.getObject() == item)
					return connectedObject;
				if (connectedObject.Object.getObject() is HComponent)
				{
					System.Object control;
					control = ((HComponent) connectedObject.Object.getObject()).@get();
					if (control == item)
						return connectedObject;
					if (item is HComponent)
						item = ((HComponent) item).@get();
					if (control == item)
						return connectedObject;
				}
			}
			return null;
		}
		
		/// <summary>
		/// Returns 0 when the bar is in no bar chain. A horizontal bar is looked up in the
		/// horizontal-bar chain list, and a vertical one in the vertical-bar list. The Abs(...)
		/// &lt;= 0 test is true only when the two Distance values are equal. For example, bars a, b
		/// and c at distances 10, 10 and 20 give 1 when queried for a.
		/// </summary>
		internal virtual int getNumberOfBarAtSamePosition(HelixBar helixBar)
		{
			int index = getBarChainIndex(helixBar);
			if (index < 0)
				return 0;
			int numberOfBarsAtTheSamePosition = 0;
			Chain chain = null;
			if (helixBar.Orientation == HelixBar.HORIZONTAL)
				chain = (Chain) horizontalGuideVerticalChains[index];
			else
				chain = (Chain) verticalGuideHorizontalChains[index];
			System.Collections.IEnumerator objI = chain.Objects.GetEnumerator();
			while (objI.MoveNext())
			{
				ConnectedObject connectedObject = (ConnectedObject) objI.Current;
				HelixBar bar = connectedObject.getBar();
				// Every object in a bar chain is assumed to be a bar; getBar throws for any other
				// object.
				if ((bar != helixBar) && (System.Math.Abs(bar.Distance - helixBar.Distance) <= 0))
					numberOfBarsAtTheSamePosition++;
			}
			return numberOfBarsAtTheSamePosition;
		}
		
		/// <summary>
		/// Calls recalculate so the bar chain lists match the current objects before searching
		/// them. The result is the position of the first chain in the bar's orientation list that
		/// contains it, or -1 if none does. getNumberOfBarAtSamePosition indexes that same list
		/// with this value.
		/// </summary>
		internal virtual int getBarChainIndex(HelixBar helixBar)
		{
			recalculate();

			int index = 0;
			System.Collections.IEnumerator chainI = null;
			if (helixBar.Orientation == HelixBar.HORIZONTAL)
			{
				chainI = horizontalGuideVerticalChains.GetEnumerator();
				while (chainI.MoveNext())
				{
					Chain chain = (Chain) chainI.Current;
					System.Collections.IEnumerator objI = chain.Objects.GetEnumerator();
					while (objI.MoveNext())
					{
						ConnectedObject connectedObject = (ConnectedObject) objI.Current;
						if (connectedObject.Object == helixBar)
						{
							return index;
						}
					}
					index++;
				}
			}
			else
			{
				chainI = verticalGuideHorizontalChains.GetEnumerator();
				while (chainI.MoveNext())
				{
					Chain chain = (Chain) chainI.Current;
					System.Collections.IEnumerator objI = chain.Objects.GetEnumerator();
					while (objI.MoveNext())
					{
						ConnectedObject connectedObject = (ConnectedObject) objI.Current;
						if (connectedObject.Object == helixBar)
						{
							return index;
						}
					}
					index++;
				}
			}
			return - 1;
		}
		
		/// <summary>
		/// Returns null when the item is not found, rather than throwing.
		/// </summary>
		public virtual ExternalConnection getExternalConnection(object item, int side)
		{
			ConnectedObject connectedObject = getConnectedObject(item);
			
			if (connectedObject != null)
			{
				return connectedObject.getExternalConnection(side);
			}
			return null;
		}
		
		public virtual InternalConnection getInternalConnection(object item, int direction)
		{
			ConnectedObject connectedObject = getConnectedObject(item);
			
			if (connectedObject != null)
			{
				return connectedObject.getInternalConnection(direction);
			}
			return null;
		}
		
		public virtual Helix getHelix()
		{
			return this;
		}
		
		/// <summary>
		/// The position is counted among objects of the same kind, bars or non-bars, matching
		/// getBar and getConnectedObject(int). Returns -1 when the object is not in the list.
		/// </summary>
		internal virtual int indexOf(ConnectedObject connectedObjectSearch)
		{
			int i = 0;
			System.Collections.IEnumerator objI = objects.GetEnumerator();
			
			if (connectedObjectSearch.isBar())
			{
				while (objI.MoveNext())
				{
					ConnectedObject connectedObject = (ConnectedObject) objI.Current;
					if (connectedObject.isBar())
					{
						if (connectedObject == connectedObjectSearch)
						{
							return i;
						}
						i++;
					}
				}
			}
			else
			{
				while (objI.MoveNext())
				{
					ConnectedObject connectedObject = (ConnectedObject) objI.Current;
					if (!connectedObject.isBar())
					{
						if (connectedObject == connectedObjectSearch)
						{
							return i;
						}
						i++;
					}
				}
			}
			return - 1;
		}
		
		/// <summary>
		/// The list elements are cast to ConnectedObject, so the group must hold wrappers, not the
		/// raw items. Each member's internal connection in the given direction is pointed at the
		/// new group, replacing any earlier group link, but the member stays in the earlier group's
		/// list. Lengths are not set here; updateJustifiedLengths applies them on the next size
		/// query or layout.
		/// </summary>
		public virtual void  justify(System.Collections.ArrayList group, int type, int direction)
		{
			JustifyGroup justifyGroup = new JustifyGroup(group, type, direction);
			justifyGroups.Add(justifyGroup);
			
			System.Collections.IEnumerator connectedI = group.GetEnumerator();
			while (connectedI.MoveNext())
			{
				ConnectedObject connectedObject = (ConnectedObject) connectedI.Current;
				connectedObject.getInternalConnection(direction).JustifyGroup = justifyGroup;
			}
		}
		
		/// <summary>
		/// publishSizes runs only after every chain has been arranged, so each object receives its
		/// final size and location. arrange itself calls recalculate again, which refills the cache
		/// but rebuilds chains only if something became dirty in between.
		/// </summary>
		public virtual void  layout(System.Drawing.Size dimension)
		{
			layingOut = true;
			recalculate();
			arrange(dimension);
			publishSizes();
			layingOut = false;
		}
		
		public virtual void  layoutWithHold(System.Drawing.Size dimension, object objectToHold)
		{
			layingOut = true;
			recalculate();
			arrangeWithHold(dimension, objectToHold);
			publishSizes();
			layingOut = false;
		}


        /// <summary>
        /// Builds a set of every object, removes each one that appears in a width-axis chain, and
        /// collects the members of any chain marked InError. Objects left in the set, which joined
        /// no width-axis chain, are added at the end. For example, with A, B and C where chain [A,
        /// B] is in error and C is in no chain, the result is [A, B, C]. An object in more than one
        /// erroneous chain can appear more than once.
        /// </summary>
        public System.Collections.ArrayList getHorizontalErrors()
        {
            recalculate();

            updateJustifiedLengths();

            SupportClass.SetSupport objSet = new SupportClass.HashSetSupport();
            objSet.AddAll(objects);
            System.Collections.ArrayList errors = System.Collections.ArrayList.Synchronized(new System.Collections.ArrayList(10));

            // horizontalChains

            System.Collections.IEnumerator chainI = horizontalChains.GetEnumerator();
            while (chainI.MoveNext())
            {
                Chain chain = (Chain)chainI.Current;

                System.Collections.IEnumerator objI = chain.Objects.GetEnumerator();
                while (objI.MoveNext())
                {
                    objSet.Remove(objI.Current);
                }

                if (chain.InError)
                {
                    errors.AddRange(chain.Objects);
                }
            }
            chainI = verticalGuideHorizontalChains.GetEnumerator();

            while (chainI.MoveNext())
            {
                Chain chain = (Chain)chainI.Current;

                System.Collections.IEnumerator objI = chain.Objects.GetEnumerator();
                while (objI.MoveNext())
                {
                    objSet.Remove(objI.Current);
                }

                if (chain.InError)
                {
                    errors.AddRange(chain.Objects);
                }
            }

            errors.AddRange(objSet);

            return errors;
        }
        /// <summary>
        /// Follows the same procedure as getHorizontalErrors, using the two height-axis chain
        /// lists.
        /// </summary>
        public System.Collections.ArrayList getVerticalErrors()
        {
            recalculate();

            updateJustifiedLengths();

            SupportClass.SetSupport objSet = new SupportClass.HashSetSupport();
            objSet.AddAll(objects);
            System.Collections.ArrayList errors = System.Collections.ArrayList.Synchronized(new System.Collections.ArrayList(10));

            // verticalChains

            System.Collections.IEnumerator chainI = verticalChains.GetEnumerator();
            while (chainI.MoveNext())
            {
                Chain chain = (Chain)chainI.Current;

                System.Collections.IEnumerator objI = chain.Objects.GetEnumerator();
                while (objI.MoveNext())
                {
                    objSet.Remove(objI.Current);
                }

                if (chain.InError)
                {
                    errors.AddRange(chain.Objects);
                }
            }

            // horizontalGuideVerticalChains
            chainI = horizontalGuideVerticalChains.GetEnumerator();
            while (chainI.MoveNext())
            {
                Chain chain = (Chain)chainI.Current;

                System.Collections.IEnumerator objI = chain.Objects.GetEnumerator();
                while (objI.MoveNext())
                {
                    objSet.Remove(objI.Current);
                }
                if (chain.InError)
                {
                    errors.AddRange(chain.Objects);
                }
            }
            errors.AddRange(objSet);

            return errors;
        }



        /// <summary>
        /// Each chain's preferred length is its minimum plus its preferred spring length, and each
        /// axis takes the largest over its two lists. For example, chains of 100 + 20 and 110 + 0
        /// give 120.
        /// </summary>
        public virtual System.Drawing.Size getPreferredSize()
        {
            recalculate();

            updateJustifiedLengths();

            System.Collections.IEnumerator ci = horizontalChains.GetEnumerator();

            // horizontalChains
            System.Drawing.Size size = new System.Drawing.Size(0, 0);
            while (ci.MoveNext())
            {
                Chain chain = (Chain)ci.Current;
                int pref = chain.MinimumLength;
                pref += chain.PreferredSpringLength;
                size.Width = System.Math.Max(size.Width, pref);
            }

            // verticalGuideHorizontalChains
            ci = verticalGuideHorizontalChains.GetEnumerator();
            while (ci.MoveNext())
            {
                Chain chain = (Chain)ci.Current;
                int pref = chain.MinimumLength;
                pref += chain.PreferredSpringLength;
                size.Width = System.Math.Max(size.Width, pref);
            }

            // verticalChains
            ci = verticalChains.GetEnumerator();
            while (ci.MoveNext())
            {
                Chain chain = (Chain)ci.Current;
                int pref = chain.MinimumLength;
                pref += chain.PreferredSpringLength;
                size.Height = System.Math.Max(size.Height, pref);
            }

            // horizontalGuideVerticalChains
            ci = horizontalGuideVerticalChains.GetEnumerator();
            while (ci.MoveNext())
            {
                Chain chain = (Chain)ci.Current;
                int pref = chain.MinimumLength;
                pref += chain.PreferredSpringLength;
                size.Height = System.Math.Max(size.Height, pref);
            }

            return size;
        }
        /// <summary>
        /// Called for every wrapper, bars included, in the order they were added.
        /// </summary>
        private void  publishSizes()
		{
			System.Collections.IEnumerator objI = objects.GetEnumerator();
			while (objI.MoveNext())
			{
				ConnectedObject connectedObject = (ConnectedObject) objI.Current;
				connectedObject.Object.publishSizeAndLocation();
			}
		}
		
		/// <summary>
		/// The width axis uses vertical bars and the height axis uses horizontal bars. After the
		/// bar chains are built, each bar's first side (LEFT or TOP) receives the chains of
		/// ordinary objects running from the previous bar, or from nothing for the first bar. The
		/// last bar's far side receives the chains running from it to nothing. For a bar chain [b1,
		/// b2], b1's left side gets chains from nothing to b1, b2's left side gets b1 to b2, and
		/// b2's right side gets b2 to nothing.
		/// </summary>
		private void  makeBarChains(System.Collections.ArrayList chains, int direction)
		{
			SupportClass.SetSupport bars = new SupportClass.HashSetSupport();
			System.Collections.IEnumerator objI = objects.GetEnumerator();
			while (objI.MoveNext())
			{
				ConnectedObject connectedObject = (ConnectedObject) objI.Current;
				if (connectedObject.isBar())
				{
					HelixBar bar = (HelixBar) connectedObject.Object;
					if ((direction == Helix.WIDTH && bar.Orientation == HelixBar.VERTICAL) || (direction == Helix.HEIGHT && bar.Orientation == HelixBar.HORIZONTAL))
					{
						bars.Add(connectedObject);
					}
				}
			}
			// With no bars of this orientation the old bar chains are dropped and none are built.
			if (bars.Count == 0)
			{
				chains.Clear();
				return;
			}

			//	 guideChains
			makeChains(chains, bars, direction, null, null);
			int first = 0;
			int last = 0;
			if (direction == Helix.HEIGHT)
			{
				first = Helix.TOP;
				last = Helix.BOTTOM;
			}
			else
			{
				first = Helix.LEFT;
				last = Helix.RIGHT;
			}

			// between
			objI = chains.GetEnumerator();
			while (objI.MoveNext())
			{
				Chain chain = (Chain) objI.Current;
				System.Collections.IEnumerator helixObjI = chain.Objects.GetEnumerator();
				ConnectedObject previous = null;
				ConnectedObject connectedObject = null;
				while (helixObjI.MoveNext())
				{
					connectedObject = (ConnectedObject) helixObjI.Current;
					System.Collections.ArrayList betweenChain = System.Collections.ArrayList.Synchronized(new System.Collections.ArrayList(10));
					makeChains(betweenChain, direction, previous, connectedObject);
					connectedObject.getExternalConnection(first).Chains = betweenChain;
					previous = connectedObject;
				}
				if (connectedObject != null)
				{
					// external
					System.Collections.ArrayList externalChain = System.Collections.ArrayList.Synchronized(new System.Collections.ArrayList(10));
					makeChains(externalChain, direction, connectedObject, null);
					connectedObject.getExternalConnection(last).Chains = externalChain;
				}
			}
		}
		
		/// <summary>
		/// The candidates are all wrappers whose HelixObject is not a HelixBar. start and end bound
		/// the chains, and null means unbounded on that end.
		/// </summary>
		private void  makeChains(System.Collections.ArrayList chains, int direction, ConnectedObject start, ConnectedObject end)
		{
			SupportClass.SetSupport controls = new SupportClass.HashSetSupport();
			System.Collections.IEnumerator objI = objects.GetEnumerator();
			while (objI.MoveNext())
			{
				ConnectedObject connectedObject = (ConnectedObject) objI.Current;
				if (!(connectedObject.Object is HelixBar))
				{
					controls.Add(connectedObject);
				}
			}
			
			makeChains(chains, controls, direction, start, end);
		}
		
		/// <summary>
		/// Works in passes. Each pass copies the unclaimed set into removeList and seeds a Chain
		/// from every object still in it. Each non-empty chain removes its members from removeList,
		/// so no object lands in two chains of one call. size starts at -1 so the first pass always
		/// runs, and the loop stops when nothing is left or a pass claims nothing new. For example,
		/// 5 unclaimed objects with 3 claimed in pass one and none in pass two stops after pass
		/// two. Objects that are never claimed join no chain.
		/// </summary>
		private void  makeChains(System.Collections.ArrayList chains, SupportClass.SetSupport unclaimed, int direction, ConnectedObject start, ConnectedObject end)
		{
			chains.Clear();
			
			int size = - 1;
			while (size != 0 && size != unclaimed.Count)
			{
				size = unclaimed.Count;
				SupportClass.SetSupport removeList = new SupportClass.HashSetSupport(unclaimed);
				
				System.Collections.IEnumerator objI = unclaimed.GetEnumerator();
				while (objI.MoveNext())
				{
					ConnectedObject connectedObject = (ConnectedObject) objI.Current;
					if (removeList.Contains(connectedObject))
					{
						Chain chain = new Chain(sizeCache, direction, connectedObject, removeList, start, end);
						if (!chain.Empty)
						{
							SupportClass.ICollectionSupport.RemoveAll(removeList, chain.Objects);
							chains.Add(chain);
						}
					}
				}
				unclaimed = removeList;
			}
		}
		
		/// <summary>
		/// Bar chains are built first, and the chains between bars are stored on the bars'
		/// connections. The free-standing horizontal chains are then built into their own list.
		/// </summary>
		private void  makeHorizontalChains()
		{
			makeBarChains(verticalGuideHorizontalChains, Helix.WIDTH);
			makeChains(horizontalChains, Helix.WIDTH, null, null);
		}
		
		private void  makeVerticalChains()
		{
			makeBarChains(horizontalGuideVerticalChains, Helix.HEIGHT);
			makeChains(verticalChains, Helix.HEIGHT, null, null);
		}
		
		/// <summary>
		/// Maps LEFT to RIGHT, TOP to BOTTOM, WIDTH to HEIGHT and the reverse of each, so
		/// opposite(TOP) is BOTTOM. Any other code, including the combined and justify codes,
		/// throws HelixRuntimeException.
		/// </summary>
		public static int opposite(int connectionType)
		{
			switch (connectionType)
			{
				
				case LEFT: 
					return RIGHT;
				
				case RIGHT: 
					return LEFT;
				
				case TOP: 
					return BOTTOM;
				
				case BOTTOM: 
					return TOP;
				
				case WIDTH: 
					return HEIGHT;
				
				case HEIGHT: 
					return WIDTH;
				
				default: 
					throw new HelixRuntimeException("Invalid argument");
				
			}
		}
		
		private void  recalculate()
		{
			// A deserialised helix has no chain lists or cache yet, and its chains are built anew.
			if (sizeCache == null)
			{
				horizontalChains = System.Collections.ArrayList.Synchronized(new System.Collections.ArrayList(10));
				verticalGuideHorizontalChains = System.Collections.ArrayList.Synchronized(new System.Collections.ArrayList(10));
				verticalChains = System.Collections.ArrayList.Synchronized(new System.Collections.ArrayList(10));
				horizontalGuideVerticalChains = System.Collections.ArrayList.Synchronized(new System.Collections.ArrayList(10));
				sizeCache = new HelixObjectSizeCache();
				dirty = true;
			}
			// If the layout itself is clean, it still counts as dirty when any wrapper reports
			// Dirty. The scan stops at the first such wrapper.
			if (!dirty)
			{
				System.Collections.IEnumerator objI = objects.GetEnumerator();
				while (!dirty && objI.MoveNext())
				{
					ConnectedObject connectedObject = (ConnectedObject) objI.Current;
					dirty = connectedObject.Dirty;
				}
			}
			
			// The cache is cleared and refilled on every call, even when no chains are rebuilt, so
			// cached sizes always reflect the objects' current state. Wrappers are cleaned before
			// the chains are rebuilt, which happens only when something was dirty.
			sizeCache.clear();
			System.Collections.IEnumerator connectedI = objects.GetEnumerator();
			while (connectedI.MoveNext())
			{
				ConnectedObject connectedObject = (ConnectedObject) connectedI.Current;
				
				if (dirty)
				{
					connectedObject.clean();
				}
				
				sizeCache.add(connectedObject.Object);
			}
			
			if (dirty)
			{
				makeHorizontalChains();
				makeVerticalChains();
				dirty = false;
			}
		}
		
		/// <summary>
		/// Removes every copy of the object from every justify group and drops groups that become
		/// empty. Links from other objects to it are cut before it leaves the list, so no object
		/// keeps a link to a removed one. A null object, one the layout never held, changes nothing.
		/// </summary>
		public virtual void  remove(ConnectedObject connectedObject)
		{
			if (connectedObject == null)
				return;
			dirty = true;
			System.Collections.ArrayList jgToRemove = System.Collections.ArrayList.Synchronized(new System.Collections.ArrayList(10));
			System.Collections.IEnumerator jgI = justifyGroups.GetEnumerator();
			while (jgI.MoveNext())
			{
				JustifyGroup jg = (JustifyGroup) jgI.Current;
				System.Collections.ArrayList group = jg.Group;
				// ArrayList.Remove drops only the first occurrence, so the loop repeats until none
				// are left. For example, [X, Y, X] becomes [Y, X] and then [Y]; the final Contains
				// returns false and the last Remove does nothing.
				bool removed = group.Contains(connectedObject);
				group.Remove(connectedObject);
				while (removed)
				{
					removed = group.Contains(connectedObject);
					group.Remove(connectedObject);
				}
				if (group.Count == 0)
				{
					jgToRemove.Add(jg);
				}
			}
			// Emptied groups are removed only after the enumeration of justifyGroups has finished,
			// because changing an ArrayList during enumeration makes its enumerator throw.
			jgI = jgToRemove.GetEnumerator();
			while (jgI.MoveNext())
			{
				JustifyGroup jg = (JustifyGroup) jgI.Current;
				justifyGroups.Remove(jg);
			}
			
			// Every other object's side that points at the removed wrapper is connected to null on
			// that side.
			jgI = objects.GetEnumerator();
			while (jgI.MoveNext())
			{
				ConnectedObject connected = (ConnectedObject) jgI.Current;
				if (connected.getExternalConnection(Helix.LEFT).ConnectToObject == connectedObject)
				{
					connected.getExternalConnection(Helix.LEFT).connectTo(null, Helix.LEFT);
				}
				if (connected.getExternalConnection(Helix.RIGHT).ConnectToObject == connectedObject)
				{
					connected.getExternalConnection(Helix.RIGHT).connectTo(null, Helix.RIGHT);
				}
				if (connected.getExternalConnection(Helix.TOP).ConnectToObject == connectedObject)
				{
					connected.getExternalConnection(Helix.TOP).connectTo(null, Helix.TOP);
				}
				if (connected.getExternalConnection(Helix.BOTTOM).ConnectToObject == connectedObject)
				{
					connected.getExternalConnection(Helix.BOTTOM).connectTo(null, Helix.BOTTOM);
				}
			}
			
			objects.Remove(connectedObject);
		}
		
		/// <summary>
		/// Only groups for the given direction are searched. Groups emptied by the removal are
		/// dropped after the loop, for the same enumeration reason as in remove. The object's group
		/// link for that direction is cleared even if it was in no group. dirty is not set here.
		/// </summary>
		public virtual void  removeFromJustifyGroup(ConnectedObject connectedObject, int direction)
		{
			System.Collections.ArrayList jgToRemove = System.Collections.ArrayList.Synchronized(new System.Collections.ArrayList(10));
			System.Collections.IEnumerator jgI = justifyGroups.GetEnumerator();
			while (jgI.MoveNext())
			{
				JustifyGroup jg = (JustifyGroup) jgI.Current;
				if (jg.Direction == direction)
				{
					System.Collections.ArrayList group = jg.Group;
					bool removed = group.Contains(connectedObject);
					group.Remove(connectedObject);
					while (removed)
					{
						removed = group.Contains(connectedObject);
						group.Remove(connectedObject);
					}
					if (group.Count == 0)
					{
						jgToRemove.Add(jg);
					}
				}
			}
			jgI = jgToRemove.GetEnumerator();
			while (jgI.MoveNext())
			{
				JustifyGroup jg = (JustifyGroup) jgI.Current;
				justifyGroups.Remove(jg);
			}
			connectedObject.getInternalConnection(direction).JustifyGroup = null;
		}
		
		/// <summary>
		/// For each group, the largest preferred size of its members in the group's direction is
		/// found and then written as the internal length of every member. For example, preferred
		/// widths of 40, 65 and 50 all become 65. The sizes come from sizeCache, so recalculate
		/// must run first, as every caller here does. An empty group changes nothing, and the
		/// group's justify type is not consulted here.
		/// </summary>
		private void  updateJustifiedLengths()
		{
			System.Collections.IEnumerator jgI = justifyGroups.GetEnumerator();
			while (jgI.MoveNext())
			{
				JustifyGroup jg = (JustifyGroup) jgI.Current;
				System.Collections.ArrayList group = jg.Group;
				System.Collections.IEnumerator objI = group.GetEnumerator();
				int size = 0;
				while (objI.MoveNext())
				{
					ConnectedObject connectedObject = (ConnectedObject) objI.Current;
					size = System.Math.Max(size, sizeCache.getPreferredSize(connectedObject.Object, jg.Direction));
				}
				objI = group.GetEnumerator();
				while (objI.MoveNext())
				{
					ConnectedObject connectedObject = (ConnectedObject) objI.Current;
					connectedObject.getInternalConnection(jg.Direction).Length = size;
				}
			}
		}
		

    }
}
