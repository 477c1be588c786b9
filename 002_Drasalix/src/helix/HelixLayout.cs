/*
 * Layout manager facade over a Helix engine: components and guide bars are registered with the
 * helix, and connection and sizing rules are forwarded to a HelixBuilder that shares the same
 * helix instance. Layout runs the helix on the container size, and the size queries add the
 * container's insets to what the helix reports. replace swaps the component inside an existing
 * connected object and uses the replacing field so that an addLayoutComponent call for the new
 * component during the re-add is ignored.
 */
using System;
using System.Drawing;


using drasalix.helix.core;
using drasalix.helix.net;


namespace drasalix.helix
{
	public class HelixLayout : HelixImplementation
	{
		public const int LEFT = Helix.LEFT;
		public const int RIGHT = Helix.RIGHT;
		public const int TOP = Helix.TOP;
		public const int BOTTOM = Helix.BOTTOM;
		public const int WIDTH = Helix.WIDTH;
		public const int HEIGHT = Helix.HEIGHT;
		protected internal HelixBuilder builder;
		/// <summary>
		/// Non-null only while replace runs; it names the component whose add must be skipped.
		/// </summary>
		protected internal HComponent replacing;

		protected internal Helix helix = new Helix();

		public HelixLayout()
		{
			// The field initializer has already created helix, so the builder records rules
			// against this layout's own instance.
			builder = new HelixBuilder(this.helix);
		}

		/// <summary>
		/// The bar is created and registered with the helix at once; callers keep the returned bar
		/// to connect components to it.
		/// </summary>
		public virtual HelixBar addHorizontalGuide()
		{
            HelixBar guide = new HelixBar(HelixBar.HORIZONTAL);
            helix.add(guide);
            return guide;
		}

		public virtual HelixBar addVerticalGuide()
		{
            HelixBar guide = new HelixBar(HelixBar.VERTICAL);
            helix.add(guide);
            return guide;
		}

		public virtual void addLayoutComponent(HComponent component, object constraints)
		{
			// Skipping keeps the component being swapped in from getting a second connected
			// object, since replace reuses the existing one.
			if (replacing == component)
				return;

			helix.add(new HelixComponent(component));
			// Only RapidLayoutConstraints are applied; any other constraints object is ignored
			// once the component is added.
			if (constraints != null && constraints is RapidLayoutConstraints)
            {
                constrain(component, (RapidLayoutConstraints)constraints);
            }
		}

		public virtual void addLayoutComponent(string name, HComponent component)
		{
			if (replacing == component)
				return;
					helix.add(new HelixComponent(component));
		}

		public virtual void chainHorizontal(HComponent component, HComponent chainToComponent)
		{
			builder.chainHorizontal(component, chainToComponent);
		}

		public virtual void chainVertical(HComponent component, HComponent chainToComponent)
		{
			builder.chainVertical(component, chainToComponent);
		}

		public virtual void connect(HComponent component1, int side1, HComponent component2, int side2)
		{
			builder.connect(component1, side1, component2, side2);
		}

		public virtual void connect(HComponent component1, int side1, HComponent component2, int side2, int constraint)
		{
			builder.connect(component1, side1, component2, side2, constraint);
		}

		public virtual void connect(HComponent component, int side, HelixBar bar)
		{
			// The bar's side is derived with Helix.opposite instead of being passed in, and the
			// link is one-way.
			builder.connectOneWay(component, side, bar, Helix.opposite(side));
		}

		public virtual void connectOneWay(HComponent component1, int side1, HComponent component2, int side2)
		{
			builder.connectOneWay(component1, side1, component2, side2);
		}

		public virtual void constrain(HComponent component, int connectionType, int constraint)
		{
			builder.constrain(component, connectionType, constraint);
		}

        public virtual void constrain(HComponent component, RapidLayoutConstraints constraints)
        {
            builder.constrain(component, constraints);
        }

        	public virtual void fix(HComponent component, int connectionType, int length)
			{
				builder.fix(component, connectionType, length);
			}

		public virtual ConnectedObject getConnectedObject(HComponent component)
		{
			return helix.getConnectedObject(component);
		}

		public virtual ExternalConnection getExternalConnection(HComponent component, int side)
		{
			return helix.getExternalConnection(component, side);
		}

		public virtual Helix getHelix()
		{
			return helix;
		}

		public virtual float getLayoutAlignmentX(HContainer container)
		{
			// Both axes report the fixed centre value 0.5 whatever the container.
			return 0.5F;
		}

		public virtual float getLayoutAlignmentY(HContainer container)
		{
			return 0.5F;
		}

		public virtual void invalidateLayout(HContainer container)
		{
		}

		public virtual void layoutContainer(HContainer container)
		{
			int[] insets = container.Insets;
			Size size = container.getSize();
			helix.layout(size);
		}

		public virtual Size maximumLayoutSize(HContainer container)
		{
			// Int.MaxValue in both dimensions, so no upper bound is imposed.
			return new Size(0x7fffffff,0x7fffffff);
		}

		public virtual void minimum(HComponent component, int connectionType)
		{
			builder.minimum(component, connectionType);
		}

		public virtual Size minimumLayoutSize(HContainer container)
		{
			Size size = helix.MinimumSize;
			int[] insets = container.Insets;
			// Width takes insets 1 and 2 and height takes 0 and 3; for example, a 100x50 minimum
			// with insets {5, 10, 10, 5} gives 120x60.
			size.Width += insets[1] + insets[2];
			size.Height += insets[0] + insets[3];
			return size;
		}

		public virtual void preferred(HComponent component, int connectionType)
		{
			builder.preferred(component, connectionType);
		}

		public virtual Size preferredLayoutSize(HContainer container)
		{
            Size size = helix.getPreferredSize();
			int[] insets = container.Insets;
			size.Width += insets[1] + insets[2];
			size.Height += insets[0] + insets[3];
			return size;
		}

		public virtual void removeLayoutComponent(HComponent component)
		{
			helix.remove(helix.getConnectedObject(component));
		}

		public virtual void replace(HComponent replace, HComponent replaceWith)
		{
			// Order matters: the old component leaves its container, the existing connected object
			// is re-pointed at the new one, and only then is the new one added with replacing set,
			// so its add is not registered again. replacing is cleared afterwards.
			HContainer container = replace.ParentContainer;
			container.remove(replace);
			ConnectedObject connectedObject = helix.getConnectedObject(replace);
            // The cast requires the connected object to wrap a HelixComponent.
            HelixComponent helixComponent = (HelixComponent)connectedObject.Object;
            helixComponent.setObject(replaceWith);
            replacing = replaceWith;
			container.add(replaceWith);
			replacing = null;
		}

		public virtual void setFlexibility(HComponent component, int connectionType, int flexibility)
		{
			builder.setFlexibility(component, connectionType, flexibility);
		}

		public virtual void spring(HComponent component, int connectionType)
		{
			builder.spring(component, connectionType);
		}

		public virtual void springAndFix(HComponent component, int connectionType, int length)
		{
			builder.springAndFix(component, connectionType, length);
		}

		public virtual void springAndMinimum(HComponent component, int connectionType)
		{
			builder.springAndMinimum(component, connectionType);
		}
    
		public virtual void springAndPreferred(HComponent component, int connectionType)
		{
			builder.springAndPreferred(component, connectionType);
		}
	}
}
