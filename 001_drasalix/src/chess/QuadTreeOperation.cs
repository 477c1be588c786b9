/*
 * Callback base for QuadTree.operateOnAll: subclasses implement operate, which is called once per
 * stored item while the tree's read lock is held.
 */
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using drasalix.chess.geom;
using java.lang;
using java.util;

namespace drasalix.chess
{
	public abstract class QuadTreeOperation
	{
		public abstract void operate(object @object);

		public QuadTreeOperation()
		{
		}

		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		[JavaFlags(4227077)]
		public new virtual object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

		[JavaFlags(4227073)]
		public override string ToString() => ObjectImpl.jloToString(this);
	}
}
