// Stand-in for the Visual J# runtime (vjslib), written for this project: the java.lang classes
// the converted code calls, with Java's semantics where the code relies on them. java.lang.Object
// and java.lang.String are global::System.Object and global::System.String, as in J#.
using System.Collections.Concurrent;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace java.lang
{
	/// <summary>Marks a class whose instances Object.clone may copy.</summary>
	public interface Cloneable { }

	/// <summary>
	/// Maps the java.lang exception types, Math, System, Thread, Class, Double, Integer and
	/// StringBuffer onto .NET types and calls.
	/// </summary>
	public class Throwable : global::System.Exception
	{
		public Throwable() { }
		public Throwable(string message) : base(message) { }
		internal Throwable(string message, global::System.Exception cause) : base(message, cause) { }

		/// <summary>
		/// Prints .NET's exception text and stack format, unlike Java, whose printStackTrace prints
		/// toString and then tab-indented "at" lines.
		/// </summary>
		public virtual void printStackTrace() => global::System.Console.Error.WriteLine(base.ToString());

		/// <summary>Throwable.toString: the class name, then ": message" when there is one.</summary>
		public override string ToString() =>
			(InnerException ?? this).GetType().FullName + (Message == null ? "" : ": " + Message);
	}

	public class Exception : Throwable
	{
		public Exception() { }
		public Exception(string message) : base(message) { }
	}

	public class RuntimeException : Exception
	{
		public RuntimeException() { }
		public RuntimeException(string message) : base(message) { }
	}

	public class IllegalArgumentException : RuntimeException
	{
		public IllegalArgumentException(string message) : base(message) { }
	}

	public class NumberFormatException : IllegalArgumentException
	{
		public NumberFormatException(string message) : base(message) { }
	}

	public class NullPointerException : RuntimeException
	{
		public NullPointerException() { }
		public NullPointerException(string message) : base(message) { }
	}

	public class NegativeArraySizeException : RuntimeException { }

	public class InterruptedException : Exception { }

	public class InstantiationException : Exception
	{
		public InstantiationException(string message) : base(message) { }
	}

	public class IllegalAccessException : Exception
	{
		public IllegalAccessException(string message) : base(message) { }
	}

	public class CloneNotSupportedException : Exception
	{
		public CloneNotSupportedException(string message) : base(message) { }
	}

	public static class Math
	{
		private static readonly global::System.Random generator = new global::System.Random();

		public static double abs(double a) => global::System.Math.Abs(a);

		/// <summary>Java leaves int.MinValue as it is where .NET throws.</summary>
		public static int abs(int a) => a < 0 ? -a : a;

		public static int min(int a, int b) => a < b ? a : b;

		public static long max(long a, long b) => a > b ? a : b;

		/// <summary>Java rounds halves up: floor(x + 0.5), NaN giving 0.</summary>
		public static long round(double a) => double.IsNaN(a) ? 0 :
			a >= long.MaxValue ? long.MaxValue : a <= long.MinValue ? long.MinValue : (long)global::System.Math.Floor(a + 0.5d);

		public static int round(float a) => com.ms.vjsharp.util.Utilities.doubleToInt(global::System.Math.Floor(a + 0.5d));

		/// <summary>A value in [0, 1) from one generator shared by all threads.</summary>
		public static double random()
		{
			lock (generator)
				return generator.NextDouble();
		}
	}

	public static class System
	{
		public static readonly java.io.PrintStream @out = new java.io.PrintStream(global::System.Console.Out);

		public static long currentTimeMillis() =>
			(global::System.DateTime.UtcNow.Ticks - 621355968000000000L) / global::System.TimeSpan.TicksPerMillisecond;

		public static void exit(int status) => global::System.Environment.Exit(status);
	}

	/// <summary>A Java thread over a background .NET thread; start calls run there.</summary>
	public class Thread
	{
		[global::System.ThreadStatic]
		private static Thread current;
		private static int threadNumber;
		private readonly string name;

		public Thread() : this("Thread-" + Interlocked.Increment(ref threadNumber)) { }

		public Thread(string name) { this.name = name; }

		public virtual void run() { }

		public virtual void start()
		{
			global::System.Threading.Thread thread = new global::System.Threading.Thread(() =>
			{
				current = this;
				try
				{
					run();
				}
				catch (global::System.Exception e)
				{
					// As in Java, an uncaught exception ends this thread only.
					global::System.Console.Error.WriteLine("Exception in thread \"" + name + "\" " + e);
				}
			});
			// A background thread does not keep the process alive, unlike a Java thread made from
			// a non-daemon thread, which keeps the JVM running until it ends.
			thread.IsBackground = true;
			thread.Name = name;
			thread.Start();
		}

		public string getName() => name;

		public static Thread currentThread() =>
			current ?? (current = new Thread(global::System.Threading.Thread.CurrentThread.Name ?? "main"));

		public static void sleep(long millis)
		{
			try
			{
				// A negative time reaches Thread.Sleep here, where -1 waits forever and other
				// negatives throw ArgumentOutOfRangeException; Java throws
				// IllegalArgumentException for any negative time.
				global::System.Threading.Thread.Sleep((int)global::System.Math.Min(millis, int.MaxValue));
			}
			catch (ThreadInterruptedException)
			{
				throw new InterruptedException();
			}
		}

		public static void @yield() => global::System.Threading.Thread.Yield();

		public static void dumpStack() =>
			global::System.Console.Error.WriteLine("java.lang.Exception: Stack trace" + global::System.Environment.NewLine +
				new global::System.Diagnostics.StackTrace(1, true));

		public virtual object MemberwiseClone() => base.MemberwiseClone();
	}

	/// <summary>One Class object per type, so it can serve as that type's monitor.</summary>
	public sealed class Class
	{
		private static readonly ConcurrentDictionary<global::System.Type, Class> classes =
			new ConcurrentDictionary<global::System.Type, Class>();
		private readonly global::System.Type type;

		private Class(global::System.Type type) { this.type = type; }

		public static Class FromType(global::System.Type type) => classes.GetOrAdd(type, t => new Class(t));

		/// <summary>Calls the public no-argument constructor; its own exceptions pass through.</summary>
		public object newInstance()
		{
			if (type.IsAbstract || type.IsInterface)
				throw new InstantiationException(type.FullName);
			ConstructorInfo constructor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
				null, global::System.Type.EmptyTypes, null);
			if (constructor == null)
				throw new InstantiationException(type.FullName);
			if (!constructor.IsPublic)
				throw new IllegalAccessException(type.FullName);
			try
			{
				return constructor.Invoke(null);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}
	}

	public sealed class Double
	{
		private readonly double value;

		public Double(double value) { this.value = value; }

		public double doubleValue() => value;

		public static bool isNaN(double v) => double.IsNaN(v);

		public static bool isInfinite(double v) => double.IsInfinity(v);
	}

	public static class Integer
	{
		public static string toString(int i) => i.ToString(global::System.Globalization.CultureInfo.InvariantCulture);

		/// <summary>An optional sign and decimal digits only; anything else, or overflow, throws.</summary>
		public static int parseInt(string s)
		{
			if (s == null)
				throw new NumberFormatException("null");
			int start = s.Length > 0 && (s[0] == '-' || s[0] == '+') ? 1 : 0;
			long value = 0;
			if (start == s.Length)
				throw new NumberFormatException("For input string: \"" + s + "\"");
			for (int i = start; i < s.Length; i++)
			{
				// Only ASCII digits count here, unlike Java's parseInt, which also takes other
				// Unicode decimal digits.
				if (s[i] < '0' || s[i] > '9' || (value = value * 10 + (s[i] - '0')) > 2147483648L)
					throw new NumberFormatException("For input string: \"" + s + "\"");
			}
			if (s[0] == '-')
				value = -value;
			if (value > int.MaxValue)
				throw new NumberFormatException("For input string: \"" + s + "\"");
			return (int)value;
		}
	}

	/// <summary>
	/// Its append calls take no lock, unlike Java's StringBuffer, whose methods are synchronized.
	/// </summary>
	public sealed class StringBuffer
	{
		private readonly global::System.Text.StringBuilder buffer = new global::System.Text.StringBuilder();

		public StringBuffer append(string s)
		{
			buffer.Append(s ?? "null");
			return this;
		}

		/// <summary>String.valueOf: "null" for null, else the object's own text.</summary>
		public StringBuffer append(object o) => append(o == null ? "null" : o.ToString());

		public override string ToString() => buffer.ToString();
	}
}
