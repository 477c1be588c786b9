/*
 * Lays out one row or column of connected layout objects. The constructor collects, from a seed
 * object, the ordered run of objects linked through their external connections along the chosen
 * orientation. arrange then totals that run with an Accumulator and gives each object a position
 * and size through the Sizer, sharing spare room among stretchy connections in proportion to their
 * flexibility. PreferredSpringLength and optimise both binary-search. The first searches for a
 * total spring length that gives each spring its preferred extra; the second searches one
 * fixed-length connection so that rearranging leaves a given object where the size cache last
 * placed it.
 */
using System;

namespace drasalix.helix.core
{
	public class Chain
	{
		/// <summary>
		/// Results of Accumulator.trySize that steer the binary search in PreferredSpringLength.
		/// </summary>
		private const int NEED_BIGGER = 1;
		private const int NEED_SMALLER = - 1;
		private const int JUST_THE_RIGHT_SIZE = 0;

		private HelixObjectSizeCache sizeCache;

		private System.Collections.ArrayList chain;
		private int orientation;
		/// <summary>
		/// Side constants for this orientation: LEFT and RIGHT for width, TOP and BOTTOM for
		/// height, set once in the constructor.
		/// </summary>
		private int backwards; //calculate these once to enhance performace
		private int forwards;
		/// <summary>
		/// Set when the constructor meets a loop, and recomputed on every arrange call.
		/// </summary>
		private bool error = false;
		public virtual bool InError
		{
			get
			{
				return this.error;
			}
		}

		/// <summary>
		/// Zero when either end is held by a non-bar object. Otherwise it is the Accumulator total,
		/// where minimum-length connections add nothing and preferred ones add their preferred
		/// length.
		/// </summary>
		public virtual int MinimumLength
		{
			get
			{
				if (!BorderOrGuideBoundedChain)
					return 0;

				Accumulator accumulator = new Accumulator(this);
				return accumulator.MinimumLength;
			}
		}
		public virtual System.Collections.ArrayList Objects
		{
			get
			{
				return this.chain;
			}
		}
		/// <summary>
		/// True when the chain is empty, or when the first object's back connection and the last
		/// object's front connection each lead to nothing or to a bar. Any other bounding object
		/// makes it false.
		/// </summary>
		private bool BorderOrGuideBoundedChain
		{
			get
			{
				if (this.chain.Count > 0)
				{
					// aligning chain, so both ends must be boundbed by a guide or bar
					ExternalConnection backConnection = ((ConnectedObject) chain[0]).getExternalConnection(backwards);
					ConnectedObject backObject = backConnection.ConnectToObject;
					if (backObject != null && !backObject.isBar())
						return false;
					
					ExternalConnection frontConnection = ((ConnectedObject) chain[chain.Count - 1]).getExternalConnection(forwards);
					ConnectedObject frontObject = frontConnection.ConnectToObject;
					if (frontObject != null && !frontObject.isBar())
						return false;
				}
				return true;
			}
		}
		public virtual int PreferredSpringLength
		{
			get
			{
				if (!BorderOrGuideBoundedChain) // this is a chain of stretchies between two preferred sized bars or guides
					// there's no extra space!
					return 0;

				Accumulator accumulator = new Accumulator(this);
				accumulator.accumlatePreferredSizes();

				// Count from the constructor's pass; accumlatePreferredSizes refills the
				// per-spring arrays in the same order, so the count stays the same.
				int numberOfSprings = accumulator.NumberOfSprings;
				if (numberOfSprings == 0)
					return 0;

				// Binary search over 0 to 5000 for a total at which every spring's proportional
				// share reaches its preferred extra and one share rounds to it exactly. Example
				// with minimum length 0 and two flexibility-1 springs needing 30 and 10: 2500 down
				// to 78 are too big, 39 and 58 too small, 68 and 63 too big, and 60 gives shares
				// of 30, so 60 is returned.
				int low = 0;
				int high = 5000;
				int length = accumulator.MinimumLength;

				// The search starts from the minimum length, not from the midpoint of the range, unless
				// that is the lower bound, where the loop would end before trying anything.
				if (length == low)
					length = (low + high) / 2;
				// Integer halving eventually lands on a bound, so without an exact hit the result
				// is whichever bound the search closed on.
				while (length != high && length != low)
				{
					int answer = accumulator.trySize(length);
					if (answer == NEED_SMALLER)
						high = length;
					else if (answer == NEED_BIGGER)
						low = length;
					else if (answer == JUST_THE_RIGHT_SIZE)
						break;
					else
						throw new drasalix.helix.HelixRuntimeException("Error in preferred length result");
					length = (low + high) / 2;
				}
				return length;
			}
			
		}
		public virtual bool Empty
		{
			get
			{
				return this.chain == null || this.chain.Count == 0;
			}
			
		}

