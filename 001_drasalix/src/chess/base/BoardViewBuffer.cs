/*
 * Keeps an off-screen image for drawing a board view and copies it to the screen, or lets callers
 * draw straight to the view when double buffering is off. In double-buffered mode, callers draw in
 * view coordinates into an image that extends past the view by a margin on every side. endDraw or
 * endDrawForPaint then copies that image to the screen, passing it through a view-sized third
 * image when the base has static layers, so those layers are drawn over it. setup must run before
 * any other call, and update must create the buffers before startDraw can use them. Panning shifts
 * the copied image by the panner's offset and lets the panner clear the strips this uncovers.
 */
#pragma warning disable 109
using drasalix.chess.@base;
using drasalix.chess.graphics;
using System;
using drasalix.chess.geom;
using com.ms.vjsharp.lang;
using com.ms.vjsharp.cor;

namespace drasalix.chess.@base
{
	
	public class BoardViewBuffer
	{
		/// <summary>
		/// Board view that reports and draws static layers; set by setup.
		/// </summary>
		private BoardViewBase @base;
        /// <summary>
        /// Supplies the current pan offset and clears the strips a pan uncovers.
        /// </summary>
        private drasalix.chess.@base.BoardViewPanner panner;
        /// <summary>
        /// Taken from the base in setup; provides the component, size, screen graphics and new
        /// images.
        /// </summary>
        private drasalix.chess.BoardView view;
        public const int INVALID_EXTRA = 5;

        /// <summary>
        /// Margin in pixels on each side of the buffer; getDrawX, getDrawY, getDrawArea and
        /// getImageOfCurrentDisplay start at -BUFFER_EXTRA, and update adds 140 (two margins), so
        /// that number must change with it.
        /// </summary>
        private const int BUFFER_EXTRA = 70;

        /// <summary>
        /// True by default; when false, startDraw returns the view's own graphics and update
        /// creates no buffers.
        /// </summary>
        private bool doubleBuffered;

        /// <summary>
        /// Image the size of the view plus two margins; its pixel (0,0) stands for view point
        /// (-70,-70).
        /// </summary>
        private CBufferedImage buffer;

        /// <summary>
        /// Same size as buffer; after a pan, startDrawForPaint swaps the two and copies the old
        /// image, shifted, into the new one.
        /// </summary>
        private CBufferedImage bufferTemp;

        /// <summary>
        /// View-sized image for composing buffer and static layers; created on demand by
        /// updateTripleBuffer and set to null whenever update makes new buffers.
        /// </summary>
        private CBufferedImage tripleBuffer;

        /// <summary>
        /// Current buffer size, compared in update to detect a resized view.
        /// </summary>
        private Dimension size;

        /// <summary>
        /// Outermost ancestor of the view's component, found once by findTopLevelComponent.
        /// </summary>
        private BoardComponent topLevelComponent;

        /// <summary>
        /// Size of the top-level component when update last created the buffers.
        /// </summary>
        private Dimension topLevelDimensionAtBufferCreate;

		public BoardViewBuffer()
		{
			this.panner = null;
			this.doubleBuffered = true;
            this.size = new Dimension();
			this.topLevelComponent = null;
			this.topLevelDimensionAtBufferCreate = new Dimension();
		}

		public virtual bool directDraw()
		{
			lock (this)
			{
				return !this.doubleBuffered;
			}
		}

		public virtual void dispose()
		{
			lock (this)
			{
				if (this.buffer != null)
				{
					this.buffer.flush();
				}
				if (this.tripleBuffer != null)
				{
					this.tripleBuffer.flush();
				}
			}
		}

