/*
 * Works out a preferred gap length between two neighbouring objects on a given side, using static
 * methods with no instance state. getPreferredLength sends pairs made only of bars and missing
 * neighbours to getPreferredBarLength, which measures the chains stored on the connection between
 * them. Every other pair is sized by summing component margins, plus parent padding when one
 * neighbour is missing. Control pulls the component out of a HelixObject for those margin lookups.
 */
using System;
using System.Collections;
using HComponent = drasalix.helix.net.HComponent;

namespace drasalix.helix.core
{
	
	public class Preferred
	{
		private static readonly IDictionary preferredPairs = new Hashtable();
		private static readonly IDictionary preferredBorders = new Hashtable();
		private static readonly IDictionary preferredAny = new Hashtable();
		private const int DEFAULT_PREFERRED_SIZE = 5;
		private const int DEFAULT_BAR_PREFERRED_SIZE = 28;
		
		/// <summary>
		/// Orientation picks the sides checked: TOP/BOTTOM for a horizontal bar, LEFT/RIGHT
		/// otherwise, with object1 expected above or left of object2.
		/// </summary>
		private static int getPreferredBarLength(ConnectedObject object1, ConnectedObject object2, int orientation)
		{
			int obj1OtherConnection;
			int obj2OtherConnection;
			if (orientation == HelixBar.HORIZONTAL)
			{
				obj1OtherConnection = ConnectedObject.TOP;
				obj2OtherConnection = ConnectedObject.BOTTOM;
			}
			else
			{
				obj1OtherConnection = ConnectedObject.LEFT;
				obj2OtherConnection = ConnectedObject.RIGHT;
			}
			
			ExternalConnection connection = null;
			// With one neighbour missing, the other object's connection on that side must be
			// unattached; if it is attached, a message is written and 15 is returned.
			if (object1 == null)
			{
				connection = object2.getExternalConnection(obj1OtherConnection);
				if (connection.ConnectToObject != null)
				{
					System.Console.Out.WriteLine("Preferred bar connection length error");
					return 15;
				}
			}
			else if (object2 == null)
			{
				connection = object1.getExternalConnection(obj2OtherConnection);
				if (connection.ConnectToObject != null)
				{
					System.Console.Out.WriteLine("Preferred bar connection length error");
					return 15;
				}
			}
			else
			{
				// With both present, object2's connection must lead back to object1, and that
				// connection's chains are the ones measured.
				connection = object2.getExternalConnection(obj1OtherConnection);
				if ((object) connection.ConnectToObject != (object) object1)
				{
					System.Console.Out.WriteLine("Preferred bar connection length error");
					return 15;
				}
			}
			
			ArrayList chains = connection.Chains;
			if (chains == null || chains.Count == 0)
				return DEFAULT_BAR_PREFERRED_SIZE;
			
			int maxLen = 0;
			bool foundChain = false;
			System.Collections.IEnumerator chainI = chains.GetEnumerator();
			while (chainI.MoveNext())
			{
				Chain chain = (Chain) chainI.Current;
				ArrayList objects = chain.Objects;
				
				// A chain counts only if its first object connects to object1 and its last object
				// to object2 on the checked sides.
				ConnectedObject first = ((ConnectedObject) objects[0]).getExternalConnection(obj1OtherConnection).ConnectToObject;
				ConnectedObject last = ((ConnectedObject) objects[objects.Count - 1]).getExternalConnection(obj2OtherConnection).ConnectToObject;
				if ((object) first == (object) object1 && (object) last == (object) object2)
				{
					// The longest matching chain wins: chains of minimum 40 with spring 5 and
					// minimum 30 with spring 20 give 45 and 50, so 50 is returned.
					int len = chain.MinimumLength;
					len += chain.PreferredSpringLength;
					if (len > maxLen)
						maxLen = len;
					foundChain = true;
				}
			}
			
			// Chains present but none matching fall back to 28, like having no chains.
			return foundChain ? maxLen : DEFAULT_BAR_PREFERRED_SIZE;
		}
		
