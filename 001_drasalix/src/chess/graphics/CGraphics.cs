using System;
using System.Drawing;
using System.Drawing.Drawing2D;

using drasalix.chess.geom;

namespace drasalix.chess.graphics
{
	/// <summary>
	/// A graphics class for .NET
	/// </summary>
	public class CGraphics
	{
		private System.Drawing.Graphics graphics;
		private System.Drawing.Pen pen;
		/// <summary>
		/// Holds the pen and brush in use before XOR mode began, so setPaintMode can put them back.
		/// </summary>
		private System.Drawing.Pen paintPen;
		private System.Drawing.Brush brush;
		private System.Drawing.Brush paintBrush;
		private System.Drawing.Drawing2D.Matrix baseMatrix;
		private System.Drawing.Font font;
		private bool xorMode;
		/// <summary>
		/// Set only for graphics made from a CBufferedImage; XOR rectangles are drawn only when it
		/// is set.
		/// </summary>
		private CBufferedImage image; // needed to use pixel xor
		/// <summary>
		/// Set only for graphics made on a control, whose pixels copyArea reads back from the screen.
		/// </summary>
		private System.Windows.Forms.Control control;
		/// <summary>
		/// Set only for graphics made by create: the state of the shared Graphics when it was made,
		/// which dispose puts back.
		/// </summary>
		private System.Drawing.Drawing2D.GraphicsState parentState;
		public CGraphics(System.Drawing.Graphics graphics)
		{
			pen = new System.Drawing.Pen(CColor.black.get());
			paintPen = null;
			brush = new System.Drawing.SolidBrush(CColor.black.get());
			paintBrush = null;
			baseMatrix = null;
			font = new System.Drawing.Font("Arial", 16);
			xorMode = false;
			image = null;
			this.graphics = graphics;
		}
		
		public CGraphics(System.Drawing.Graphics graphics, CBufferedImage image)
		{
			pen = new System.Drawing.Pen(CColor.black.get());
			paintPen = null;
			brush = new System.Drawing.SolidBrush(CColor.black.get());
			paintBrush = null;
			baseMatrix = null;
			font = new System.Drawing.Font("Arial", 16);
			xorMode = false;
			this.image = null;
			this.graphics = graphics;
			this.image = image;
		}

		public CGraphics(System.Drawing.Graphics graphics, System.Windows.Forms.Control control) : this(graphics)
		{
			this.control = control;
		}
		
		public virtual System.Drawing.Graphics get()
		{
			return this.graphics;
		}

		/// <summary>
		/// The current pen and brush are saved before setColor replaces them. Calling this twice
		/// without setPaintMode in between loses the first saved pair.
		/// </summary>
		public virtual void setXORMode(drasalix.chess.graphics.CColor color)
		{
			paintPen = pen;
			paintBrush = brush;
			setColor(color);
			xorMode = true;
		}

		/// <summary>
		/// Puts back the pair saved by setXORMode. If XOR mode was never entered, the pen and brush
		/// stay as they are.
		/// </summary>
		public virtual void setPaintMode()
		{
			if (xorMode)
			{
				pen = paintPen;
				brush = paintBrush;
			}
			xorMode = false;
		}
		
