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
	public class SynchronizedLong 
	{
		private long longValue;

		public SynchronizedLong()
		: base()
		{
			longValue = 0L;
		}

		public SynchronizedLong(long value)
		{
			longValue = 0L;
			longValue = value;
		}

		/// <summary>
		/// The lock keeps 64-bit writes whole. Without it, a 32-bit runtime could let a reader see
		/// a mix of two values.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void setValue(long value)
		{
			longValue = value;
		}

		/// <summary>
		/// Same lock as setValue, so the returned long is never half-written.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual long getValue()
		{
			return longValue;
		}
	}
}
