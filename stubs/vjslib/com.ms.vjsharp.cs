// Stand-in for the Visual J# runtime (vjslib), written for this project: the J# compiler's
// attributes and helper classes that the converted code calls, and placeholders for namespaces
// that are only imported.
using System;
using System.Runtime.CompilerServices;
using System.Threading;

namespace com.ms.vjsharp.cor
{
	/// <summary>Java access and modifier flags of a member; metadata only.</summary>
	[AttributeUsage(AttributeTargets.All)]
	public sealed class JavaFlagsAttribute : Attribute
	{
		public JavaFlagsAttribute(int flags) { }
	}

	/// <summary>The checked exceptions a member declares; metadata only.</summary>
	[AttributeUsage(AttributeTargets.All)]
	public sealed class JavaThrownExceptionsAttribute : Attribute
	{
		public JavaThrownExceptionsAttribute(string exceptions) { }
	}

	[AttributeUsage(AttributeTargets.Interface)]
	public sealed class JavaInterfaceAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
	public sealed class JavaInterfacesAttribute : Attribute
	{
		public JavaInterfacesAttribute(string interfaces) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class InnerAttribute : Attribute { }
}

namespace com.ms.vjsharp.lang
{
	/// <summary>java.lang.Object's methods, called statically on any object.</summary>
	public static class ObjectImpl
	{
		/// <summary>The check of Object.clone: only a Cloneable object may be copied.</summary>
		public static object clone(object o)
		{
			if (!(o is java.lang.Cloneable))
				throw new java.lang.CloneNotSupportedException(o.GetType().FullName);
			return o;
		}

		/// <summary>Object.toString: class name, '@', identity hash in hex.</summary>
		public static string jloToString(object o) =>
			o.GetType().FullName + "@" + RuntimeHelpers.GetHashCode(o).ToString("x");

		public static java.lang.Class getClass(object o)
		{
			if (o == null)
				throw new java.lang.NullPointerException();
			return java.lang.Class.FromType(o.GetType());
		}

		public static void wait(object o) => wait(o, 0);

		/// <summary>Waits on the monitor the caller holds; 0 ms means no time limit.</summary>
		public static void wait(object o, long timeout)
		{
			try
			{
				Monitor.Wait(o, timeout == 0 ? Timeout.Infinite : (int)Math.Min(timeout, int.MaxValue));
			}
			catch (ThreadInterruptedException)
			{
				throw new java.lang.InterruptedException();
			}
		}

		public static void notify(object o) => Monitor.Pulse(o);

		public static void notifyAll(object o) => Monitor.PulseAll(o);
	}

	public static class ThrowableWrapper
	{
		/// <summary>Hands back a Throwable as it is and wraps any other exception, message kept.</summary>
		public static java.lang.Throwable wrapThrowable(Exception e) =>
			e as java.lang.Throwable ?? new java.lang.Throwable(e.Message, e);
	}
}

namespace com.ms.vjsharp.util
{
	public static class Utilities
	{
		/// <summary>Java's (int) cast: NaN gives 0, values out of range saturate, the rest truncate.</summary>
		public static int doubleToInt(double d)
		{
			if (double.IsNaN(d))
				return 0;
			if (d >= int.MaxValue)
				return int.MaxValue;
			if (d <= int.MinValue)
				return int.MinValue;
			return (int)d;
		}

		public static int floatToInt(float f) => doubleToInt(f);
	}
}

// Namespaces the converted code imports without using any of their types.
namespace com.ms.vjsharp.awt.events { public static class UnusedNamespace { } }
namespace com.ms.lang { public static class UnusedNamespace { } }
namespace com.ms.util { public static class UnusedNamespace { } }
namespace com.ms.com { public static class UnusedNamespace { } }
namespace com.ms.win32 { public static class UnusedNamespace { } }
namespace java.applet { public static class UnusedNamespace { } }
namespace javax.swing.@event { public static class UnusedNamespace { } }
