/*
 * Provides collection helpers. HashSetSupport is an ArrayList whose bool Add refuses items that
 * are already present. ICollectionSupport offers static operations that find Add, Contains, Remove
 * and similar methods on any collection by name through reflection. Those lookups try one spelling
 * and then another, .NET-style or Java-style depending on the method, so the same call works on
 * collections that expose either. SetSupport is the interface HashSetSupport implements; it pairs
 * bool Add and AddAll with IList.
 */
using System;
using System.Collections;
using System.Reflection;

public class SupportClass {
	[Serializable]
	public class HashSetSupport : ArrayList, SetSupport {
		public HashSetSupport() {
		}
		
		/// <summary>
		/// AddAll drops duplicates within c as well, so a collection holding a, b, a yields [a, b].
		/// </summary>
		public HashSetSupport(ICollection c) {
			AddAll(c);
		}
		
		/// <summary>
		/// The capacity only presizes the underlying list; the set starts empty.
		/// </summary>
		public HashSetSupport(int capacity) : base(capacity) {
		}
		
		public virtual bool Add(System.Object obj) {
			bool result;
			
			if (result = Contains(obj))
				return result = false;
			
			base.Add(obj);
			return result = true;
		}
		
		public bool AddAll(ICollection c) {
			// Enumerates a copy of c, so passing this set itself does not disturb the enumeration
			// while items are being added.
			IEnumerator enumerator = new ArrayList(c).GetEnumerator();
			bool result = false;
			
			while (enumerator.MoveNext()) {
				if (Add(enumerator.Current))
					result = true;
			}
			
			// The result is true when at least one item was new; an empty c, or one holding only
			// items already present, gives false.
			return result;
		}
		
		/// <summary>
		/// The clone holds the same items in an array of its own, so adds to one do not reach the
		/// other.
		/// </summary>
		public override System.Object Clone() {
			return new HashSetSupport(this);
		}
		
	}
	
	public class ICollectionSupport { 
		/// <summary>
		/// Looks for a method named Add and falls back to add. Because the call goes through
		/// Invoke, a failure inside the collection surfaces as a TargetInvocationException.
		/// </summary>
		public static bool Add(ICollection c, System.Object obj) {
			bool result = false;
			
			try {
				MethodInfo addMethod = c.GetType().GetMethod("Add");
				if ( addMethod == null )
					addMethod = c.GetType().GetMethod("add");
				// ArrayList.Add returns an int index, a set's Add returns bool and a void Add null.
				object resultValue = addMethod.Invoke(c, new object[] {(object) obj});
				
				if (resultValue is bool ? (bool) resultValue : resultValue == null || (int) resultValue >= 0)
					result = true;
			}
			catch (Exception e) {throw e;}
			
			// Example: an ArrayList.Add returning index 0 counts as added, as does a void Add; a
			// set's Add returning false leaves the result false.
			return result;
		}
		
		public static bool AddAll(ICollection target, ICollection c) {
			IEnumerator enumerator = new ArrayList(c).GetEnumerator();
			bool result = false;
			
			try {
				// A Java-style addAll on the target is preferred; otherwise items are added one at
				// a time through Add above, and the result is true if any of them was added.
				MethodInfo addMethod = target.GetType().GetMethod("addAll");
				if (addMethod != null)
					result = (bool) addMethod.Invoke(target, new object[] {(ICollection)c});
				else {
					// Add is evaluated before the ||, so every remaining item is still added after
					// the result has become true.
					while (enumerator.MoveNext())
						result = Add(target, enumerator.Current) || result;
				}
			}
			
			catch (Exception e) {throw e;}
			
			return result;
		}
		
		public static void Clear(ICollection c) {
			try {
				// Tries Clear, then clear; the method takes no arguments, hence the empty argument
				// array.
				MethodInfo clearMethod = c.GetType().GetMethod("Clear");
				if ( clearMethod == null )
					clearMethod = c.GetType().GetMethod("clear");
				
				clearMethod.Invoke(c, new object[] {});
			}
			
			catch (Exception e) {throw e;}
			
		}
		
		public static bool Contains(ICollection c, System.Object o) {
			bool result = false;
			
			try {
				MethodInfo containsMethod = c.GetType().GetMethod("Contains");
				if ( containsMethod == null )
					containsMethod = c.GetType().GetMethod("contains");
				
				// The found method's return value is cast to bool, so it must return bool.
				result = (bool) containsMethod.Invoke(c, new object[] {(object) o});
			}
			catch (Exception e) {throw e;}
			
			return result;
		}
		
