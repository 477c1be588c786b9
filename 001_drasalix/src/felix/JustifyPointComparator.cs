using System;
using com.ms.lang;
using java.util;
using drasalix.chess.geom;
using drasalix.helix.net;

namespace drasalix.felix
{
	/// <summary>
	/// This is a class for comparing Points.  It is different to PointCompartor because it
	///	takes account of the Direction flag.  It compares the points firstly in the order of
	///	the direction, then compares the x or y value (whichever is relevant)
	/// </summary>
	public class JustifyPointComparator:Comparator
	{
		/// <summary> Default constructor
		/// 
		/// </summary>
		/// <param name="direction">
		///	the direction, obtained from the HComponent class
		/// </param>
		public JustifyPointComparator(int direction)
		{
			this.direction = direction;
		}

		/// <summary> Business method to do the compare
		/// 
		/// </summary>
		/// <param name="object1">
		///	This object must be convertible to <see cref="drasalix.chess.geom.Point">Point</see>, else
		///	this method will throw a ClassCastException
		/// </param>
		/// <param name="object2">
		///	This object must be convertible to <see cref="drasalix.chess.geom.Point">Point</see>, else
		///	this method will throw a ClassCastException
		/// </param>
		/// <returns>
		///	0 if points are the same, a negative integer for object1 comes before object2, a postive
		///	integer if object2 comes before object1
		/// </returns>
		public virtual int compare(System.Object object1, System.Object object2)
		{
			drasalix.chess.geom.Point p1 = (drasalix.chess.geom.Point) object1;
			drasalix.chess.geom.Point p2 = (drasalix.chess.geom.Point) object2;
			
			int comparison;
			if (direction == HComponent.HORIZONTAL)
			{
				// Reversed subtraction sorts in descending order. Equal points compare as 0, so a
				// TreeSet keeps only one of two members with the same point.
				comparison = p2.x - p1.x;
				if (comparison != 0)
					return comparison;
			}
			// For vertical groups x is only a tie-breaker; for horizontal ones y is.
			comparison = p2.y - p1.y;
			if (comparison != 0)
				return comparison;
			else
				return p2.x - p1.x;
		}
		
		public int direction;
	}
}
