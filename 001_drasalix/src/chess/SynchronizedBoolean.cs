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
	public class SynchronizedBoolean 
	{
		private bool @bool;

		public SynchronizedBoolean()
		: base()
		{
			@bool = false;
		}

		public SynchronizedBoolean(bool value)
		{
			@bool = false;
			@bool = value;
		}

		/// <summary>
		/// Synchronized locks this instance for the call. Setter and getter exclude each other, and
		/// a value set on one thread is seen by the next getValue on another.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void setValue(bool value)
		{
			@bool = value;
		}

		/// <summary>
		/// Takes the same lock as setValue, so the read sees the latest completed write.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual bool getValue()
		{
			return @bool;
		}
	}
}