		private bool lockShortSprings = true;

		/// <summary>
		/// Builds the chain that contains seed, using only objects in candidates and stopping
		/// before start and end. If the walk hits a null link or a loop, chain stays null.
		/// </summary>
		public Chain(HelixObjectSizeCache sizeCache, int orientation, ConnectedObject seed, SupportClass.SetSupport candidates, ConnectedObject start, ConnectedObject end)
		{
			this.sizeCache = sizeCache;
			this.orientation = orientation;
			if (orientation == drasalix.helix.Helix.WIDTH)
			{
				backwards = drasalix.helix.Helix.LEFT;
				forwards = drasalix.helix.Helix.RIGHT;
			}
			else if (orientation == drasalix.helix.Helix.HEIGHT)
			{
				backwards = drasalix.helix.Helix.TOP;
				forwards = drasalix.helix.Helix.BOTTOM;
			}
			else
				throw new System.SystemException("Invalid orientation");
			
			// A null seed leaves chain null, so Empty reports true.
			if (seed == null)
				return ;
			
			System.Collections.ArrayList members = System.Collections.ArrayList.Synchronized(new System.Collections.ArrayList(10));
			ConnectedObject currentObject = seed;
			ConnectedObject nextObject = currentObject.getExternalConnection(forwards).ConnectToObject;
			// First pass: walks forwards to find the last member. Only the loop checks need
			// members here, so it is cleared afterwards.
			while (nextObject != end && (nextObject == null || candidates.Contains(nextObject)))
			{
				// A null link only gets here when end is not null, because a null end stops the
				// loop first; the chain is then left unbuilt.
				if (nextObject == null)
					return ;
				else if (nextObject == seed)
				{
					// its an infinte loop
					error = true;
					return ;
				}
				else if (members.Contains(nextObject))
				{
					// its an infinte loop
					error = true;
					return ;
				}
				else
				{
					members.Add(nextObject);
					currentObject = nextObject;
					nextObject = currentObject.getExternalConnection(forwards).ConnectToObject;
				}
			}
			
			members.Clear();
			
			// The forward walk's last object becomes the reference point, and the final forward
			// pass must end on it for the chain to be accepted.
			seed = currentObject;
			members.Add(seed);
			// Walks backwards from that last object to the first member; members now holds the
			// starting object, so meeting it again counts as a loop.
			nextObject = currentObject.getExternalConnection(backwards).ConnectToObject;
			while (nextObject != start && (nextObject == null || candidates.Contains(nextObject)))
			{
				if (nextObject == null)
					return ;
				else if (members.Contains(nextObject))
				{
					// its an infinte loop
					error = true;
					return ;
				}
				else
				{
					members.Add(nextObject);
					currentObject = nextObject;
					nextObject = currentObject.getExternalConnection(backwards).ConnectToObject;
				}
			}
			
			// Starts the list again from the first member so that the final pass records members
			// in forward order.
			members.Clear();
			
			members.Add(currentObject);
			
			nextObject = currentObject.getExternalConnection(forwards).ConnectToObject;
			while (nextObject != end && (nextObject == null || candidates.Contains(nextObject)))
			{
				if (nextObject == null)
					return ;
				else if (members.Contains(nextObject))
				{
					// its an infinte loop
					error = true;
					return ;
				}
				else
				{
					members.Add(nextObject);
					currentObject = nextObject;
					nextObject = currentObject.getExternalConnection(forwards).ConnectToObject;
				}
			}
			
			// Accepts the list only when the third pass stops at the same last object the first
			// pass reached; otherwise chain stays null.
			if (seed == currentObject)
				chain = members;
		}
		
