/*
 * Keeps pieces in a synchronized linked list and answers spatial queries by scanning every piece
 * and testing its bounding box. Each query overload builds a fresh Vector of the matches and
 * returns its iterator, so the result is a snapshot that later additions or removals do not
 * change. Results come out in insertion order.
 */
#region

using jclass = com.ms.vjsharp.lang;
using drasalix.chess;
using drasalix.chess.geom;
using java.util;

#endregion

namespace drasalix.chess {
	public class LinkedListPieceStore : PieceStore {
		private List pieces = Collections.synchronizedList(new LinkedList());

		public virtual void add(Piece piece) {
			pieces.add(piece);
		}

		public virtual Iterator iterator(Point2D point) {
			var iterator = pieces.iterator();
			var vector = new Vector();

			while (iterator.hasNext()) {
				var checkPiece = (Piece) iterator.next();

				if (checkPiece.getBoundingBox().contains(point))
					vector.add(checkPiece);
			}

			return vector.iterator();
		}

		/// <summary>
		/// Skips a piece only when its box is smaller than both minimums. With minimums 10 by 10, a
		/// 5 by 20 box still counts and a 5 by 5 box does not. A piece that is not skipped is kept
		/// if its box contains the point.
		/// </summary>
		public virtual Iterator iterator(Point2D point, float minimumWidth, float minimumHeight) {
			var iterator = pieces.iterator();
			var vector = new Vector();

			while (iterator.hasNext()) {
				var checkPiece = (Piece) iterator.next();
				bool notCheckSize;

				if (checkPiece.getBoundingBox().getWidth() < minimumWidth && checkPiece.getBoundingBox().getHeight() < minimumHeight)
					notCheckSize = true;
				else
					notCheckSize = false;

				if (!notCheckSize && checkPiece.getBoundingBox().contains(point))
					vector.add(checkPiece);
			}

			return vector.iterator();
		}

		/// <summary>
		/// Keeps the pieces whose bounding box overlaps the rectangle, in insertion order.
		/// </summary>
		public virtual Iterator iterator(Rectangle2D rectangle) {
			var iterator = pieces.iterator();
			var vector = new Vector();

			while (iterator.hasNext()) {
				var checkPiece = (Piece) iterator.next();

				if (checkPiece.getBoundingBox().intersects(rectangle))
					vector.add(checkPiece);
			}

			return vector.iterator();
		}

		public virtual Iterator iterator(Rectangle2D rectangle, float minimumWidth, float minimumHeight) {
			var iterator = pieces.iterator();
			var vector = new Vector();

			while (iterator.hasNext()) {
				var checkPiece = (Piece) iterator.next();
				bool notCheckSize;

				if (checkPiece.getBoundingBox().getWidth() < minimumWidth && checkPiece.getBoundingBox().getHeight() < minimumHeight)
					notCheckSize = true;
				else
					notCheckSize = false;

				if (!notCheckSize && checkPiece.getBoundingBox().intersects(rectangle))
					vector.add(checkPiece);
			}

			return vector.iterator();
		}

		/// <summary>
		/// Calls the operation on each piece straight from the live list iterator, in insertion
		/// order.
		/// </summary>
		public virtual void operateOnAll(PieceStoreOperation operation) {
			Piece piece;

			var iterator = pieces.iterator();

			while (iterator.hasNext()) {
				piece = (Piece) iterator.next();
				operation.operate(piece);
			}
		}

		public virtual void randomise() {}

		public virtual void reconfigure(Piece @object) {
			randomise();
		}

		public virtual void remove(Piece removePiece) {
			pieces.remove(removePiece);
		}

		public virtual int size() {
			return pieces.size();
		}

		/// <summary>
		/// Both slow iterators hand out the live list iterator rather than a copy.
		/// </summary>
		public virtual Iterator slowIterator() {
			return pieces.iterator();
		}

		public virtual Iterator slowIteratorUnOrdered() {
			return pieces.iterator();
		}

		/// <summary>
		/// Adapts a PieceStoreOperation to the QuadTreeOperation interface by casting each object
		/// to Piece.
		/// </summary>
		private class QuadOperation : QuadTreeOperation {
			private PieceStoreOperation operation;

			public QuadOperation(PieceStoreOperation operation) {
				this.operation = operation;
			}

			public override void operate(object @object) {
				operation.operate((Piece) @object);
			}
		}
	}
}
