using System;
using drasalix.chess.geom;
namespace drasalix.chess.@base
{
	/// <summary>
	/// This class is to store and manage access to the transform of the board
	/// It provides locking to make sure the board view and the event loop's don't
	/// be able to both read and write it inconsistantly like was happening before.
	/// It wraps a boardTransform
	/// </summary>
	/*package*/
	public class BoardViewTransform
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		/*package*/
		public virtual void concatenate(BoardTransform otherTransform)
		{
			waitForUnlock();
			boardTransform.concatenate(otherTransform);
			verify();
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public virtual bool equals(BoardTransform otherTransform)
		{
			// This compares the underlying transform with the one given, not with another
			// BoardViewTransform.
			return boardTransform.Equals((Object)otherTransform);
		}

		//only called for logging atm
		/// <summary>
		/// return a copy of the transform
		/// since the transform in this class is private and
		/// not accessible directly
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		/*package*/
		public virtual BoardTransform getCopyOfTransform()
		{
			// A copy is returned so nobody can change the transform without the lock.
			return new BoardTransform(boardTransform);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public virtual double getRoughScale()
		{
			return boardTransform.getRoughScale();
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public virtual double getScaleX()
		{
			return boardTransform.getScaleX();
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public virtual double getScaleY()
		{
			return boardTransform.getScaleY();
		}
		//only for transmitting yet
		//should really be used less eg all values to java
		//only called once per paint by flip
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public virtual BoardTransform getTransform()
		{
			return new BoardTransform(boardTransform);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public virtual Point2D.Double getTranslate()
		{
			return new Point2D.Double(boardTransform.getTranslateX(), boardTransform.getTranslateY());
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public virtual double getTranslateX()
		{
			return boardTransform.getTranslateX();
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public virtual double getTranslateY()
		{
			return boardTransform.getTranslateY();
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public virtual Point2D inverseTransform(Point2D source, Point2D destination)
		{
			return boardTransform.inverseTransform(source, destination);
		}
		/// <summary>
		/// Inverse transform a int rectangle to a double one done by slicing and
		/// dicing the input/result rectangle properly
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public virtual Rectangle2D inverseTransform(Rectangle oldRectangle)
		{
			Rectangle2D oldRectangle2D = new Rectangle2D.Double(oldRectangle.x, oldRectangle.y, oldRectangle.width, oldRectangle.height);
			return boardTransform.inverseTransform(oldRectangle2D);
		}

		/// <summary>
		/// Inverse transform a rectangle
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public virtual Rectangle2D inverseTransform(Rectangle2D oldRectangle)
		{
			return boardTransform.inverseTransform(oldRectangle);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public virtual void  @lock()
		{
			// Locks nest; each lock needs a matching unlock before writers can go on.
			this.lockCount++;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public virtual void preConcatenate(BoardTransform otherTransform)
		{
			waitForUnlock();
			boardTransform.preConcatenate(otherTransform);
			verify();
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public virtual void preConcatenate(AffineTransform otherTransform)
		{
			waitForUnlock();
			boardTransform.preConcatenate(otherTransform);
			verify();
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public virtual void scale(double xScale, double yScale)
		{
			waitForUnlock();
			boardTransform.scale(xScale, yScale);
			verify();
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public virtual void setToScale(double xScale, double yScale)
		{
			waitForUnlock();
			boardTransform.setToScale(xScale, yScale);
			verify();
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public virtual void setToTranslation(double xTranslate, double yTranslate)
		{
			waitForUnlock();
			boardTransform.setToTranslation(xTranslate, yTranslate);
			verify();
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public virtual void setToTranslation(Point translation)
		{
			waitForUnlock();
			boardTransform.setToTranslation(translation.x, translation.y);
			verify();
		}

		/// <summary>
		/// Clone the transform into this board view transform
		/// </summary>
		/// <param name="transform"> the new transform we will clone
		/// </param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public virtual void setTransform(BoardTransform transform)
		{
			waitForUnlock();
			// The transform passed in is copied, so later changes by the caller don't reach this
			// one.
			boardTransform = new BoardTransform(transform);
			//actually clone the transform
			verify();
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public virtual Point2D transform(Point2D source, Point2D destination)
		{
			return boardTransform.transform(source, destination);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public virtual Rectangle2D transform(Rectangle2D oldRectangle)
		{
			return boardTransform.transform(oldRectangle);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public virtual void translate(double xTranslate, double yTranslate)
		{
			waitForUnlock();
			boardTransform.translate(xTranslate, yTranslate);
			verify();
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public virtual void  unlock()
		{
			lockCount--;
			if (lockCount == 0)
				com.ms.vjsharp.lang.ObjectImpl.notifyAll(this);
		}
		/*package*/
		public virtual void  verify()
		{
			// This check has no effect: its body is empty.
			if (!java.lang.Double.isInfinite(boardTransform.getScaleX()) && java.lang.Double.isNaN(boardTransform.getScaleX()))
			{
				// so things don't go wrong
			}
		}
		
		//stop more than 2 seconds
		/// <summary>
		/// Spin until the board view transform is unlocked - used to prevent
		/// the java thread overwriting the transform as it's being
		/// used by the eventloop
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public virtual void waitForUnlock()
		{
			verify();
			try
			{
				// Writers wait while a reader holds lock; unlock wakes them when the count reaches
				// zero.
				if (lockCount > 0)com.ms.vjsharp.lang.ObjectImpl.wait(this, 2000);
				// stop more than 2 seconds
				while (lockCount > 0)
				{
					System.Console.Out.WriteLine("Warning, board transform locked too long\n");

					java.lang.Thread.dumpStack();
					com.ms.vjsharp.lang.ObjectImpl.wait(this, 2000);
				}
			}
			catch (java.lang.InterruptedException)
			{
				System.Console.Out.WriteLine("Wait for unlock interrupted");
			}
		}
		private BoardTransform boardTransform;
		private int lockCount;
		/*package*/
		public BoardViewTransform()
		{
			boardTransform = new BoardTransform();
			lockCount = 0;
		}
		public virtual object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		public override String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
	} // class BoardViewTransform
} // package drasalix.chess.base
