/*
 * Wraps a Windows Forms control and defers size and location changes: the setters only record
 * pending values, the getters return those pending values, and paint applies them to the control.
 * The control is placed at the pending location plus an offset set separately, so the offset can
 * shift the control without changing what getLocation reports.
 */
namespace drasalix.felix
{
	using System.Windows.Forms;
	using drasalix.chess.geom;
	using drasalix.chess.graphics;
	
	public class FComponent : drasalix.chess.graphics.CComponent
	{
		private drasalix.chess.geom.Point offset;
		private drasalix.chess.geom.Dimension sizeNextPaint;
		private drasalix.chess.geom.Point locationNextPaint;
		
		public FComponent(System.Windows.Forms.Control control) : base(control)
		{
			this.offset = new drasalix.chess.geom.Point(0, 0);
			// The pending values start equal to the control's current size and location.
			this.sizeNextPaint = new drasalix.chess.geom.Dimension(this.get().Size.Width, this.get().Size.Height);
			this.locationNextPaint = new drasalix.chess.geom.Point(this.get().Location.X, this.get().Location.Y);
		}
		
		virtual public drasalix.helix.net.HComponent getHComponent()
		{
			// Each call wraps the control in a new HComponent.
			return new drasalix.helix.net.HComponent(this.get());
		}
		
		override public void  paint(CGraphics graphics)
		{
			// Size is applied before the location test, so the early return below never skips a
			// size change.
			if (sizeNextPaint.width != this.get().Size.Width || sizeNextPaint.height != this.get().Size.Height)
				this.get().Size = new System.Drawing.Size(sizeNextPaint.width, sizeNextPaint.height);
			// Example: a pending location of (10, 20) with offset (5, 5) places the control at
			// (15, 25); nothing is set when it is already there.
			if (locationNextPaint.x + offset.x == this.get().Location.X && locationNextPaint.y + offset.y == this.get().Location.Y)
				return ;
			this.get().Location = new System.Drawing.Point(locationNextPaint.x + offset.x, locationNextPaint.y + offset.y);
		}
		
		override public drasalix.chess.geom.Point getLocation()
		{
			return this.locationNextPaint;
		}
		
		virtual public drasalix.chess.geom.Dimension getDimension()
		{
			return this.sizeNextPaint;
		}
		
		override public void  setLocation(int x, int y)
		{
			this.locationNextPaint = new drasalix.chess.geom.Point(x, y);
		}
		
		override public void  setLocation(drasalix.chess.geom.Point p)
		{
			this.locationNextPaint = new drasalix.chess.geom.Point(p.x, p.y);
		}
		
		override public void  setSize(drasalix.chess.geom.Dimension d)
		{
			this.sizeNextPaint = new drasalix.chess.geom.Dimension(d.width, d.height);
		}
		
		override public void  setSize(int w, int h)
		{
			this.sizeNextPaint = new drasalix.chess.geom.Dimension(w, h);
		}
		
		virtual public void  setOffset(int x, int y)
		{
			this.offset = new drasalix.chess.geom.Point(x, y);
		}
	}
}
