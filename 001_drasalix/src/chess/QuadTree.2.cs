using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using System;
using System.Threading;

namespace drasalix.chess
{
	public partial class QuadTree
	{
		
		[JavaFlags(32)]
		[InnerAttribute()]
		public partial class Locker
		{
			
			/// <summary>
			/// Stores one pending child insert, which is applied once no reader holds the lock. A
			/// later call before that replaces it.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			[JavaFlags(32)]
			public virtual void  newNode(drasalix.chess.QuadTree.Node parentNode, drasalix.chess.QuadTree.Node childNode, int position)
			{
				newParentNode = parentNode;
				newChildNode = childNode;
				newPosition = position;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			[JavaFlags(32)]
			public virtual drasalix.chess.QuadTree.Node getRoot()
			{
				return root;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			[JavaFlags(32)]
			public virtual void  setRoot(drasalix.chess.QuadTree.Node value)
			{
				root = value;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			[JavaFlags(32)]
			public virtual void  readLock()
			{
				// Blocks while an insert is pending. An interrupt stops the wait and the read lock
				// is taken anyway.
				try
				{
					while (!(newChildNode == null))
						ObjectImpl.wait(this);
				}
				catch (java.lang.InterruptedException)
				{
				}
				// Counted after the pending insert clears, so inserts are applied only with zero
				// readers.
				readLockCount++;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			[JavaFlags(32)]
			public virtual void  readUnlock()
			{
				// The last reader leaving applies any pending insert.
				readLockCount--;
				this.updateIfPossible();
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			[JavaFlags(32)]
			public virtual void  updateIfPossible()
			{
				// Runs only with no readers. The six-slot children array is created lazily, and
				// position must be within it.
				if (readLockCount == 0 && newChildNode != null)
				{
					if (newParentNode.children == null)
						newParentNode.children = new drasalix.chess.QuadTree.Node[6];
					newParentNode.children[newPosition] = newChildNode;
					// Clearing the pending node lets readers blocked in readLock continue once
					// notified.
					newParentNode = null ;
					newChildNode = null ;
					ObjectImpl.notifyAll(this);
				}
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			[JavaFlags(32)]
			public virtual void  writeLock()
			{
				try
				{
					// Waits only while another writer holds the lock and an insert is pending. An
					// interrupt stops the wait and the lock is still taken.
					while (writeLocked && newChildNode != null)
						ObjectImpl.wait(this);
				}
				catch (java.lang.InterruptedException)
				{
				}
				writeLocked = true;
				// Only yields while readers are active; it does not block until they finish.
				if (readLockCount > 0)
					java.lang.Thread.@yield();
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			[JavaFlags(32)]
			public virtual void  writeUnlock()
			{
				// Releases the flag, applies a pending insert if there are no readers, then wakes
				// every waiting thread.
				writeLocked = false;
				this.updateIfPossible();
				ObjectImpl.notifyAll(this);
			}
			
			[JavaFlags(0)]
			public Locker(QuadTree enclosing)
			{
				// Throws after assigning outer when enclosing is null.
				outer = enclosing;
				if (enclosing == null)
					throw new java.lang.NullPointerException();
				readLockCount = 0;
				writeLocked = false;
			}
			
			[JavaFlags(4227077)]
			[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
			public new virtual System.Object MemberwiseClone()
			{
				// Runs the clone permission check, which may throw CloneNotSupportedException,
				// before the shallow copy.
				ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}
			
			[JavaFlags(4227073)]
			public override System.String ToString()
			{
				return ObjectImpl.jloToString(this);
			}
		}
	}
}