		/// <summary>
		/// Copies buffer to graphics at (-70,-70) so its margin falls outside the view. With static
		/// layers, the buffer is composed in the triple buffer first and the static area is drawn
		/// on top. The static layers therefore never become part of buffer itself.
		/// </summary>
		private void draw(CGraphics graphics)
		{
			lock (this)
			{
				if (this.hasStaticLayers())
				{
					CGraphics tripleBufferGraphics = this.getTripleBufferGraphics();
					tripleBufferGraphics.drawImage(this.buffer, this.getDrawX(), this.getDrawY(), this.view.getComponent());
					this.@base.drawStaticArea(tripleBufferGraphics);
					tripleBufferGraphics.dispose();
					graphics.drawImage(this.tripleBuffer, 0, 0, this.view.getComponent());
				}
				else
				{
					graphics.drawImage(this.buffer, this.getDrawX(), this.getDrawY(), this.view.getComponent());
				}
			}
		}

		/// <summary>
		/// Like draw, but shifts the buffer by the pan; pan (10,0) draws it at (-60,-70). In the
		/// static-layer branch, the lost strips are cleared in the triple buffer before the static
		/// area is drawn, so the static layers cover them.
		/// </summary>
		private void drawPanned(CGraphics graphics)
		{
			lock (this)
			{
                drasalix.chess.geom.Point pan = this.panner.getPan();
				if (this.hasStaticLayers())
				{
					CGraphics bufferGraphics = this.getTripleBufferGraphics();
					bufferGraphics.drawImage(this.buffer, this.getDrawX() + pan.x, this.getDrawY() + pan.y, this.view.getComponent());
					this.panner.invalidateAndClearLostArea(bufferGraphics);
					this.@base.drawStaticArea(bufferGraphics);
					bufferGraphics.dispose();
					graphics.drawImage(this.tripleBuffer, 0, 0, this.view.getComponent());
				}
				else
				{
					graphics.drawImage(this.buffer, this.getDrawX() + pan.x, this.getDrawY() + pan.y, this.view.getComponent());
					this.panner.invalidateAndClearLostArea(graphics);
				}
			}
		}

		/// <summary>
		/// Finishes a startDraw: in double-buffered mode, copies buffer to new screen graphics and
		/// disposes those. Outside the lock, it disposes the graphics that startDraw returned, in
		/// either mode.
		/// </summary>
		public virtual void endDraw(CGraphics graphics)
		{
			lock (this)
			{
				if (this.doubleBuffered)
				{
					CGraphics screen = this.view.getGraphics();
					this.draw(screen);
					screen.dispose();
				}
			}
			if (graphics != null)
			{
				graphics.dispose();
			}
		}

		/// <summary>
		/// For use inside a paint, where the caller owns screen and disposes it; graphics is not
		/// used.
		/// </summary>
		public virtual void endDrawForPaint(CGraphics graphics, CGraphics screen)
		{
			lock (this)
			{
				if (this.doubleBuffered)
				{
					this.draw(screen);
				}
			}
		}

		private void findTopLevelComponent()
		{
			lock (this)
			{
				if (this.topLevelComponent == null)
				{
					this.topLevelComponent = this.view.getComponent();
					// Walks getParent until it returns null; the loop reads the parent of the
					// component just assigned.
					for (BoardComponent parent = this.topLevelComponent.getParent(); parent != null; parent = this.topLevelComponent.getParent())
					{
						this.topLevelComponent = parent;
					}
				}
			}
		}

		/// <summary>
		/// Translates by (+70,+70) so callers draw in view coordinates: view point (0,0) lands on
		/// buffer pixel (70,70), and negative coordinates down to -70 reach the margin.
		/// </summary>
		private CGraphics getBufferGraphics()
		{
			lock (this)
			{
				CGraphics graphics = this.buffer.getGraphics();
				graphics.translate(-this.getDrawX(), -this.getDrawY());
				return graphics;
			}
		}

