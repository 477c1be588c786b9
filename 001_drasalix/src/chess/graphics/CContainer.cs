using drasalix.chess.geom;

namespace drasalix.chess.graphics
{
	/// <summary>
	/// An element for all elements drawn on .NET that can contain other elements
	/// inside.
	/// </summary>
	public class CContainer:CComponent
	{
		public CContainer() : base()
		{
		}
		
		public CContainer(System.Windows.Forms.Control control) : base(control)
		{
		}
		
		/// <summary>
		/// Always empty insets; hosted controls have no border space to subtract.
		/// </summary>
		public virtual Insets getInsets()
		{
			return (new Insets(0, 0, 0, 0));
		}
		
		/// <summary>
		/// Adds the wrapped control as a real child control, so it is laid out and painted by
		/// Windows Forms.
		/// </summary>
		public virtual void  add(CComponent component)
		{
			get().Controls.Add(component.get());
		}
		
		public virtual void  remove(CComponent component)
		{
			get().Controls.Remove(component.get());
		}
	}
}