		public static bool ContainsAll(ICollection target, ICollection c) {
			IEnumerator enumerator = c.GetEnumerator();
			// With no containsAll method, an empty c leaves the result true.
			bool result = true;
			
			try {
				MethodInfo methodInfo = target.GetType().GetMethod("containsAll");
				if (methodInfo != null)
					result = (bool) methodInfo.Invoke(target, new object[] {(ICollection) c});
				else {
					// The fallback looks up Contains only, with no lowercase try, and stops at the
					// first item not found, leaving the result false.
					methodInfo = target.GetType().GetMethod("Contains");
					while (enumerator.MoveNext())
						if ( (result = (bool) methodInfo.Invoke(target, new object[] {(object) enumerator.Current})) == false )
							break;
				}
			}
			catch (Exception e) {throw e;}
			
			return result;
		}
		
		
		public static bool Remove(ICollection c, System.Object o) {
			bool result = false;
			try {
				// Here the Java-style remove is tried first, the reverse of the order Add, Clear
				// and Contains use.
				MethodInfo removeMethod = c.GetType().GetMethod("remove");
				if (removeMethod != null)
					removeMethod.Invoke(c, new object[] {(object) o});
				else {
					// Contains is asked before Remove, so the result tells whether o was present.
					removeMethod = c.GetType().GetMethod("Contains");
					result = (bool) removeMethod.Invoke(c, new object[] {(object) o});
					removeMethod = c.GetType().GetMethod("Remove");
					removeMethod.Invoke(c, new object[] {(object) o});
				}
			}
			
			catch (Exception e) {throw e;}
			
			return result;
		}
		
		public static bool RemoveAll(ICollection target, ICollection c) {
			// c is copied to a list first, and a removeAll method receives that list rather than
			// c.
			ArrayList tmpList = ICollectionSupport.ToArrayList(c);
			IEnumerator enumerator = tmpList.GetEnumerator();
			
			try {
				MethodInfo removeMethod = target.GetType().GetMethod("removeAll");
				if (removeMethod != null)
					removeMethod.Invoke(target, new object[] {tmpList});
				else {
					// Each item of c is removed only when Contains reports it present.
					removeMethod = target.GetType().GetMethod("Remove");
					MethodInfo containsMethod = target.GetType().GetMethod("Contains");
					while (enumerator.MoveNext())
						if ((bool) containsMethod.Invoke(target, new object[] {enumerator.Current}))
							removeMethod.Invoke(target, new object[] {enumerator.Current});
				}
			}
			
			catch (Exception e) {throw e;}
			
			return true;
		}
		
		public static bool RetainAll(ICollection target, ICollection c) {
			// Enumerates a snapshot of target, because removing from target while enumerating it
			// directly would invalidate the enumerator. Membership in c is checked against an
			// ArrayList copy. Example: target [a, b, c] with c [b] is left as [b].
			IEnumerator enumerator = new ArrayList(target).GetEnumerator();
			ArrayList tmpList = new ArrayList(c);
			try {
				MethodInfo removeMethod = target.GetType().GetMethod("retainAll");
				if (removeMethod != null)
					removeMethod.Invoke(target, new object[] {(ICollection) c});
				else {
					removeMethod = target.GetType().GetMethod("Remove");
					while (enumerator.MoveNext()) {
						if (tmpList.Contains(enumerator.Current) == false)
							removeMethod.Invoke(target, new object[] {enumerator.Current});
					}
				}
			}
			catch (Exception e) {throw e;}
			
			return true;
		}
		
		public static object[] ToArray(ICollection c) {
			int index = 0;
			// The array length is taken from Count up front, and items are stored in enumeration
			// order.
			object[] objects = new object[c.Count];
			IEnumerator enumerator = c.GetEnumerator();
			
			while (enumerator.MoveNext())
				objects[index++] = enumerator.Current;
			
			return objects;
		}
		
		public static object[] ToArray(ICollection c, object[] objects) {
			int index = 0;
			// The new array takes the element type of objects, so storing an item of another type
			// throws ArrayTypeMismatchException.
			System.Type type = objects.GetType().GetElementType();
			object[] objs = (Object[]) (System.Array.CreateInstance(type, c.Count));
			
			IEnumerator enumerator = c.GetEnumerator();
			while (enumerator.MoveNext())
				objs[index++] = enumerator.Current;
			
			// objects is filled only when it has room for every item; in both cases the newly
			// created array is the one returned.
			if (objects.Length >= c.Count)
				objs.CopyTo(objects, 0);
			
			return objs;
		}
		
		public static ArrayList ToArrayList(ICollection c) {
			// A plain copy in enumeration order, which RemoveAll enumerates and passes on.
			ArrayList tmpList = new ArrayList();
			IEnumerator enumerator = c.GetEnumerator();
			while ( enumerator.MoveNext() )
				tmpList.Add(enumerator.Current);
			return tmpList;
		}
		
	}
	
	/// <summary>
	/// HashSetSupport satisfies IList's int Add through the method inherited from ArrayList, and
	/// the bool Add declared here through its own method.
	/// </summary>
	public interface SetSupport : IList {
		bool Add(System.Object obj);
		bool AddAll(ICollection c);
	}
}
