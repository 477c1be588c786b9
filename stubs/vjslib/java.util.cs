// Stand-in for the Visual J# runtime (vjslib), written for this project: the java.util
// collections and helpers the converted code calls, over .NET collections, with Java's
// semantics where the code relies on them.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace java.util
{
	/// <summary>Marker base of listener interfaces.</summary>
	public interface EventListener { }

	public interface Iterator
	{
		bool hasNext();
		object next();
	}

	public interface Enumeration
	{
		bool hasMoreElements();
		object nextElement();
	}

	public interface Comparator
	{
		int compare(object o1, object o2);
	}

	public interface Collection
	{
		bool add(object o);
		bool addAll(Collection c);
		void clear();
		bool contains(object o);
		Iterator iterator();
		bool remove(object o);
		int size();
	}

	public interface List : Collection { }

	public interface Set : Collection { }

	public class NoSuchElementException : java.lang.RuntimeException { }

	/// <summary>An Iterator over a .NET enumerator, which fails once its collection changes.</summary>
	internal sealed class EnumeratorIterator : Iterator
	{
		private readonly IEnumerator<object> enumerator;
		private bool looked, has;

		internal EnumeratorIterator(IEnumerable<object> items) { enumerator = items.GetEnumerator(); }

		public bool hasNext()
		{
			if (!looked)
			{
				has = enumerator.MoveNext();
				looked = true;
			}
			return has;
		}

		public object next()
		{
			if (!hasNext())
				throw new NoSuchElementException();
			looked = false;
			return enumerator.Current;
		}
	}

	/// <summary>The shared part of the collections below: a .NET collection of objects compared by Equals.</summary>
	public abstract class AbstractCollection<C> : Collection where C : ICollection<object>
	{
		internal readonly C items;

		internal AbstractCollection(C items) { this.items = items; }

		public virtual bool add(object o)
		{
			items.Add(o);
			return true;
		}

		public bool addAll(Collection c)
		{
			bool changed = false;
			for (Iterator i = c.iterator(); i.hasNext();)
				changed |= add(i.next());
			return changed;
		}

		public void clear() => items.Clear();

		public bool contains(object o) => items.Contains(o);

		public Iterator iterator() => new EnumeratorIterator(items);

		public bool remove(object o) => items.Remove(o);

		public int size() => items.Count;

		public bool isEmpty() => items.Count == 0;
	}

	public class ArrayList : AbstractCollection<List<object>>, List
	{
		public ArrayList() : base(new List<object>()) { }
	}

	public class LinkedList : AbstractCollection<List<object>>, List
	{
		public LinkedList() : base(new List<object>()) { }
	}

	/// <summary>A growable array whose methods synchronize on the vector itself.</summary>
	public class Vector : List
	{
		private readonly List<object> items = new List<object>();

		public Vector() { }

		/// <summary>Copies c holding c's lock, as Java's toArray does for a synchronized wrapper.</summary>
		public Vector(Collection c)
		{
			lock (c)
				for (Iterator i = c.iterator(); i.hasNext();)
					items.Add(i.next());
		}

		[MethodImpl(MethodImplOptions.Synchronized)] public bool add(object o) { items.Add(o); return true; }
		[MethodImpl(MethodImplOptions.Synchronized)] public void addElement(object o) => items.Add(o);
		public bool addAll(Collection c) { for (Iterator i = c.iterator(); i.hasNext();) add(i.next()); return true; }
		[MethodImpl(MethodImplOptions.Synchronized)] public void clear() => items.Clear();
		[MethodImpl(MethodImplOptions.Synchronized)] public void removeAllElements() => items.Clear();
		[MethodImpl(MethodImplOptions.Synchronized)] public bool contains(object o) => items.Contains(o);
		[MethodImpl(MethodImplOptions.Synchronized)] public object elementAt(int index) => items[index];
		[MethodImpl(MethodImplOptions.Synchronized)] public object firstElement() => items.Count == 0 ? throw new NoSuchElementException() : items[0];
		[MethodImpl(MethodImplOptions.Synchronized)] public object lastElement() => items.Count == 0 ? throw new NoSuchElementException() : items[items.Count - 1];
		[MethodImpl(MethodImplOptions.Synchronized)] public void setElementAt(object o, int index) => items[index] = o;
		[MethodImpl(MethodImplOptions.Synchronized)] public void removeElementAt(int index) => items.RemoveAt(index);
		[MethodImpl(MethodImplOptions.Synchronized)] public bool removeElement(object o) => items.Remove(o);
		[MethodImpl(MethodImplOptions.Synchronized)] public bool remove(object o) => items.Remove(o);
		[MethodImpl(MethodImplOptions.Synchronized)] public int size() => items.Count;
		[MethodImpl(MethodImplOptions.Synchronized)] public bool isEmpty() => items.Count == 0;
		/// <summary>Array covariance lets the target be, say, a Point2D[]; a wrong element type throws.</summary>
		[MethodImpl(MethodImplOptions.Synchronized)] public void copyInto(object[] array) => items.CopyTo(array);
		public Iterator iterator() => new EnumeratorIterator(items);
	}

	/// <summary>A hash set; null is an element like any other.</summary>
	public class HashSet : AbstractCollection<HashSet<object>>, Set
	{
		public HashSet() : base(new HashSet<object>()) { }

		public override bool add(object o) => items.Add(o);
	}

	/// <summary>A set kept in the comparator's order; an element comparing 0 to one already held is not added.</summary>
	public class TreeSet : AbstractCollection<SortedSet<object>>, Set
	{
		public TreeSet(Comparator comparator) : base(new SortedSet<object>(Comparer<object>.Create(comparator.compare))) { }

		public override bool add(object o) => items.Add(o);
	}

	public static class Collections
	{
		public static Set synchronizedSet(Set s) => new SynchronizedSet(s);

		public static List synchronizedList(List l) => new SynchronizedList(l);

		/// <summary>Each call holds the wrapper's own lock; iterating is left to the caller to lock.</summary>
		private class SynchronizedCollection : Collection
		{
			private readonly Collection c;

			internal SynchronizedCollection(Collection c) { this.c = c; }

			public bool add(object o) { lock (this) return c.add(o); }
			public bool addAll(Collection other) { lock (this) return c.addAll(other); }
			public void clear() { lock (this) c.clear(); }
			public bool contains(object o) { lock (this) return c.contains(o); }
			public Iterator iterator() => c.iterator();
			public bool remove(object o) { lock (this) return c.remove(o); }
			public int size() { lock (this) return c.size(); }
		}

		private class SynchronizedSet : SynchronizedCollection, Set
		{
			internal SynchronizedSet(Set s) : base(s) { }
		}

		private class SynchronizedList : SynchronizedCollection, List
		{
			internal SynchronizedList(List l) : base(l) { }
		}
	}

	/// <summary>A synchronized map that takes neither null keys nor null values.</summary>
	public class Hashtable
	{
		internal readonly Dictionary<object, object> map = new Dictionary<object, object>();

		[MethodImpl(MethodImplOptions.Synchronized)]
		public object get(object key)
		{
			if (key == null)
				throw new java.lang.NullPointerException();
			object value;
			return map.TryGetValue(key, out value) ? value : null;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public object put(object key, object value)
		{
			if (key == null || value == null)
				throw new java.lang.NullPointerException();
			object old = get(key);
			map[key] = value;
			return old;
		}
	}

	/// <summary>String settings, stored in Java's properties file format.</summary>
	public class Properties : Hashtable
	{
		public string getProperty(string key) => get(key) as string;

		public object setProperty(string key, string value) => put(key, value);

		/// <summary>Writes "#comments", "#date", then one escaped key=value line each, in ISO-8859-1.</summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void store(java.io.OutputStream output, string comments)
		{
			System.Text.StringBuilder text = new System.Text.StringBuilder();
			if (comments != null)
				text.Append('#').Append(escape(comments, false, true)).Append('\n');
			text.Append('#').Append(System.DateTime.Now.ToString("ddd MMM dd HH:mm:ss 'UTC'zzz yyyy",
				System.Globalization.CultureInfo.InvariantCulture)).Append('\n');
			foreach (KeyValuePair<object, object> entry in map)
				text.Append(escape((string)entry.Key, true, false)).Append('=')
					.Append(escape((string)entry.Value, false, false)).Append('\n');
			output.write(System.Text.Encoding.GetEncoding("ISO-8859-1").GetBytes(text.ToString()));
			output.flush();
		}

		/// <summary>
		/// Reads ISO-8859-1 lines as store writes them: # and ! start comments, a key ends at an
		/// unescaped =, : or blank, a line ending in an odd number of backslashes goes on in the
		/// next, and backslash escapes (\t, \n, \uXXXX, ...) are undone.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void load(java.io.InputStream input)
		{
			string text = System.Text.Encoding.GetEncoding("ISO-8859-1").GetString(input.readAll());
			string[] lines = text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
			for (int n = 0; n < lines.Length; n++)
			{
				string line = lines[n].TrimStart(' ', '\t', '\f');
				if (line.Length == 0 || line[0] == '#' || line[0] == '!')
					continue;
				while (trailingBackslashes(line) % 2 == 1 && n + 1 < lines.Length)
					line = line.Substring(0, line.Length - 1) + lines[++n].TrimStart(' ', '\t', '\f');
				int end = 0;
				while (end < line.Length && "=: \t\f".IndexOf(line[end]) < 0)
					end += line[end] == '\\' ? 2 : 1;
				end = System.Math.Min(end, line.Length);
				int start = end;
				while (start < line.Length && " \t\f".IndexOf(line[start]) >= 0)
					start++;
				if (start < line.Length && (line[start] == '=' || line[start] == ':'))
					start++;
				while (start < line.Length && " \t\f".IndexOf(line[start]) >= 0)
					start++;
				put(unescape(line.Substring(0, end)), unescape(line.Substring(start)));
			}
		}

		private static int trailingBackslashes(string s)
		{
			int count = 0;
			while (count < s.Length && s[s.Length - 1 - count] == '\\')
				count++;
			return count;
		}

		private static string unescape(string s)
		{
			System.Text.StringBuilder plain = new System.Text.StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c != '\\' || i + 1 == s.Length)
					plain.Append(c);
				else if ((c = s[++i]) == 'u' && i + 4 < s.Length)
				{
					plain.Append((char)System.Convert.ToInt32(s.Substring(i + 1, 4), 16));
					i += 4;
				}
				else
					plain.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c == 'f' ? '\f' : c);
			}
			return plain.ToString();
		}

		/// <summary>Backslash escapes for keys and values, \uXXXX beyond printable ASCII; a comment escapes only beyond Latin-1.</summary>
		private static string escape(string s, bool isKey, bool isComment)
		{
			System.Text.StringBuilder escaped = new System.Text.StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c > (isComment ? 0xff : 0x7e) || (c < 0x20 && !isComment))
				{
					string named = c == '\t' ? "\\t" : c == '\n' ? "\\n" : c == '\r' ? "\\r" : c == '\f' ? "\\f" : null;
					escaped.Append(named ?? "\\u" + ((int)c).ToString("X4"));
				}
				else if (!isComment && (c == '\\' || c == '=' || c == ':' || c == '#' || c == '!' || (c == ' ' && (i == 0 || isKey))))
					escaped.Append('\\').Append(c);
				else
					escaped.Append(c);
			}
			return escaped.ToString();
		}
	}

	/// <summary>Splits a string at any of the delimiter characters, skipping empty tokens.</summary>
	public class StringTokenizer
	{
		private readonly string text, delimiters;
		private int position;

		public StringTokenizer(string text, string delimiters)
		{
			this.text = text;
			this.delimiters = delimiters;
		}

		private void skipDelimiters()
		{
			while (position < text.Length && delimiters.IndexOf(text[position]) >= 0)
				position++;
		}

		public bool hasMoreTokens()
		{
			skipDelimiters();
			return position < text.Length;
		}

		public string nextToken()
		{
			if (!hasMoreTokens())
				throw new NoSuchElementException();
			int start = position;
			while (position < text.Length && delimiters.IndexOf(text[position]) < 0)
				position++;
			return text.Substring(start, position - start);
		}
	}
}