		/// <summary>
		/// Turns a geometric shape into a GDI+ path. x1,y1 is the current point and cx,cy the start
		/// of the current subpath, which a close segment returns to.
		/// </summary>
		private System.Drawing.Drawing2D.GraphicsPath getGraphicsPath(drasalix.chess.geom.Shape shape)
		{
			System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
			drasalix.chess.geom.PathIterator pathIt = shape.getPathIterator(null);
			float x1, y1, x2, y2, cx, cy;
			float[] cs = new float[6];
			float t1 = (float) 0.0;
			y2 = t1;
			x2 = t1;
			y1 = t1;
			x1 = t1;
			cy = t1;
			cx = t1;
			while (!pathIt.isDone())
			{
				switch (pathIt.currentSegment(cs))
				{
					
					case drasalix.chess.geom.PathIteratorConstants.SEG_MOVETO: 
						cx = x1 = cs[0];
						cy = y1 = cs[1];
						path.StartFigure();
						pathIt.next();
						continue;
					
					// Straight segments fall out of the switch to the shared AddLine below.
					case drasalix.chess.geom.PathIteratorConstants.SEG_LINETO: 
						x2 = cs[0];
						y2 = cs[1];
						break;
					
					case drasalix.chess.geom.PathIteratorConstants.SEG_CLOSE: 
						x2 = cx;
						y2 = cy;
						path.CloseFigure();
						pathIt.next();
						continue;
					
					// The control point is in cs[0..1] and the end point in cs[2..3]. GDI+ has no
					// quadratic segment, so it is added as the cubic Bezier with the same curve,
					// whose control points lie two thirds of the way from each end to cs[0..1].
					case drasalix.chess.geom.PathIteratorConstants.SEG_QUADTO: 
						x2 = cs[0];
						y2 = cs[1];
						System.Drawing.PointF[] points = new System.Drawing.PointF[3];
						ref System.Drawing.PointF start = ref points[0];
						start = new System.Drawing.PointF(x1, y1);
						ref System.Drawing.PointF controlPoint = ref points[1];
						controlPoint = new System.Drawing.PointF(x2, y2);
						ref System.Drawing.PointF end = ref points[2];
						end = new System.Drawing.PointF(cs[2], cs[3]);
						path.AddBezier(start, new System.Drawing.PointF(x1 + 2 * (x2 - x1) / 3, y1 + 2 * (y2 - y1) / 3),
							new System.Drawing.PointF(cs[2] + 2 * (x2 - cs[2]) / 3, cs[3] + 2 * (y2 - cs[3]) / 3), end);
						pathIt.next();
						x1 = cs[2];
						y1 = cs[3];
						continue;
					
					case drasalix.chess.geom.PathIteratorConstants.SEG_CUBICTO: 
						x2 = cs[0];
						y2 = cs[1];
						// Bezier control points come in cs[0..3] and the end point in cs[4..5],
						// which becomes the new current point.
						path.AddBezier(x1, y1, x2, y2, cs[2], cs[3], cs[4], cs[5]);
						pathIt.next();
						x1 = cs[4];
						y1 = cs[5];
						continue;
					
					// Unknown segment types fall through to AddLine, using the last values of x2
					// and y2.
					default: 
						break;
					
				}
				path.AddLine(x1, y1, x2, y2);
				x1 = x2;
				y1 = y2;
				pathIt.next();
			}
			return (path);
		}
		
		public virtual void  draw(drasalix.chess.geom.Shape shape)
		{
			System.Drawing.Drawing2D.GraphicsPath path = this.getGraphicsPath(shape);
			if (xorMode)
			{
				xorPath(path);
				return;
			}
			try
			{
				// An access violation while drawing is caught and the device context is released,
				// so a failed outline is skipped and painting goes on.
				this.graphics.DrawPath(pen, path);
			}
			catch (System.AccessViolationException)
			{
				try
				{
					this.graphics.ReleaseHdc();
				}
				catch (System.AccessViolationException)
				{
				}
			}
		}
		
		/// <summary>
		/// Fills with the pen colour, not the current brush. After setPaint with a gradient the
		/// gradient is ignored here and in the other fill methods.
		/// </summary>
		public virtual void  fill(drasalix.chess.geom.Shape shape)
		{
			System.Drawing.Brush brush = new System.Drawing.SolidBrush(this.pen.Color);
			this.graphics.FillPath(brush, this.getGraphicsPath(shape));
		}
		
		public virtual void  drawLine(int x1, int y1, int x2, int y2)
		{
			if (xorMode)
				drawPolyline(new int[] { x1, x2 }, new int[] { y1, y2 }, 2);
			else
				this.graphics.DrawLine(pen, x1, y1, x2, y2);
		}
		
		/// <summary>
		/// As in Java, y is the baseline. GDI+ takes the top of the text, so the text is raised by
		/// the ascent, and it is laid out as CFontMetrics measures it.
		/// </summary>
		public virtual void  drawString(string @string, int x, int y)
		{
			this.graphics.DrawString(@string, font, brush, (float)x, (float)(y - getFontMetrics().getAscent()), System.Drawing.StringFormat.GenericTypographic);
		}
		
		public virtual void  drawPolyline(int[] x, int[] y, int pointsIn)
		{
			System.Drawing.Point[] points;
			int i;
			int _lenPoints = pointsIn; 
			if(_lenPoints >= 0)
				points = new System.Drawing.Point[_lenPoints];
			else
				throw new java.lang.NegativeArraySizeException();
			
			for (i = 0; i < pointsIn; i++)
			{
				ref System.Drawing.Point _point = ref points[i];
				_point = new System.Drawing.Point(x[i], y[i]);
			}
			if (xorMode)
			{
				System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
				path.AddLines(points);
				xorPath(path);
			}
			else
				this.graphics.DrawLines(this.pen, points);
		}

