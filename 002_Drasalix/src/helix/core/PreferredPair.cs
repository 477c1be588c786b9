/*
 * Holds the runtime types of two objects as one key whose equality ignores order, so the pair (A,
 * B) matches (B, A).
 */
using System;

namespace drasalix.helix.core
{
	
	internal class PreferredPair
	{
		private System.Type class1;
		private System.Type class2;
		
		internal PreferredPair()
		{
		}
		
		/// <summary>
		/// Takes the types of the wrapped objects from getObject, not of the HelixObjects
		/// themselves.
		/// </summary>
		internal PreferredPair(HelixObject object1, HelixObject object2)
		{
			class1 = object1.getObject().GetType();
			class2 = object2.getObject().GetType();
		}
		
		internal PreferredPair(System.Type class1, System.Type class2)
		{
			this.class1 = class1;
			this.class2 = class2;
		}
		
		public PreferredPair(System.Object object1, System.Object object2)
		{
			class1 = object1.GetType();
			class2 = object2.GetType();
		}
		
		/// <summary> Equality means that each component class type is the same.</summary>
		public override bool Equals(System.Object other)
		{
			PreferredPair pair = (PreferredPair) other;
			return (pair.class1 == class1 && pair.class2 == class2) || (pair.class1 == class2 && pair.class2 == class1);
		}
		
		public override int GetHashCode()
		{
			// Summing the hash codes gives the same value in either order, matching the order-free
			// Equals.
			return class1.GetHashCode() + class2.GetHashCode();
		}
	}
}
