using System.Runtime.CompilerServices;


namespace drasalix.chess
{
	/// <summary> 
	/// From The Java Tutorials (http://java.sun.com/docs/books/tutorial):
	/// <p>
	/// When two operations, running in different threads,
	/// but acting on the same object, there is the
	/// potential for <i>thread interference</i>.
	/// <p>
	/// There are two kinds of thread interference:
	/// <dl>
	/// <dt>interleaving
	/// <dd>Operations which are constructed by more than
	/// one Java statement will be interleaved each time.
	/// One way to prevent this is to use a synchronized block of Java code.
	/// <dt>memory inconsistency errors
	/// <dd>When changes made in one
	/// thread are not visible in another thread.
	/// One way to prevent this is to use the {@ synchronized} keyword.
	/// </dl>
	///
	/// </summary>
	public class SynchronizedDouble 
	{
		private double doubleValue;

		public SynchronizedDouble()
		: base()
		{
			doubleValue = 0.0d;
		}

		public SynchronizedDouble(double value)
		{
			doubleValue = 0.0d;
			doubleValue = value;
		}

		/// <summary>
		/// The lock on this instance also keeps the 64-bit write whole. Without it, a 32-bit
		/// runtime could let a reader see half of an old value and half of a new one.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void setValue(double value)
		{
			doubleValue = value;
		}

		/// <summary>
		/// Reads under the same lock, so the value is never torn and always reflects the last
		/// setValue.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual double getValue()
		{
			return doubleValue;
		}
	}
}