		/// <summary>
		/// XOR for lines and shapes: the figure is drawn on a mask, and each pixel it covers is
		/// inverted in the backing bitmap, so drawing it twice restores them. As for rectangles, a
		/// graphics with no backing bitmap draws nothing.
		/// </summary>
		private void xorPath(System.Drawing.Drawing2D.GraphicsPath path)
		{
			if (image == null)
				return;
			System.Drawing.Rectangle bounds = System.Drawing.Rectangle.Ceiling(path.GetBounds(this.graphics.Transform, pen));
			bounds.Inflate(1, 1);
			bounds.Intersect(new System.Drawing.Rectangle(0, 0, image.get().Width, image.get().Height));
			if (bounds.IsEmpty)
				return;
			// The mask covers only the figure's bounds, so it is drawn shifted by their corner.
			using (System.Drawing.Bitmap mask = new System.Drawing.Bitmap(bounds.Width, bounds.Height))
			using (System.Drawing.Graphics maskGraphics = System.Drawing.Graphics.FromImage(mask))
			using (System.Drawing.Drawing2D.Matrix transform = this.graphics.Transform)
			{
				transform.Translate(-bounds.X, -bounds.Y, System.Drawing.Drawing2D.MatrixOrder.Append);
				maskGraphics.Transform = transform;
				maskGraphics.DrawPath(pen, path);
				for (int x = bounds.Left; x < bounds.Right; x++)
					for (int y = bounds.Top; y < bounds.Bottom; y++)
						if (mask.GetPixel(x - bounds.X, y - bounds.Y).A != 0)
							image.xorPixel(x, y, 0xffffff);
			}
		}
		
		public virtual void  drawRect(int x, int y, int width, int height)
		{
			// GDI+ has no XOR drawing mode, so in XOR mode the outline is inverted pixel by pixel
			// in the backing bitmap.
			if (xorMode)
			{
				System.Drawing.PointF[] points;
				int x1, x2, y1, y2;
				int _lenPoints = 2; 
				if(_lenPoints >= 0)
					points = new System.Drawing.PointF[_lenPoints];
				else
					throw new java.lang.NegativeArraySizeException();

				ref System.Drawing.PointF _point =  ref points[0];
				_point = new System.Drawing.PointF(x, y);
				ref System.Drawing.PointF _point1 =  ref points[1];
				_point1 = new System.Drawing.PointF(x + width, y + height);
				// The corners are mapped through the current transform by hand, because the pixels
				// are written straight into the bitmap and bypass the Graphics transform.
				if (this.graphics.Transform != null)
					this.graphics.Transform.TransformPoints(points);
				// On a graphics with no backing bitmap, an XOR rectangle draws nothing.
				if (image == null)
				{
				}
				else
				{
					x1 = com.ms.vjsharp.util.Utilities.floatToInt(points[0].X);
					x2 = com.ms.vjsharp.util.Utilities.floatToInt(points[1].X);
					y1 = com.ms.vjsharp.util.Utilities.floatToInt(points[0].Y);
					y2 = com.ms.vjsharp.util.Utilities.floatToInt(points[1].Y);
					// XOR with white inverts the colour, so drawing the same rectangle twice
					// restores the pixels.
					int rgb = 0xffffff;
					for (x = x1; x <= x2; x++)
					{
						image.xorPixel(x, y1, rgb);
						image.xorPixel(x, y2, rgb);
					}
					// The corner pixels already belong to the top and bottom rows, so the sides
					// skip them. Inverting a corner twice would cancel it out.
					for (y = y1 + 1; y < y2; y++)
					{
						image.xorPixel(x1, y, rgb);
						image.xorPixel(x2, y, rgb);
					}
				}
			}
			else
				this.graphics.DrawRectangle(pen, x, y, width, height);
		}
		
		public virtual void  draw(drasalix.chess.geom.Rectangle2D r)
		{
			this.graphics.DrawRectangle(pen, (float)r.getX(), (float)r.getY(), (float)r.getWidth(), (float)r.getHeight());
		}
		
		public virtual void  drawOval(drasalix.chess.geom.Rectangle2D r)
		{
			this.graphics.DrawEllipse(pen, (float)r.getX(), (float)r.getY(), (float)r.getWidth(), (float)r.getHeight());
		}

		public virtual void  fillOval(drasalix.chess.geom.Rectangle2D r)
		{
			System.Drawing.Brush brush = new System.Drawing.SolidBrush(this.pen.Color);
			this.graphics.FillEllipse(brush, (float)r.getX(), (float)r.getY(), (float)r.getWidth(), (float)r.getHeight());
		}

		public virtual void  fillRect(int x, int y, int width, int height)
		{
			System.Drawing.Brush brush = new System.Drawing.SolidBrush(this.pen.Color);
			this.graphics.FillRectangle(brush, x, y, width, height);
		}
		