		public static int getPreferredLength(ConnectedObject object1, ConnectedObject object2, int side)
		{
			// Bar–bar, bar–missing and missing–bar pairs go to the chain measure; a bar beside a
			// component falls through to the margin sums.
			if (object2 == null || object2.isBar())
			{
				if (object1 != null && object1.isBar())
				{
					return getPreferredBarLength(object1, object2, ((HelixBar) object1.Object).Orientation);
				}
			}
			if (object1 == null || object1.isBar())
			{
				if (object2 != null && object2.isBar())
				{
					return getPreferredBarLength(object1, object2, ((HelixBar) object2.Object).Orientation);
				}
			}
			
			HComponent c1 = object1 == null ? null : Control(object1.Object);
			HComponent c2 = object2 == null ? null : Control(object2.Object);
			
			int size = 0;
			// Normal case, components are both visible
			if (object1 != null && object2 != null && !object1.isBar() && !object2.isBar())
			{
				// Collapsed objects and objects not wrapping an HComponent add nothing; an invalid
				// side throws only when a margin is actually read.
				if (c1 != null && !object1.Collapsed)
				{
					switch (side)
					{
						case ConnectedObject.TOP:  size += c1.MarginTop; break;
						case ConnectedObject.BOTTOM:  size += c1.MarginBottom; break;
						case ConnectedObject.LEFT:  size += c1.MarginLeft; break;
						case ConnectedObject.RIGHT:  size += c1.MarginRight; break;
						default: throw new System.SystemException("Invalid side");
						
					}
				}
				// object2 lies across the gap, so its opposite margin is used: side TOP with
				// c1.MarginTop 4 and c2.MarginBottom 6 gives 10.
				if (c2 != null && !object2.Collapsed)
				{
					switch (side)
					{
						case ConnectedObject.TOP:  size += c2.MarginBottom; break;
						case ConnectedObject.BOTTOM:  size += c2.MarginTop; break;
						case ConnectedObject.LEFT:  size += c2.MarginRight; break;
						case ConnectedObject.RIGHT:  size += c2.MarginLeft; break;
						default: throw new System.SystemException("Invalid side");
						
					}
				}
				return size;
			}
			else if (object1 != null && object1.isBar())
			{
				// Next to a bar only the component's own margin counts.
				if (c2 != null && !object2.Collapsed)
				{
					switch (side)
					{
					
						case ConnectedObject.TOP:  size += c2.MarginBottom; break;
						case ConnectedObject.BOTTOM:  size += c2.MarginTop; break;
						case ConnectedObject.LEFT:  size += c2.MarginRight; break;
						case ConnectedObject.RIGHT:  size += c2.MarginLeft; break;
						default: throw new System.SystemException("Invalid side");
						
					}
				}
				return size;
			}
			else if (object2 != null && object2.isBar())
			{
				if (c1 != null && !object1.Collapsed)
				{
					switch (side)
					{
					
						case ConnectedObject.TOP:  size += c1.MarginTop; break;
						case ConnectedObject.BOTTOM:  size += c1.MarginBottom; break;
						case ConnectedObject.LEFT:  size += c1.MarginLeft; break;
						case ConnectedObject.RIGHT:  size += c1.MarginRight; break;
						default: throw new System.SystemException("Invalid side");
						
					}
				}
				return size;
			}
			else if (object1 == null)
			{
				// Edge case - no object on this side, the parent padding applies
				if (c2 != null && !object2.Collapsed)
				{
					switch (side)
					{
						// Margin and parent padding on the side facing the gap are added; with
						// both objects missing c2 is null and 0 is returned.
						case ConnectedObject.TOP:  size += c2.MarginBottom; size += c2.ParentPaddingBottom; break;
						case ConnectedObject.BOTTOM:  size += c2.MarginTop; size += c2.ParentPaddingTop; break;
						case ConnectedObject.LEFT:  size += c2.MarginRight; size += c2.ParentPaddingRight; break;
						case ConnectedObject.RIGHT:  size += c2.MarginLeft; size += c2.ParentPaddingLeft; break;
						default: throw new System.SystemException("Invalid side");
						
					}
				}
				return size;
			}
			else if (object2 == null)
			{
				// Edge case - no object on this side, the parent padding applies
				if (c1 != null && !object1.Collapsed)
				{
					switch (side)
					{
						case ConnectedObject.TOP:  size += c1.MarginTop; size += c1.ParentPaddingTop; break;
						case ConnectedObject.BOTTOM:  size += c1.MarginBottom; size += c1.ParentPaddingBottom; break;
						case ConnectedObject.LEFT:  size += c1.MarginLeft; size += c1.ParentPaddingLeft; break;
						case ConnectedObject.RIGHT:  size += c1.MarginRight; size += c1.ParentPaddingRight; break;
						default: throw new System.SystemException("Invalid side");
						
					}
				}
				return size;
			}
			else
				throw new System.SystemException("Invalid object for preferred length");
		}
		
		/// <summary>
		/// A null result makes the callers skip that object's margin.
		/// </summary>
		private static HComponent Control(HelixObject helixObject)
		{
			if (helixObject.getObject() is HComponent)
				return (HComponent) helixObject.getObject();
			else
				return null;
		}
	}
}
