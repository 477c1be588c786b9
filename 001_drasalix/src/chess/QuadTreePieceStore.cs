/*
 * Keeps pieces in a quad tree keyed by each piece's bounding box and answers point and rectangle
 * queries with iterators over the matches. randomise and reconfigure only set a flag; the next
 * iterator query first rebuilds the tree by reinserting every piece in random order. remove also
 * rebuilds in random order, leaving the removed piece out. size, operateOnAll and the slow
 * iterators use the tree as it stands, even when a rebuild is pending.
 */
using System;
using System.ComponentModel;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using com.ms.vjsharp.util;
using drasalix.chess.geom;
using java.lang;
using java.util;

namespace drasalix.chess
{
	[JavaInterfaces("1;drasalix/chess/PieceStore;")]
	public class QuadTreePieceStore : PieceStore
	{
		private @base.QuadTree quadTree;

		private bool randomiseRequired;

		[JavaFlags(0)]
		public QuadTreePieceStore()
		{
			quadTree = new @base.QuadTree();
			randomiseRequired = false;
		}

		public virtual void add(Piece piece) => quadTree.insert(piece, piece.getBoundingBox());

		/// <summary>
		/// Clears the flag, then drains the old contents: each round scales Math.random(), which
		/// lies in [0, 1), by the pieces left to get an index in range, adds that piece and removes
		/// it from the Vector, so each piece is added once.
		/// </summary>
		private void doRandomiseIfRequired()
		{
			if (!randomiseRequired)
				return;
			Vector vector = quadTree.getAll();
			randomiseRequired = false;
			quadTree = new @base.QuadTree();
			while (vector.size() > 0)
			{
				int index = Utilities.doubleToInt(vector.size() * java.lang.Math.random());
				add((Piece)vector.elementAt(index));
				vector.removeElementAt(index);
			}
		}

		public virtual Iterator iterator(Point2D point)
		{
			doRandomiseIfRequired();
			return quadTree.findAtPoint(point).iterator();
		}

		public virtual Iterator iterator(Point2D point, float minimumWidth, float minimumHeight)
		{
			doRandomiseIfRequired();
			return quadTree.findAtPoint(point, minimumWidth, minimumHeight).iterator();
		}

		public virtual Iterator iterator(Rectangle2D rectangle)
		{
			doRandomiseIfRequired();
			return quadTree.findTouchingBox(rectangle).iterator();
		}

		public virtual Iterator iterator(Rectangle2D rectangle, float minimumWidth, float minimumHeight)
		{
			doRandomiseIfRequired();
			return quadTree.findTouchingBox(rectangle, minimumWidth, minimumHeight).iterator();
		}

		public virtual void operateOnAll(PieceStoreOperation operation) =>
			quadTree.operateOnAll(new QuadOperation(this, operation));

		/// <summary>
		/// Only marks the tree; the rebuild runs in the next iterator call.
		/// </summary>
		public virtual void randomise() => randomiseRequired = true;

		public virtual void reconfigure(Piece @object) => randomise();

		/// <summary>
		/// Rebuilds the whole tree: every piece that is not the same reference as removeObject is
		/// reinserted in random order. A piece that is not stored leaves the contents as they were,
		/// only reordered.
		/// </summary>
		public virtual void remove(Piece removeObject)
		{
			Vector vector = quadTree.getAll();
			quadTree = new @base.QuadTree();
			while (vector.size() > 0)
			{
				int index = Utilities.doubleToInt(vector.size() * java.lang.Math.random());
				Piece piece = (Piece)vector.elementAt(index);
				if (!ReferenceEquals(piece, removeObject))
					add((Piece)vector.elementAt(index));
				vector.removeElementAt(index);
			}
		}

		public virtual int size() => quadTree.size();

		public virtual Iterator slowIterator() => quadTree.getAll().iterator();

		public virtual Iterator slowIteratorUnOrdered() => quadTree.getAll().iterator();

		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		[JavaFlags(4227077)]
		public new virtual object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

		[JavaFlags(4227073)]
		public override string ToString() => ObjectImpl.jloToString(this);

		[InnerAttribute]
		[JavaFlags(34)]
		private class QuadOperation : @base.QuadTreeOperation
		{
			private PieceStoreOperation operation;

			[EditorBrowsable(EditorBrowsableState.Never)]
			[JavaFlags(0x8002)]
			private readonly QuadTreePieceStore outerThis;

			[JavaFlags(0)]
			public QuadOperation(QuadTreePieceStore quadTreePieceStore, PieceStoreOperation operation)
			{
				outerThis = quadTreePieceStore;
				if (quadTreePieceStore == null)
					ObjectImpl.getClass(quadTreePieceStore);
				this.operation = operation;
			}

			/// <summary>
			/// Items enter only through add, so each one is cast back to Piece.
			/// </summary>
			public override void operate(object @object) => operation.operate((Piece)@object);
		}
	}
}