		public virtual void  fill(drasalix.chess.geom.Rectangle2D r)
		{
			System.Drawing.Brush brush = new System.Drawing.SolidBrush(this.pen.Color);
			this.graphics.FillRectangle(brush, (float)r.getX(), (float)r.getY(), (float)r.getWidth(), (float)r.getHeight());
		}
		
		/// <summary>
		/// Method  : fill3DRect
		/// Purpose : Draws a 3-D button face over a given rectangle area
		/// Input (1) x [int]          : "x"
		/// Input (2) y [int]          : "y"
		/// Input (3) widith [int]     : "width"
		/// Input (4) height [int]     : "height"
		/// Input (5) raised [boolean] : "raised"
		/// </summary>
		public virtual void  fill3DRect(int x, int y, int width, int height, bool raised)
		{
			// Raised maps to a normal button face and not raised to a pushed one.
			System.Windows.Forms.ControlPaint.DrawButton(this.graphics, x, y, width, height, 
				!raised ? System.Windows.Forms.ButtonState.Pushed : System.Windows.Forms.ButtonState.Normal);
		}
		
		public virtual void  drawImage(CBufferedImage image, int x, int y, CComponent component)
		{
			this.graphics.DrawImage(image.get(), x, y);
		}
		
		public virtual void  drawImage(CBufferedImage image, int x, int y, BoardComponent component)
		{
			this.graphics.DrawImage(image.get(), x, y);
		}
		
		/// <summary>
		/// The image is scaled to fill the rectangle.
		/// </summary>
		public virtual void  drawImage(CImage image, drasalix.chess.geom.Rectangle2D r)
		{
			this.graphics.DrawImage(image.get(), (float)r.getX(), (float)r.getY(), (float)r.getWidth(), (float)r.getHeight());
		}
		
		public virtual void  drawPolygon(int[] xPoints, int[] yPoints, int nPoints)
		{
			System.Drawing.Point[] points;
			int i;
			int _lenPoints = nPoints; 
			if(_lenPoints >= 0)
				points = new System.Drawing.Point[_lenPoints];
			else
				throw new java.lang.NegativeArraySizeException();

			for (i = 0; i < nPoints; i++)
			{
				ref System.Drawing.Point _point = ref points[i];
				_point = new System.Drawing.Point(xPoints[i], yPoints[i]);
			}
			this.graphics.DrawPolygon(this.pen, points);
		}
		
		public virtual void  fillPolygon(int[] xPoints, int[] yPoints, int nPoints)
		{
			System.Drawing.Brush brush = new System.Drawing.SolidBrush(this.pen.Color);
			System.Drawing.Point[] points;
			int i;
			int _lenPoints = nPoints; 
			if(_lenPoints >= 0)
				points = new System.Drawing.Point[_lenPoints];
			else
				throw new java.lang.NegativeArraySizeException();
			
			for (i = 0; i < nPoints; i++)
			{
				ref System.Drawing.Point _point = ref points[i];
				_point = new System.Drawing.Point(xPoints[i], yPoints[i]);
			}
			this.graphics.FillPolygon(brush, points);
		}
		
		/// <summary>
		/// Moves the area by dx, dy. Only a graphics made on a control can read its pixels back,
		/// from the screen; any other throws.
		/// </summary>
		public virtual void  copyArea(int x, int y, int w, int h, int dx, int dy)
		{
			if (control == null)
				throw new java.lang.RuntimeException("copy area not available");
			System.Drawing.Point screen = control.PointToScreen(new System.Drawing.Point(x, y));
			this.graphics.CopyFromScreen(screen.X, screen.Y, x + dx, y + dy, new System.Drawing.Size(w, h));
		}
		
		public virtual void  flush()
		{
			this.graphics.Flush();
		}
		
		public virtual CFontMetrics getFontMetrics()
		{
			return (new CFontMetrics(getFont()));
		}

		public virtual drasalix.chess.graphics.CRegion getClip()
		{
			return new CRegion(this.graphics.Clip);
		}
		
		public virtual void  setClip(int x, int y, int width, int height)
		{
			this.graphics.Clip = new System.Drawing.Region(new System.Drawing.Rectangle(x, y, width, height));
		}
		
		public virtual void  setClip(CRegion shape)
		{
			this.graphics.Clip = shape.get();
		}
		
		public virtual void  translate(int dx, int dy)
		{
			this.graphics.TranslateTransform((float)dx, (float)dy);
		}
		
