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
	public class SynchronizedPieceSet 
	{
		private PieceSet objectSet;

		public SynchronizedPieceSet(PieceSet value)
		{
			objectSet = value;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void add(Piece @object)
		{
			objectSet.add(@object);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual PieceSet getObjectSet()
		{
			return objectSet;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual PieceSet setObjectSet(PieceSet value)
		{
			PieceSet oldSet = objectSet;
			objectSet = value;
			return oldSet;
		}
	}
}
