/*
 * Collects the board area to repaint between resets, as long as every invalidation arrives under
 * the same board transform. The first invalidation fixes that transform. A later one under a
 * different transform, or a call to reconfigure, sets reconfigured, and then invalidate ignores
 * further areas. getInvalidAreaAndReset returns null while reconfigured is set or the transform
 * differs, returns the union otherwise, and starts a new cycle either way. The suspended flag is
 * only stored and reported; collection does not read it.
 */
using System; using drasalix.chess.geom; using com.ms.vjsharp.cor;

namespace drasalix.chess.@base
{
	
	public class BoardViewInvalidator
	{
		/// <summary>
		/// Set by suspend, cleared by release; read only by isSuspended and reconfigureIsRunning.
		/// </summary>
		private bool suspended;
		/// <summary>
		/// Union of the areas invalidated since the last reset; null when there are none.
		/// </summary>
		private Rectangle2D invalidatedArea;
		private bool reconfigured;
		/// <summary>
		/// Transform of the first area in this cycle; later areas must use an equal one.
		/// </summary>
		private BoardTransform firstTransform;

		public BoardViewInvalidator()
		{
			suspended = false;
			invalidatedArea = null;
			reconfigured = false;
			firstTransform = null;
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public virtual Rectangle2D getInvalidAreaAndReset(BoardTransform transform)
		{
			Rectangle2D result = null;
			// Areas invalidated under T and requested with another transform give null; nothing
			// invalidated also gives null.
			if (!reconfigured && firstTransform != null && firstTransform.Equals(transform))
			{
				result = invalidatedArea;
			}
			// All three fields reset on every call, so the next invalidate starts a new cycle.
			reconfigured = false;
			invalidatedArea = null;
			firstTransform = null;
			return result;
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public virtual void invalidate(Rectangle2D area, BoardTransform transform)
		{
			// A null area neither adds anything nor fixes the transform.
			if (reconfigured || area == null)
			{
				return;
			}
			if (firstTransform == null)
			{
				firstTransform = transform;
			}
			else if (!firstTransform.Equals(transform))
			{
				// The collected area stays, but reconfigured makes the next getInvalidAreaAndReset
				// return null.
				reconfigure();
				return;
			}
			if (invalidatedArea == null)
			{
				// A clone is stored, not the caller's object.
				invalidatedArea = (Rectangle2D) area.MemberwiseClone();
			}
			else
			{
				invalidatedArea = invalidatedArea.createUnion(area);
			}
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual bool isReconfigured()
		{
			lock (this)
			{
				return reconfigured;
			}
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual bool isSuspended()
		{
			lock (this)
			{
				return suspended;
			}
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual void reconfigure()
		{
			lock (this)
			{
				reconfigured = true;
			}
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual bool reconfigureIsRunning()
		{
			lock (this)
			{
				// Always marks the state reconfigured; returns true unless suspended.
				reconfigured = true;
				return !suspended;
			}
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual void release()
		{
			lock (this)
			{
				suspended = false;
			}
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual void suspend()
		{
			lock (this)
			{
				suspended = true;
			}
		}

		[JavaFlags(4227077)][JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		[JavaFlags(4227073)]
		public override System.String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
	}
}