		/// <summary>
		/// Needs a built chain. Positions accumulate as a double from backEdgePosition and are
		/// rounded only when handed to the sizer.
		/// </summary>
		public virtual void arrange(Sizer sizer, int backEdgePosition, int frontEdgePosition)
		{
			
			// Stays true only when neither end is attached to an object, meaning the given edges
			// are not pinned by neighbours and may be widened.
			bool sizeAssignedByConstriant = true;

			// see if the chain is bounded on one or both ends by a Guide.
			// if so set the edge positions to that right side of the guide.
			if (chain.Count > 0)
			{
				// save the current bounding values if there are no guides.
				int currentBackEdgePosition = backEdgePosition;
				int currentFrontEdgePosition = frontEdgePosition;
				
				// check for a guide at the start of the chain
				ExternalConnection backConnection = ((ConnectedObject) chain[0]).getExternalConnection(backwards);
				ConnectedObject backObject = backConnection.ConnectToObject;
				if (backObject == null)
				{
					if (backConnection.ConnectionSide != backwards)
						// sitting right up aganist the chain.. nothing to do
						backEdgePosition = frontEdgePosition;
				}
				else
				{
					// The back edge is the bounding object's slot start, or its far end when the
					// connection attaches to a side other than backwards. For an object in a
					// justify group, the group slot is used instead of the object's own box.
					backEdgePosition = getJustifiedLocation(backObject, orientation);

					if (backConnection.ConnectionSide != backwards)
						backEdgePosition += getJustifiedSize(backObject, orientation);
					sizeAssignedByConstriant = false;
				}
				
				// check for a guide at the end of the chain
				ExternalConnection frontConnection = ((ConnectedObject) chain[chain.Count - 1]).getExternalConnection(forwards);
				ConnectedObject frontObject = frontConnection.ConnectToObject;
				if (frontObject == null)
				{
					if (frontConnection.ConnectionSide != forwards)
						// sitting right up aganist the chain.. nothing to do
						frontEdgePosition = currentBackEdgePosition;
				}
				else
				{
					// The front edge is the bounding object's slot start, plus its size when the
					// connection attaches to that object's forwards side.
					frontEdgePosition = getJustifiedLocation(frontObject, orientation);

					if (frontConnection.ConnectionSide == forwards)
						frontEdgePosition += getJustifiedSize(frontObject, orientation);
					sizeAssignedByConstriant = false;
				}
			}
			
			// collect some statistics.
			Accumulator accumulator = new Accumulator(this);
			
			// work out how must space we have to work with
			int excessSpace = frontEdgePosition - backEdgePosition - accumulator.MinimumLength;
			
			// A chain with no flexibility can only fill its span exactly. Any surplus or shortfall
			// sets the error flag, but layout still goes ahead.
			if (accumulator.SumFlexibility == 0 && excessSpace != 0)
				error = true;
			else
				error = false;
			
			// the bounding edges confict with the flexibility... expand them!!
			if (sizeAssignedByConstriant && excessSpace <= 0)
			{
				// An unbounded chain that does not fit gets no spare room: springs receive share
				// times 0, so every object keeps its base size.
				excessSpace = 0;
				frontEdgePosition = accumulator.MinimumLength;
			}
			
			// there's some positive excess space. If there's some springs then we can take the
			// longest dimension of the chain into account.. else forget it
			
			// there's excess space .. we can assign out to make sure
			// the springs get their preferred length
			else if (lockShortSprings && accumulator.SumFlexibility > 0 && excessSpace >= 0)
			{
				// A spring whose proportional share would be shorter than its own base length is
				// locked at that length and removed from the sharing, repeating until a round
				// locks nothing new. Example: span 100, non-spring total 40, two flexibility-1
				// springs with bases 10 and 50. The first round offers 30 each, so the second
				// spring locks at 50. The second round leaves 10 for the first spring, equal to
				// its base, so it stays free.
				accumulator.accumlateLengths();
				int oldLocked = - 1;
				while (oldLocked != accumulator.LockedLengths)
				{
					int newExcess = frontEdgePosition - backEdgePosition - accumulator.MinimumNonSpringLength;
					oldLocked = accumulator.LockedLengths;
					accumulator.tryExcessSpace(newExcess);
				}
				excessSpace = frontEdgePosition - backEdgePosition - accumulator.MinimumNonSpringLength;
			}
			
			double currentPosition = backEdgePosition;
			ConnectedObject currentObject = null;
			System.Collections.IEnumerator iterator = chain.GetEnumerator();
			ExternalConnection externalConnection;
			// Follows the Accumulator's spring order (each object's back connection, then its
			// body) so it indexes the matching lockedLength entry; it only advances while locks
			// are in use.
			int springIndex = 0;
			// When locks are in use, a stretchy connection's base length is not added on its own.
			// Instead it gets either its locked length or its share of the remaining room. Without
			// locks, it gets its base plus its share.
			bool useLocks = (lockShortSprings && excessSpace > 0);
			while (iterator.MoveNext())
			{
				currentObject = (ConnectedObject) iterator.Current;
				
				drasalix.helix.HelixObject comp = currentObject.Object;
				
				// ok now we've got the size for the component.. work out the best fit
				externalConnection = currentObject.getExternalConnection(backwards);
				if (!useLocks || !externalConnection.isStretchy())
				{
					if (externalConnection.isFixedLength())
						currentPosition += externalConnection.Length;
					else if (externalConnection.isMinimumLength())
						currentPosition += 0;
					else if (externalConnection.isPreferredLength())
						currentPosition += drasalix.helix.core.Preferred.getPreferredLength(externalConnection.ConnectToObject, currentObject, forwards);
					else
						throw new drasalix.helix.HelixRuntimeException("Unknown connection type");
				}
				
				// LockedLengths is tested first, so lockedLength is only indexed after at least
				// one spring was locked; an entry of -1 marks a spring that stayed free.
				if (externalConnection.isStretchy())
				{
					// springing from the back
					if (useLocks && accumulator.LockedLengths > 0 && accumulator.getLockedLength(springIndex) >= 0)
					{
						currentPosition += accumulator.getLockedLength(springIndex);
					}
					else
					{
						int springFlexibility = externalConnection.Flexibility;
						double springLength = accumulator.assignedFlexibility(springFlexibility);
						currentPosition += springLength * excessSpace;
					}
					if (useLocks)
						springIndex++;
				}
				// Set before the object's own length is known; objects in a justify group may be
				// moved again below.
				sizer.setPosition(comp, (int) System.Math.Round(currentPosition), orientation);
				InternalConnection internalConnection = currentObject.getInternalConnection(orientation);
				int objectLength = 0;
				JustifyGroup jGroup = internalConnection.JustifyGroup;
				
				if (!currentObject.Collapsed)
				{
					// Inside a justify group, the object occupies a slot of the internal
					// connection's length and keeps its preferred size, except SIZE, which fills
					// the slot. Example: slot 100, preferred 60: CENTRE places it 20 in, MIN and
					// RIGHT place it 40 in, and other group types leave it at the slot start.
					if (jGroup != null)
					{
						int theLength = internalConnection.Length;
						objectLength = sizeCache.getPreferredSize(comp, orientation);
						switch (jGroup.Type)
						{
							
							case drasalix.helix.core.JustifyGroup.CENTRE: 
								sizer.setPosition(comp, (int) System.Math.Round(currentPosition + (float) (theLength - objectLength) / 2), orientation);
								break;
							
							case drasalix.helix.core.JustifyGroup.MIN: 
							case drasalix.helix.core.JustifyGroup.RIGHT: 
								sizer.setPosition(comp, (int) System.Math.Round(currentPosition + theLength - objectLength), orientation);
								break;
							
							case drasalix.helix.core.JustifyGroup.SIZE: 
								objectLength = theLength;
								break;
						}
						currentPosition += theLength;
					}
					else
					{
						// get the size for the object
						objectLength = 0;
						// The body's base size is skipped for a stretchy body while locks are in
						// use, because its locked length or share already covers it.
						if (!useLocks || !internalConnection.isStretchy())
						{
							if (internalConnection.isFixedLength())
								objectLength = internalConnection.Length;
							else if (internalConnection.isPreferredLength())
								objectLength = sizeCache.getPreferredSize(comp, orientation);
							else if (internalConnection.isMinimumLength())
								objectLength = sizeCache.getMinimumSize(comp, orientation);
							else
								throw new drasalix.helix.HelixRuntimeException("Unknow connection type");
						}
						if (internalConnection.isStretchy())
						{
							if (useLocks && accumulator.LockedLengths > 0 && accumulator.getLockedLength(springIndex) >= 0)
							{
								objectLength += accumulator.getLockedLength(springIndex);
							}
							else
							{
								int springFlexibility = internalConnection.Flexibility;
								double springLength = accumulator.assignedFlexibility(springFlexibility);
								// Truncated to whole units here, unlike the external spring
								// offsets, which stay fractional in currentPosition.
								objectLength = (int) (objectLength + springLength * excessSpace);
							}
							if (useLocks)
								springIndex++;
						}
						currentPosition += objectLength;
					}
				}
				
				
				// Collapsed objects take no length and are hidden, though they were still
				// positioned at the current point above.
				if (currentObject.Collapsed)
				{
					comp.Visible = false;
				}
				else
				{
					sizer.setSize(comp, (int) System.Math.Round((double) objectLength), orientation);
				}
			}
		}
		