		/// <summary>
		/// Gives the drawable region in view coordinates. For a 400x300 view, the buffer is 540x440
		/// and the result is (-70,-70,540,440). In direct mode, it is the view bounds.
		/// </summary>
		public virtual Rectangle getDrawArea()
		{
			lock (this)
			{
                Rectangle rectangle = new Rectangle();
				if (this.doubleBuffered)
				{
					rectangle.setBounds(-BUFFER_EXTRA, -BUFFER_EXTRA, this.size.width, this.size.height);
				}
				else
				{
					rectangle.setBounds(0, 0, this.view.getSize().width, this.view.getSize().height);
				}
				return rectangle;
			}
		}

		/// <summary>
		/// Offset of the buffer's origin from the view's origin; getDrawY matches it.
		/// </summary>
		private int getDrawX()
		{
			if (doubleBuffered)
			{
				return -BUFFER_EXTRA;
			}
			return 0;
		}

		private int getDrawY()
		{
			if (doubleBuffered)
			{
				return -BUFFER_EXTRA;
			}
			return 0;
		}

		/// <summary>
		/// Returns a view-sized copy of buffer, without pan offset or static layers.
		/// </summary>
		public virtual CBufferedImage getImageOfCurrentDisplay()
		{
			CBufferedImage cBufferedImage = this.view.createImage(this.view.getSize().width, this.view.getSize().height);
			CGraphics graphics = cBufferedImage.getGraphics();
			graphics.drawImage(this.buffer, -BUFFER_EXTRA, -BUFFER_EXTRA, this.view.getComponent());
			graphics.dispose();
			return cBufferedImage;
		}

		public virtual CGraphics getTripleBufferGraphics()
		{
			// The image exists after this only when the base has static layers; draw and
			// drawPanned call this only in that case.
			this.updateTripleBuffer();
			return this.tripleBuffer.getGraphics();
		}

		private bool hasFrameSizeChanged()
		{
			int result;
            if (this.topLevelDimensionAtBufferCreate.width == this.topLevelComponent.getSize().width && this.topLevelDimensionAtBufferCreate.height == this.topLevelComponent.getSize().height)
			{
				result = 0;
			}
			else
			{
				result = 1;
			}
			return result != 0;
		}

        public virtual bool hasStaticLayers()
        {
            return this.@base.hasStaticLayers();
        }

        public virtual bool isDoubleBuffered()
		{
			lock (this)
			{
				return this.doubleBuffered;
			}
		}

		private bool isFrameSizeTheSame()
		{
            java.lang.System.@out.println("tw=" + this.topLevelDimensionAtBufferCreate.width + "tcw=" + this.topLevelComponent.getSize().width);
			int result;
            if (this.topLevelDimensionAtBufferCreate.width != this.topLevelComponent.getSize().width || this.topLevelDimensionAtBufferCreate.height != this.topLevelComponent.getSize().height)
			{
				result = 0;
			}
			else
			{
				result = 1;
			}
			return result != 0;
		}

		/// <summary>
		/// True only while double buffering is on and update has not yet created buffer.
		/// </summary>
		public virtual bool isInitializing()
		{
			lock (this)
			{
				int result;
				if (this.buffer != null || !this.doubleBuffered)
				{
					result = 0;
				}
				else
				{
					result = 1;
				}
				return result != 0;
			}
		}

		/// <summary>
		/// Needs topLevelComponent; update runs findTopLevelComponent before calling this.
		/// </summary>
		private void recordFrameSize()
		{
            this.topLevelDimensionAtBufferCreate.width = this.topLevelComponent.getSize().width;
            this.topLevelDimensionAtBufferCreate.height = this.topLevelComponent.getSize().height;
		}

		public virtual void redrawPanned(Point2D.Double currentTranslate)
		{
			lock (this)
			{
				// The pan is recalculated even while initializing, before the early return, so the
				// panner follows each translation.
				this.panner.calculatePanAndMoveInvalidArea(currentTranslate);
				if (this.isInitializing())
				{
					return;
				}
				CGraphics graphics = this.view.getGraphics();
				if (this.doubleBuffered)
				{
					// The panner's minor areas are cleared before drawPanned asks it to clear the
					// newly lost strips.
					this.panner.clearMinorInvalidAreas();
					this.drawPanned(graphics);
				}
				else
				{
					this.panner.panDirectDraw(graphics, this.view.getSize(), currentTranslate);
				}
				graphics.dispose();
			}
		}

