/*
 * Adds children to and removes them from the wrapped control's Controls collection, and reports
 * four zero insets on every call.
 */
using System.Windows.Forms;

namespace drasalix.helix.net
{
	public class HContainer : HComponent
	{
		public HContainer() : base() 
		{
		}

		public HContainer( Control control ) : base( control)
		{
		}

		public virtual void add( HComponent component)
		{
			get().Controls.Add( component.get() );
		}

		public virtual void remove( HComponent component)
		{
			get().Controls.Remove( component.get() );
		}

		public virtual int[] Insets
		{
			get
			{
				return new int[4];
			}
		}
	}
}