		/// <summary>
		/// Reads chain directly, so it needs a built chain.
		/// </summary>
		public virtual bool contains(ConnectedObject connectedObject)
		{
			return chain.Contains(connectedObject);
		}
		
		public virtual void contains(System.Object item)
		{
		}
		
		/// <summary>
		/// For a bounding object inside a justify group, recovers the slot's start from the
		/// object's actual location, undoing the placement made in arrange. Example: slot 100,
		/// object 60 wide at 220 gives 200 for CENTRE and 180 for MIN or RIGHT.
		/// </summary>
		private int getJustifiedLocation(ConnectedObject connectedObject, int orientation)
		{
			drasalix.helix.HelixObject guide = connectedObject.Object;
			InternalConnection guideInternalConnection = connectedObject.getInternalConnection(orientation);
			
			// If the object is one side of a JustifyGroup then work out where it really is
			if (guideInternalConnection.isJustified())
			{
				int groupSize = guideInternalConnection.Length;
				int guideSize = sizeCache.getSize(guide, orientation);
				int guideLocation = sizeCache.getLocation(guide, orientation);
				
				switch (guideInternalConnection.JustifyGroup.Type)
				{
					
					case drasalix.helix.core.JustifyGroup.CENTRE: 
						return guideLocation - (groupSize - guideSize) / 2;
					
					case drasalix.helix.core.JustifyGroup.SIZE: 
					case drasalix.helix.core.JustifyGroup.MIDDLE: 
					case drasalix.helix.core.JustifyGroup.MAX: 
						return guideLocation;
					
					case drasalix.helix.core.JustifyGroup.MIN: 
					case drasalix.helix.core.JustifyGroup.RIGHT: 
						return guideLocation -= groupSize - guideSize;
					
					default: 
						throw new drasalix.helix.HelixRuntimeException("Invalid Justify orientation");
					
				}
			}
			return sizeCache.getLocation(guide, orientation);
		}
		