		public virtual drasalix.chess.geom.Rectangle getClipBounds()
		{
			System.Drawing.RectangleF r = this.graphics.ClipBounds;
			return new drasalix.chess.geom.Rectangle(com.ms.vjsharp.util.Utilities.floatToInt(r.X), 
				com.ms.vjsharp.util.Utilities.floatToInt(r.Y),
				com.ms.vjsharp.util.Utilities.floatToInt(r.Width),
				com.ms.vjsharp.util.Utilities.floatToInt(r.Height));
		}
		
		public virtual CGraphicsState save()
		{
			// The GDI+ state covers the transform and clip, while pen, brush and font live in this
			// wrapper, so they are saved alongside it.
			return new CGraphicsState(this.graphics.Save(), pen, brush, font);
		}
		
		public virtual void  restore(CGraphicsState state)
		{
			this.graphics.Restore(state.get());
			pen = state.getPen();
			font = state.getFont();
			brush = state.getBrush();
		}
		
		/// <summary>
		/// Replaces both pen and brush. In XOR mode, only the pair saved by setXORMode is restored
		/// later.
		/// </summary>
		public virtual void  setColor(CColor color)
		{
			this.pen = new System.Drawing.Pen(color.get());
			this.brush = new System.Drawing.SolidBrush(color.get());
		}
		
		public virtual void  setStroke(CStroke stroke)
		{
			this.pen = stroke.get();
		}
		
		public virtual CStroke getStroke()
		{
			return (new CStroke(pen));
		}
		
		/// <summary>
		/// The brush is the same colour setColor already set; the second assignment only makes a
		/// new instance.
		/// </summary>
		public virtual void  setPaint(CColor color)
		{
			setColor(color);
			this.brush = new System.Drawing.SolidBrush(color.get());
		}
		
		/// <summary>
		/// Draws and fills use the pen, so a solid paint gives the pen its colour too.
		/// </summary>
		public virtual void  setPaint(CPaint paint)
		{
			this.brush = paint.get();
			if (brush is System.Drawing.SolidBrush)
				this.pen = new System.Drawing.Pen(((System.Drawing.SolidBrush) brush).Color, pen.Width);
		}

		public virtual CPaint getPaint()
		{
			return (new CPaint(brush));
		}
		
		/// <summary>
		/// A graphics made by create puts back the transform and clip it began with; any other
		/// disposes its Graphics.
		/// </summary>
		public virtual void  dispose()
		{
			if (parentState != null)
				this.graphics.Restore(parentState);
			else
				this.graphics.Dispose();
		}
		
		public virtual CFont getFont()
		{
			return (new CFont(font));
		}
		
		public virtual CFontMetrics getFontMetrics(CFont font)
		{
			return (new CFontMetrics(font));
		}
		
		public virtual void  setFont(CFont font)
		{
			this.font = font.get();
		}
		
		public virtual void  setTransform(CTransform transform)
		{
			this.graphics.Transform = transform.get();
		}

		/// <summary>
		/// GDI+ maps x' = m11 * x + m21 * y + dx and y' = m12 * x + m22 * y + dy, so the Java terms go
		/// to its six-value constructor as scaleX, shearY, shearX, scaleY. When this graphics
		/// was made by create, the new matrix is combined with the parent's transform, so the
		/// child's transform stays relative to the parent.
		/// </summary>
		public virtual void  setTransform(drasalix.chess.geom.AffineTransform t)
		{
			System.Drawing.Drawing2D.Matrix matrix = new Matrix((float)t.getScaleX(), (float)t.getShearY(), (float)t.getShearX(), 
				(float)t.getScaleY(), (float)t.getTranslateX(), (float)t.getTranslateY());
			if (baseMatrix != null)
			{
				Matrix combined = baseMatrix.Clone();
				combined.Multiply(matrix);
				this.graphics.Transform = combined;
			}
			else
				this.graphics.Transform = matrix;
		}

		public virtual void translate(double dx, double dy)
		{
			this.graphics.TranslateTransform((float)dx, (float)dy);
		}
		
		/// <summary>
		/// The new wrapper shares the same Graphics, so transforms and clips set on it also apply
		/// to this one until it is disposed. Its base for setTransform is this one's base, or the
		/// current transform where this one has none.
		/// </summary>
		public virtual CGraphics create()
		{
			CGraphics result = new CGraphics(this.graphics);
			result.pen = this.pen;
			result.paintPen = this.paintPen;
			result.font = this.font;
			result.paintBrush = paintBrush;
			result.brush = this.brush;
			result.baseMatrix = this.baseMatrix != null ? this.baseMatrix : this.graphics.Transform;
			result.parentState = this.graphics.Save();
			result.xorMode = this.xorMode;
			result.image = this.image;
			return (result);
		}
	}
}
