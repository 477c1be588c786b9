using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using System;
using System.Threading;

namespace drasalix.chess.@base
{
	public partial class QuadTree
	{
		
		[InnerAttribute()]
		[JavaFlags(32)]
		public partial class Locker
		{
			
			/// <summary>
			/// Records one pending child insert. Readers block until updateIfPossible applies it,
			/// so the tree never changes under an active reader.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			[JavaFlags(32)]
			public virtual void  newNode(drasalix.chess.@base.QuadTree.Node parentNode, drasalix.chess.@base.QuadTree.Node childNode, int position)
			{
				// Only one insert can be pending; a second call before it is applied replaces the
				// first.
				newParentNode = parentNode;
				newChildNode = childNode;
				newPosition = position;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			[JavaFlags(32)]
			public virtual drasalix.chess.@base.QuadTree.Node getRoot()
			{
				return root;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			[JavaFlags(32)]
			public virtual void  setRoot(drasalix.chess.@base.QuadTree.Node value)
			{
				root = value;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			[JavaFlags(32)]
			public virtual void  readLock()
			{
				// Waits while an insert is pending. An interrupt ends the wait and the read lock
				// is still taken.
				try
				{
					while (!(newChildNode == null))
						ObjectImpl.wait(this);
				}
				catch (java.lang.InterruptedException)
				{
				}
				// Counted only after the pending insert is gone, so updateIfPossible sees no
				// readers before it links the node.
				readLockCount++;
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			[JavaFlags(32)]
			public virtual void  readUnlock()
			{
				// When the last reader leaves, the pending insert is applied here.
				readLockCount--;
				this.updateIfPossible();
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			[JavaFlags(32)]
			public virtual void  updateIfPossible()
			{
				// Applies the insert only with no readers. The children array is made on first use
				// with six slots, and position indexes into it.
				if (readLockCount == 0 && newChildNode != null)
				{
					if (newParentNode.children == null)
						newParentNode.children = new drasalix.chess.@base.QuadTree.Node[6];
					newParentNode.children[newPosition] = newChildNode;
					// Clearing the pending node releases readers waiting in readLock; notifyAll
					// wakes them.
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
					// interrupt ends the wait and the lock is taken anyway.
					while (writeLocked && newChildNode != null)
						ObjectImpl.wait(this);
				}
				catch (java.lang.InterruptedException)
				{
				}
				writeLocked = true;
				// Yields to let active readers progress; it does not wait for the count to reach
				// zero.
				if (readLockCount > 0)
					java.lang.Thread.@yield();
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			[JavaFlags(32)]
			public virtual void  writeUnlock()
			{
				// Clears the flag first, then applies any pending insert and wakes all waiting
				// readers and writers.
				writeLocked = false;
				this.updateIfPossible();
				ObjectImpl.notifyAll(this);
			}
			
			[JavaFlags(0)]
			public Locker(QuadTree enclosing)
			{
				// outer is assigned before the null check, but a null enclosing still throws.
				outer = enclosing;
				if (enclosing == null)
					throw new java.lang.NullPointerException();
				readLockCount = 0;
				writeLocked = false;
			}
			
			[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
			[JavaFlags(4227077)]
			public new virtual System.Object MemberwiseClone()
			{
				// Called for its CloneNotSupportedException check before the shallow copy is made.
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