		/// <summary>
		/// Width of the justify slot for an object in a group, otherwise the object's current size
		/// from the cache.
		/// </summary>
		private int getJustifiedSize(ConnectedObject connectedObject, int orientation)
		{
			drasalix.helix.HelixObject guide = connectedObject.Object;
			InternalConnection guideInternalConnection = connectedObject.getInternalConnection(orientation);
			
			// If the object is one side of a JustifyGroup then work out where it really is
			if (guideInternalConnection.isJustified())
				return guideInternalConnection.Length;
			
			return sizeCache.getSize(guide, orientation);
		}
		
		/// <summary>
		/// Adjusts the fixed-length connections beside connectedObject so that, after arrange, the
		/// object comes back to the location the size cache held on entry. Each trial runs a full
		/// arrange and calls copyIfReversibleTo on the changed connection.
		/// </summary>
		public virtual void optimise(Sizer sizer, int backEdgePosition, int frontEdgePosition, ExternalConnection backwardsConnection, ExternalConnection forwardsConnection, ConnectedObject connectedObject)
		{
			drasalix.helix.HelixObject comp = connectedObject.Object;
			int preferredLocation = sizeCache.getLocation(comp, orientation);
			
			if (backwardsConnection.isFixedLengthOnly() && forwardsConnection.isFixedLengthOnly())
			{
				arrange(sizer, backEdgePosition, frontEdgePosition);
				
				// Example: wanted 120 but arranged at 110 gives an error of 10, so the back
				// connection grows by 10 and the front one shrinks by 10, keeping their sum.
				int error = preferredLocation - sizeCache.getLocation(comp, orientation);
				
				backwardsConnection.Length = backwardsConnection.Length + error;
				backwardsConnection.copyIfReversibleTo(connectedObject);
				
				forwardsConnection.Length = forwardsConnection.Length - error;
				forwardsConnection.copyIfReversibleTo(connectedObject);
				
				return ;
			}
			
			// we are here because thechain has bars at at least one end, but there is no Fixed length to stabalize things
			// but we can assume that there are some stretchy springs some where or the object wouldn't be here!.
			
			
			bool findUpperBound = (backwardsConnection.isFixedLengthOnly());
			// With only one side fixed-only, that side alone is searched: the back connection if
			// it qualifies, otherwise the front one.
			ExternalConnection fixedConnection = (findUpperBound)?backwardsConnection:forwardsConnection;
			int dynamicLength = fixedConnection.Length;
			
			// The search range is -5000 to 5000 for both orientations, starting from the
			// connection's current length.
			System.Drawing.Size maxSize = new System.Drawing.Size(5000, 5000);
			int upperAndLowerBoundAbs = (orientation == drasalix.helix.Helix.WIDTH)?maxSize.Width:maxSize.Height;
			int lowerBound = - upperAndLowerBoundAbs;
			
			int trialLength = dynamicLength;
			
			while (trialLength != upperAndLowerBoundAbs && trialLength != lowerBound)
			{
				// try a value
				fixedConnection.Length = trialLength;
				fixedConnection.copyIfReversibleTo(connectedObject);
				arrange(sizer, backEdgePosition, frontEdgePosition);
				int needFactor = preferredLocation - sizeCache.getLocation(comp, orientation);
				
				if (needFactor == 0)
					break;
				// For a back connection, a positive need (wanted location beyond the arranged one)
				// raises the lower bound; for a front connection, a negative need does. Otherwise
				// the upper bound drops.
				if (((needFactor > 0) && (findUpperBound == true)) || ((needFactor < 0) && (findUpperBound == false)))
					lowerBound = trialLength;
				else
					upperAndLowerBoundAbs = trialLength;
				
				trialLength = (lowerBound + upperAndLowerBoundAbs) / 2;
			}

			// The search only ends on a bound when no trial matched exactly, since halving two
			// neighbouring bounds gives one of them; the original length is then restored.
			if (trialLength == upperAndLowerBoundAbs || trialLength == lowerBound)
			{
				fixedConnection.Length = dynamicLength;
				fixedConnection.copyIfReversibleTo(connectedObject);
			}
		}

