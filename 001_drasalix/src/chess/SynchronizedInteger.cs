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
	public class SynchronizedInteger 
	{
		private int integer;

		public SynchronizedInteger()
		: base()
		{
			integer = 0;
		}

		public SynchronizedInteger(int value)
		{
			integer = 0;
			integer = value;
		}

		/// <summary>
		/// Locks this instance. Any code that locks the same object blocks these methods too.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void setValue(int value)
		{
			integer = value;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual int getValue()
		{
			return integer;
		}

		/// <summary>
		/// The read, add and store happen under one lock, so increments from different threads are
		/// not lost. At int.MaxValue the value overflows silently unless compiled as checked.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void increment()
		{
			integer++;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void decrement()
		{
			integer--;
		}
	}
}