		/// <summary>
		/// Creates or releases no images; update creates buffers on its next call after this is
		/// turned on.
		/// </summary>
		public virtual void setDoubleBuffering(bool value)
		{
			lock (this)
			{
				this.doubleBuffered = value;
			}
		}

		/// <summary>
		/// Not locked; must run before any method that uses view, base or panner.
		/// </summary>
		public virtual void setup(BoardViewBase @base, BoardViewPanner panner)
		{
			this.@base = @base;
			this.view = @base.getView();
			this.panner = panner;
		}

		/// <summary>
		/// The result draws in view coordinates; the caller passes it to endDraw, which disposes
		/// it.
		/// </summary>
		public virtual CGraphics startDraw()
		{
			lock (this)
			{
				CGraphics result;
				if (this.doubleBuffered)
				{
					result = this.getBufferGraphics();
				}
				else
				{
					result = this.view.getGraphics();
				}
				return result;
			}
		}

		public virtual CGraphics startDrawForPaint(CGraphics graphics)
		{
			lock (this)
			{
				if (this.doubleBuffered)
				{
					// After a pan, the old image is copied shifted into the other buffer so drawn
					// content moves with the board: pan (0,-20) puts it at (-70,-90). In direct
					// mode, the caller's graphics is returned unchanged.
					if (this.panner.hasPanned())
					{
						CBufferedImage cBufferedImage = this.buffer;
						this.buffer = this.bufferTemp;
						this.bufferTemp = cBufferedImage;
						graphics = this.getBufferGraphics();
						drasalix.chess.geom.Point pan = this.panner.getPan();
						graphics.drawImage(this.bufferTemp, this.getDrawX() + pan.x, this.getDrawY() + pan.y, this.view.getComponent());
					}
					else
					{
						graphics = this.getBufferGraphics();
					}
				}
				return graphics;
			}
		}

		/// <summary>
		/// Returns true only when it has just created new buffers, which happens when none exist or
		/// the view size changed. In direct mode, it creates none and returns false.
		/// </summary>
		public virtual bool update()
		{
			this.findTopLevelComponent();
			bool result = false;
			if (this.doubleBuffered)
			{
                int width = this.view.getSize().width + 140;
                int height = this.view.getSize().height + 140;
                if (this.buffer == null || this.size.width != width || this.size.height != height)
                {
                    this.recordFrameSize();
                    result = true;
                    this.size.width = width;
                    this.size.height = height;
                    if (this.buffer != null)
                    {
                        this.buffer.flush();
                    }
                    if (this.tripleBuffer != null)
                    {
                        this.tripleBuffer.flush();
                    }
                    // For a 400x300 view, both images are 540x440; tripleBuffer is set to null so
                    // updateTripleBuffer remakes it at the new view size.
                    this.buffer = this.view.createImage(this.size.width, this.size.height);
                    this.bufferTemp = this.view.createImage(this.size.width, this.size.height);
                    this.tripleBuffer = null;
                }
			}
			return result;
		}

		private void updateTripleBuffer()
		{
			lock (this)
			{
				if (this.@base.hasStaticLayers() && this.tripleBuffer == null)
				{
					// View-sized, not buffer-sized, because it receives buffer at (-70,-70) and is
					// copied to the screen at (0,0).
					this.tripleBuffer = this.view.createImage(this.view.getSize().width, this.view.getSize().height);
				}
			}
		}

		[JavaFlags(4227077)][JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual object MemberwiseClone()
		{
			// Calls ObjectImpl.clone before returning the runtime's shallow copy, which shares the
			// images, view and panner.
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		[JavaFlags(4227073)]
		public override System.String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
	}
}