		// -------------------------------------------------------------------------
		// Accumulator is used to calculate the length and size of the chain.
		// the preferred length is also recorded as well as the flexibility
		// of each spring. (Spings are connections with a flexibility > 0)
		// ------------------------------------------------------------------------
		private class Accumulator
		{
			private void  InitBlock(Chain enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			public int NumberOfSprings
			{
				get
				{
					return numberOfSprings;
				}
				
			}
			public int MinimumLength
			{
				get
				{
					return minimumLength;
				}
				
			}
			public int MinimumNonSpringLength
			{
				get
				{
					return minimumNonSpringLength;
				}
				
			}
			public virtual int SumFlexibility
			{
				get
				{
					return sumFlexibility;
				}
				
			}
			public virtual int LockedLengths
			{
				get
				{
					return lockedLengths;
				}
				
			}
			private Chain enclosingInstance;
			public Chain Owner
			{
				get
				{
					return enclosingInstance;
				}
				
			}

			/// <summary>
			/// Per-spring arrays filled in chain order by accumlatePreferredSizes or
			/// accumlateLengths; a lockedLength entry of -1 means the spring is free.
			/// </summary>
			internal int[] flexibilities;
			internal int[] lengths;
			internal int[] lockedLength;
			/// <summary>
			/// Number of springs locked by tryExcessSpace; arrange repeats its locking rounds until
			/// this stops changing.
			/// </summary>
			internal int lockedLengths = 0;
			internal int[] preferred;
			/// <summary>
			/// minimumLength sums every base length; minimumNonSpringLength leaves out stretchy
			/// ones but gains each locked spring's length.
			/// </summary>
			private int minimumLength;
			private int minimumNonSpringLength;
			private int sumFlexibility;
			private int numberOfSprings;
		
			/// <summary>
			/// Totals one pass over the chain: each object's back connection and body, then the
			/// last object's front connection, so every gap between neighbours counts once. The
			/// chain must not be empty, because that last read uses the final object.
			/// </summary>
			public Accumulator(Chain enclosingInstance)
			{
				InitBlock(enclosingInstance);
				System.Collections.IEnumerator iterator = Owner.chain.GetEnumerator();
				ConnectedObject currentObject = null;
				
				while (iterator.MoveNext())
				{
					currentObject = (ConnectedObject) iterator.Current;
					accumulateExternal(currentObject, Owner.backwards);
					accumulateInternal(currentObject);
				}
				accumulateExternal(currentObject, Owner.forwards);
			}
			
			/// <summary>
			/// Sizes the arrays from numberOfSprings, then reuses that counter as the fill index;
			/// the same stretchy tests as the constructor make it end at the same count.
			/// </summary>
			public virtual void  accumlatePreferredSizes()
			{
				flexibilities = new int[numberOfSprings];
				preferred = new int[numberOfSprings];
				numberOfSprings = 0;
				System.Collections.IEnumerator iterator = Owner.chain.GetEnumerator();
				ConnectedObject currentObject = null;
				
				while (iterator.MoveNext())
				{
					currentObject = (ConnectedObject) iterator.Current;
					accumulatePreferredExternal(currentObject, Owner.backwards);
					accumulatePreferredInternal(currentObject);
				}
				accumulatePreferredExternal(currentObject, Owner.forwards);
			}
			
			public virtual void  accumlateLengths()
			{
				flexibilities = new int[numberOfSprings];
				lengths = new int[numberOfSprings];
				lockedLength = new int[numberOfSprings];
				numberOfSprings = 0;
				System.Collections.IEnumerator iterator = Owner.chain.GetEnumerator();
				ConnectedObject currentObject = null;
				
				while (iterator.MoveNext())
				{
					currentObject = (ConnectedObject) iterator.Current;
					accumulateLengthsExternal(currentObject, Owner.backwards);
					accumulateLengthsInternal(currentObject);
				}
				accumulateLengthsExternal(currentObject, Owner.forwards);
			}
			
			
			/// <summary>
			/// Locks each free spring whose share of excessSpace, at the current sumFlexibility, is
			/// below its base length, adding that length to the non-spring total. sumFlexibility
			/// then keeps only the free springs for the next round.
			/// </summary>
			public virtual void  tryExcessSpace(int excessSpace)
			{
				int i;
				int newSumFlexibility = 0;
				for (i = 0; i < numberOfSprings; i++)
				{
					if (lockedLength[i] < 0)
					{
						int currentFlexibility = flexibilities[i];
						double assignFlexibility = assignedFlexibility(currentFlexibility);
						double lockSpringLength = assignFlexibility * excessSpace;
						if (lockSpringLength < lengths[i])
						{
							lockedLength[i] = lengths[i];
							minimumNonSpringLength += lengths[i];
							lockedLengths++;
						}
						else
							newSumFlexibility += currentFlexibility;
					}
				}
				sumFlexibility = newSumFlexibility;
			}

			/// <summary>
			/// A minimum-length connection adds nothing. A preferred one adds the preferred gap,
			/// passing the back object first for the back side and this object first for the front
			/// side.
			/// </summary>
			public virtual void  accumulateExternal(ConnectedObject connectedObject, int side)
			{
				ExternalConnection externalConnection = connectedObject.getExternalConnection(side);
				if (externalConnection.isFixedLength())
				{
					addToMinimumLength(externalConnection.Length, externalConnection.isStretchy());
				}
				else if (!externalConnection.isMinimumLength())
				{
					// the only other possibility is preferred
					if (externalConnection.isPreferredLength())
					{
						int preferred = 0;
						if (side == Owner.backwards)
							preferred = drasalix.helix.core.Preferred.getPreferredLength(externalConnection.ConnectToObject, connectedObject, Owner.forwards);
						else
							preferred = drasalix.helix.core.Preferred.getPreferredLength(connectedObject, externalConnection.ConnectToObject, Owner.forwards);
						addToMinimumLength(preferred, externalConnection.isStretchy());
					}
					else
						// have we missed another possibility??
						throw new drasalix.helix.HelixRuntimeException("Unknown connection type");
				}
				if (externalConnection.isStretchy())
				{
					numberOfSprings++;
					addFlexibility(externalConnection.Flexibility);
				}
			}
			
			/// <summary>
			/// Collapsed objects contribute neither length nor flexibility.
			/// </summary>
			public virtual void  accumulateInternal(ConnectedObject connectedObject)
			{
				InternalConnection internalConnection = connectedObject.getInternalConnection(Owner.orientation);
				drasalix.helix.HelixObject comp = connectedObject.Object;
				if (!connectedObject.Collapsed)
				{
					if (internalConnection.isFixedLength())
						addToMinimumLength(internalConnection.Length, internalConnection.isStretchy());
					else if (internalConnection.isPreferredLength())
						addToMinimumLength(Owner.sizeCache.getPreferredSize(comp, Owner.orientation), internalConnection.isStretchy());
					else if (internalConnection.isMinimumLength())
						addToMinimumLength(Owner.sizeCache.getMinimumSize(comp, Owner.orientation), internalConnection.isStretchy());
					else
						// have we missed another possibility??
						throw new drasalix.helix.HelixRuntimeException("Unknown connection type");
				}
				
				if (!connectedObject.Collapsed && internalConnection.isStretchy())
				{
					numberOfSprings++;
					addFlexibility(internalConnection.Flexibility);
				}
			}
			
			/// <summary>
			/// preferred holds the extra a spring needs beyond its base, floored at 0. For a
			/// stretchy fixed external connection this is the preferred gap minus the fixed length,
			/// e.g. 30 with fixed 12 gives 18.
			/// </summary>
			public virtual void  accumulatePreferredExternal(ConnectedObject connectedObject, int side)
			{
				ExternalConnection externalConnection = connectedObject.getExternalConnection(side);
				
				if (externalConnection.isStretchy())
				{
					if (externalConnection.isFixedLength())
					{
						if (side == Owner.backwards)
							preferred[numberOfSprings] = drasalix.helix.core.Preferred.getPreferredLength(externalConnection.ConnectToObject, connectedObject, Owner.forwards) - externalConnection.Length;
						else
							preferred[numberOfSprings] = drasalix.helix.core.Preferred.getPreferredLength(connectedObject, externalConnection.ConnectToObject, Owner.forwards) - externalConnection.Length;
						// never want to deviate from the fixed length
						if (preferred[numberOfSprings] < 0)
							preferred[numberOfSprings] = 0;
					}
					else
						preferred[numberOfSprings] = 0; // external connections can't be preferred
					flexibilities[numberOfSprings++] = externalConnection.Flexibility;
				}
			}
			
			/// <summary>
			/// A fixed body needs its preferred size minus its length, a preferred body needs 0,
			/// and a minimum body needs its preferred minus its minimum size, each floored at 0.
			/// </summary>
			public virtual void  accumulatePreferredInternal(ConnectedObject connectedObject)
			{
				InternalConnection internalConnection = connectedObject.getInternalConnection(Owner.orientation);
				drasalix.helix.HelixObject comp = connectedObject.Object;
				
				if (!connectedObject.Collapsed && internalConnection.isStretchy())
				{
					if (internalConnection.isFixedLength())
					{
						preferred[numberOfSprings] = Owner.sizeCache.getPreferredSize(comp, Owner.orientation) - internalConnection.Length;
						// never want to deviate from the fixed length
						if (preferred[numberOfSprings] < 0)
							preferred[numberOfSprings] = 0;
					}
					else if (internalConnection.isPreferredLength())
						preferred[numberOfSprings] = 0;
					else if (internalConnection.isMinimumLength())
					{
						preferred[numberOfSprings] = Owner.sizeCache.getPreferredSize(comp, Owner.orientation) - Owner.sizeCache.getMinimumSize(comp, Owner.orientation);
						if (preferred[numberOfSprings] < 0)
							preferred[numberOfSprings] = 0;
					}
					flexibilities[numberOfSprings++] = internalConnection.Flexibility;
				}
			}
			
			/// <summary>
			/// lengths holds each spring's base: fixed length, preferred gap, or 0 for minimum,
			/// never negative; every spring starts free at -1.
			/// </summary>
			public virtual void  accumulateLengthsExternal(ConnectedObject connectedObject, int side)
			{
				ExternalConnection externalConnection = connectedObject.getExternalConnection(side);
				
				if (externalConnection.isStretchy())
				{
					if (externalConnection.isFixedLength())
					{
						lengths[numberOfSprings] = externalConnection.Length;
					}
					else if (externalConnection.isPreferredLength())
					{
						if (side == Owner.backwards)
							lengths[numberOfSprings] = drasalix.helix.core.Preferred.getPreferredLength(externalConnection.ConnectToObject, connectedObject, Owner.forwards);
						else
							lengths[numberOfSprings] = drasalix.helix.core.Preferred.getPreferredLength(connectedObject, externalConnection.ConnectToObject, Owner.forwards);
					}
					else
						lengths[numberOfSprings] = 0;
					if (lengths[numberOfSprings] < 0)
						lengths[numberOfSprings] = 0;
					lockedLength[numberOfSprings] = - 1;
					flexibilities[numberOfSprings++] = externalConnection.Flexibility;
				}
			}
			
			public virtual void  accumulateLengthsInternal(ConnectedObject connectedObject)
			{
				InternalConnection internalConnection = connectedObject.getInternalConnection(Owner.orientation);
				drasalix.helix.HelixObject comp = connectedObject.Object;
				
				if (!connectedObject.Collapsed && internalConnection.isStretchy())
				{
					if (internalConnection.isFixedLength())
					{
						lengths[numberOfSprings] = internalConnection.Length;
					}
					else if (internalConnection.isPreferredLength())
					{
						lengths[numberOfSprings] = Owner.sizeCache.getPreferredSize(comp, Owner.orientation);
					}
					else if (internalConnection.isMinimumLength())
					{
						lengths[numberOfSprings] = Owner.sizeCache.getMinimumSize(comp, Owner.orientation);
					}
					if (lengths[numberOfSprings] < 0)
						lengths[numberOfSprings] = 0;
					lockedLength[numberOfSprings] = - 1;
					flexibilities[numberOfSprings++] = internalConnection.Flexibility;
				}
			}
			
			/// <summary>
			/// Splits trialLength by flexibility. It returns NEED_BIGGER as soon as one share falls
			/// below its preferred extra, JUST_THE_RIGHT_SIZE when none does and at least one
			/// rounds to it, and NEED_SMALLER otherwise.
			/// </summary>
			public int trySize(int trialLength)
			{
				bool needExact = false;
				for (int i = 0; i < flexibilities.Length; i++)
				{
					double needLength = ((double) trialLength * flexibilities[i]) / sumFlexibility;
					if (needLength < preferred[i])
						return NEED_BIGGER;
					else if ((int) System.Math.Round(needLength) == preferred[i])
						needExact = true;
				}
				
				if (needExact)
					return JUST_THE_RIGHT_SIZE;
				else
					return NEED_SMALLER;
			}
			
			private void  addToMinimumLength(int length, bool spring)
			{
				minimumLength += length;
				if (!spring)
					minimumNonSpringLength += length;
			}
			
			private void  addFlexibility(int length)
			{
				sumFlexibility += length;
			}

			/// <summary>
			/// Fraction of the shared room for one spring; e.g. flexibility 2 out of a total of 5
			/// gets 0.4.
			/// </summary>
			public virtual double assignedFlexibility(int flexibility)
			{
				return (double) flexibility / (double) sumFlexibility;
			}

			public virtual int getLockedLength(int springIndex)
			{
				return lockedLength[springIndex];
			}
		}
	}
}
