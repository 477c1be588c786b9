/*
 * Builds layouts by linking and constraining the items of one Helix, given when the builder is
 * created. Most public methods first map the caller's item to its core ConnectedObject through
 * helix.getConnectedObject. They then work on the external connections for the four outer sides or
 * on the internal ones for width and height. connect and its variants check the side or sides
 * before looking up any object, so a bad side is reported ahead of a missing object. fix, spring
 * and the other per-type methods expand composite types such as HORIZONTAL, VERTICAL, FRINGE and
 * SIZE into recursive calls on single connections, and the errors raised here are
 * HelixRuntimeException.
 */
using System;
namespace drasalix.helix
{
	public class HelixBuilder
	{
		/// <summary>
		/// The layout every lookup goes through; it is set once in the constructor and is not
		/// replaced by any method here.
		/// </summary>
		private Helix helix;
		
		public HelixBuilder(Helix helix)
		{
			this.helix = helix;
		}
		
		/// <summary>
		/// Links only item's TOP and BOTTOM to the same sides of chainToObject and makes both
		/// spring-only; this method leaves chainToObject's own connections unchanged.
		/// </summary>
		public virtual void  chainHorizontal(System.Object item, System.Object chainToObject)
		{
			// Both operands are typed System.Object, so this is a reference comparison; two equal
			// but distinct objects pass.
			if (item == chainToObject)
			{
				throw new HelixRuntimeException("Cannot connect object to itself");
			}
			// The lookup comes after the self check, so a self-link fails even when the item is
			// not in the layout.
			drasalix.helix.core.ConnectedObject connectedObject = helix.getConnectedObject(item);
			if (connectedObject == null)
			{
				throw new HelixRuntimeException("Object is not in layout");
			}
			drasalix.helix.core.ConnectedObject connectedChainToObject = helix.getConnectedObject(chainToObject);
			if (connectedChainToObject == null)
			{
				throw new HelixRuntimeException("Chain to Object is not in layout");
			}
			drasalix.helix.core.ExternalConnection connection;
			
			// Each side is connected first and constrained after; the same two steps then repeat
			// for BOTTOM.
			connection = connectedObject.getExternalConnection(drasalix.helix.core.ExternalConnection.TOP);
			connection.connectTo(connectedChainToObject, drasalix.helix.core.ExternalConnection.TOP);
			connectedObject.applyConstraint(drasalix.helix.core.ExternalConnection.TOP, RapidLayoutConstraint.SPRING_ONLY);
			
			connection = connectedObject.getExternalConnection(drasalix.helix.core.ExternalConnection.BOTTOM);
			connection.connectTo(connectedChainToObject, drasalix.helix.core.ExternalConnection.BOTTOM);
			connectedObject.applyConstraint(drasalix.helix.core.ExternalConnection.BOTTOM, RapidLayoutConstraint.SPRING_ONLY);
		}
		
		/// <summary>
		/// Mirrors chainHorizontal on LEFT and RIGHT, with the same checks and the same spring-only
		/// constraint.
		/// </summary>
		public virtual void  chainVertical(System.Object item, System.Object chainToObject)
		{
			if (item == chainToObject)
			{
				throw new HelixRuntimeException("Cannot connect object to itself");
			}
			drasalix.helix.core.ConnectedObject connectedObject = helix.getConnectedObject(item);
			if (connectedObject == null)
			{
				throw new HelixRuntimeException("Object is not in layout");
			}
			drasalix.helix.core.ConnectedObject connectedChainToObject = helix.getConnectedObject(chainToObject);
			if (connectedChainToObject == null)
			{
				throw new HelixRuntimeException("Chain to Object is not in layout");
			}
			drasalix.helix.core.ExternalConnection connection;
			
			connection = connectedObject.getExternalConnection(drasalix.helix.core.ExternalConnection.LEFT);
			connection.connectTo(connectedChainToObject, drasalix.helix.core.ExternalConnection.LEFT);
			connectedObject.applyConstraint(drasalix.helix.core.ExternalConnection.LEFT, RapidLayoutConstraint.SPRING_ONLY);
			
			connection = connectedObject.getExternalConnection(drasalix.helix.core.ExternalConnection.RIGHT);
			connection.connectTo(connectedChainToObject, drasalix.helix.core.ExternalConnection.RIGHT);
			connectedObject.applyConstraint(drasalix.helix.core.ExternalConnection.RIGHT, RapidLayoutConstraint.SPRING_ONLY);
		}
		
		public virtual void  connect(System.Object object1, int side1, System.Object object2, int side2)
		{
			// Any mixed pair has a LEFT or RIGHT side, so the first branch refuses them all.
			if (side1 == drasalix.helix.core.ExternalConnection.LEFT || side1 == drasalix.helix.core.ExternalConnection.RIGHT || side2 == drasalix.helix.core.ExternalConnection.LEFT || side2 == drasalix.helix.core.ExternalConnection.RIGHT)
			{
				// Reached when either side is LEFT or RIGHT, where any TOP or BOTTOM in the pair
				// makes it mixed. Example: side1 RIGHT with side2 LEFT passes, while side1 RIGHT
				// with side2 TOP throws.
				if (side1 == drasalix.helix.core.ExternalConnection.TOP || side1 == drasalix.helix.core.ExternalConnection.BOTTOM || side2 == drasalix.helix.core.ExternalConnection.TOP || side2 == drasalix.helix.core.ExternalConnection.BOTTOM)
				{
					throw new drasalix.helix.HelixRuntimeException("Cannot mix horizontal and vertical connections");
				}
			}
			else if (side1 == drasalix.helix.core.ExternalConnection.TOP || side1 == drasalix.helix.core.ExternalConnection.BOTTOM || side2 == drasalix.helix.core.ExternalConnection.TOP || side2 == drasalix.helix.core.ExternalConnection.BOTTOM)
			{
				if (side1 == drasalix.helix.core.ExternalConnection.LEFT || side2 == drasalix.helix.core.ExternalConnection.RIGHT)
				{
					throw new drasalix.helix.HelixRuntimeException("Cannot mix horizontal and vertical connections");
				}
			}
			else
			{
				// Reached when neither side is one of the four outer sides, for example WIDTH
				// paired with HEIGHT.
				throw new drasalix.helix.HelixRuntimeException("Invalid connection side");
			}
			// Checked only after the sides, so a bad side is reported before a self-link.
			if (object1 == object2)
			{
				throw new HelixRuntimeException("Cannot connect object to itself");
			}
			drasalix.helix.core.ConnectedObject connectedObject1 = helix.getConnectedObject(object1);
			if (connectedObject1 == null)
			{
				throw new HelixRuntimeException("Object 1 is not in layout");
			}
			drasalix.helix.core.ConnectedObject connectedObject2 = helix.getConnectedObject(object2);
			if (connectedObject2 == null)
			{
				throw new HelixRuntimeException("Object 2 is not in layout");
			}
			// Both directions are set, each object's side naming the other object and side.
			// Example: connect(a, RIGHT, b, LEFT) links a's RIGHT to b at LEFT and b's LEFT to a
			// at RIGHT.
			connectedObject1.getExternalConnection(side1).connectTo(connectedObject2, side2);
			connectedObject2.getExternalConnection(side2).connectTo(connectedObject1, side1);
		}
		
		/// <summary>
		/// The constraint is applied only to object1's side1, after both links exist; object2's
		/// side2 gets no constraint from this call.
		/// </summary>
		public virtual void  connect(System.Object object1, int side1, System.Object object2, int side2, int constraint)
		{
			connect(object1, side1, object2, side2);
			constrain(object1, side1, constraint);
		}
		
		/// <summary>
		/// Runs the same checks as connect, but links only object1's side1; this method does not
		/// touch object2's connections.
		/// </summary>
		public virtual void  connectOneWay(System.Object object1, int side1, System.Object object2, int side2)
		{
			if (side1 == drasalix.helix.core.ExternalConnection.LEFT || side1 == drasalix.helix.core.ExternalConnection.RIGHT || side2 == drasalix.helix.core.ExternalConnection.LEFT || side2 == drasalix.helix.core.ExternalConnection.RIGHT)
			{
				if (side1 == drasalix.helix.core.ExternalConnection.TOP || side1 == drasalix.helix.core.ExternalConnection.BOTTOM || side2 == drasalix.helix.core.ExternalConnection.TOP || side2 == drasalix.helix.core.ExternalConnection.BOTTOM)
				{
					throw new drasalix.helix.HelixRuntimeException("Cannot mix horizontal and vertical connections");
				}
			}
			else if (side1 == drasalix.helix.core.ExternalConnection.TOP || side1 == drasalix.helix.core.ExternalConnection.BOTTOM || side2 == drasalix.helix.core.ExternalConnection.TOP || side2 == drasalix.helix.core.ExternalConnection.BOTTOM)
			{
				if (side1 == drasalix.helix.core.ExternalConnection.LEFT || side2 == drasalix.helix.core.ExternalConnection.RIGHT)
				{
					throw new drasalix.helix.HelixRuntimeException("Cannot mix horizontal and vertical connections");
				}
			}
			else
			{
				throw new drasalix.helix.HelixRuntimeException("Invalid connection side");
			}
			if (object1 == object2)
			{
				throw new HelixRuntimeException("Cannot connect object to itself");
			}
			drasalix.helix.core.ConnectedObject connectedObject1 = helix.getConnectedObject(object1);
			if (connectedObject1 == null)
			{
				throw new HelixRuntimeException("Object 1 is not in layout");
			}
			drasalix.helix.core.ConnectedObject connectedObject2 = helix.getConnectedObject(object2);
			if (connectedObject2 == null)
			{
				throw new HelixRuntimeException("Object 2 is not in layout");
			}
			connectedObject1.getExternalConnection(side1).connectTo(connectedObject2, side2);
		}
		
		/// <summary>
		/// Only side is checked, and then item's connection on that side is linked with a null
		/// target object and the same side.
		/// </summary>
		public virtual void  connectToBorder(System.Object item, int side)
		{
			if (side != drasalix.helix.core.ExternalConnection.LEFT && side != drasalix.helix.core.ExternalConnection.RIGHT && side != drasalix.helix.core.ExternalConnection.TOP && side != drasalix.helix.core.ExternalConnection.BOTTOM)
			{
				throw new drasalix.helix.HelixRuntimeException("Invalid connection side");
			}
			drasalix.helix.core.ConnectedObject connectedObject = helix.getConnectedObject(item);
			if (connectedObject == null)
			{
				throw new HelixRuntimeException("Object is not in layout");
			}
			connectedObject.getExternalConnection(side).connectTo(null, side);
		}
		
		/// <summary>
		/// Works like the overload above, but the null target is paired with connectToSide, which
		/// is passed on as given without a check.
		/// </summary>
		public virtual void  connectToBorder(System.Object item, int side, int connectToSide)
		{
			if (side != drasalix.helix.core.ExternalConnection.LEFT && side != drasalix.helix.core.ExternalConnection.RIGHT && side != drasalix.helix.core.ExternalConnection.TOP && side != drasalix.helix.core.ExternalConnection.BOTTOM)
			{
				throw new drasalix.helix.HelixRuntimeException("Invalid connection side");
			}
			drasalix.helix.core.ConnectedObject connectedObject = helix.getConnectedObject(item);
			if (connectedObject == null)
			{
				throw new HelixRuntimeException("Object is not in layout");
			}
			connectedObject.getExternalConnection(side).connectTo(null, connectToSide);
		}
		
		/// <summary>
		/// Neither connectionType nor constraint is checked here; both go straight to
		/// applyConstraint.
		/// </summary>
		public virtual void  constrain(System.Object item, int connectionType, int constraint)
		{
			drasalix.helix.core.ConnectedObject connectedObject = helix.getConnectedObject(item);
			if (connectedObject == null)
			{
				throw new HelixRuntimeException("Object is not in layout");
			}
			connectedObject.applyConstraint(connectionType, constraint);
		}
		
		/// <summary>
		/// Wraps the object in a HelixGroup and applies internal constraints first, then external
		/// constraints on the fringe.
		/// </summary>
		public virtual void  constrain(System.Object item, RapidLayoutConstraints constraints)
		{
			// The cast requires the builder's helix to be a HelixImplementation; any other Helix
			// makes it throw InvalidCastException before any constraint is applied.
			HelixGroup h = new HelixGroup((drasalix.helix.core.HelixImplementation) this.helix, item);
			this.helix.applyInternalConstraints(h, constraints);
			this.helix.applyExternalConstraintsFringe(h, constraints, Helix.FRINGE);
		}
		
		/// <summary>
		/// item may already be a ConnectedObject, and the composite cases depend on this: their
		/// recursive calls pass the resolved object, so the helix lookup happens only once per call
		/// from outside.
		/// </summary>
		public virtual void  fix(System.Object item, int connectionType, int length)
		{
			drasalix.helix.core.ConnectedObject connectedObject;
			if (item is drasalix.helix.core.ConnectedObject)
			{
				connectedObject = (drasalix.helix.core.ConnectedObject) item;
			}
			else
			{
				connectedObject = helix.getConnectedObject(item);
			}
			switch (connectionType)
			{
				
				// Each single connection gets a FIXED_LENGTH constraint carrying the given length.
				case drasalix.helix.core.ExternalConnection.LEFT: 
				case drasalix.helix.core.ExternalConnection.RIGHT: 
				case drasalix.helix.core.ExternalConnection.TOP: 
				case drasalix.helix.core.ExternalConnection.BOTTOM: 
				case drasalix.helix.core.InternalConnection.WIDTH: 
				case drasalix.helix.core.InternalConnection.HEIGHT: 
					connectedObject.applyConstraint(connectionType, RapidLayoutConstraint.FIXED_LENGTH, length);
					return ;
				
				// Composite types fan out to single sides, each receiving the same length.
				case drasalix.helix.core.ExternalConnection.HORIZONTAL: 
					fix(connectedObject, drasalix.helix.core.ExternalConnection.LEFT, length);
					fix(connectedObject, drasalix.helix.core.ExternalConnection.RIGHT, length);
					return ;
				
				case drasalix.helix.core.ExternalConnection.VERTICAL: 
					fix(connectedObject, drasalix.helix.core.ExternalConnection.TOP, length);
					fix(connectedObject, drasalix.helix.core.ExternalConnection.BOTTOM, length);
					return ;
				
				// Example: fix(x, FRINGE, 5) ends in four FIXED_LENGTH constraints of 5, one for
				// each outer side.
				case drasalix.helix.core.ExternalConnection.FRINGE: 
					fix(connectedObject, drasalix.helix.core.ExternalConnection.LEFT, length);
					fix(connectedObject, drasalix.helix.core.ExternalConnection.RIGHT, length);
					fix(connectedObject, drasalix.helix.core.ExternalConnection.TOP, length);
					fix(connectedObject, drasalix.helix.core.ExternalConnection.BOTTOM, length);
					return ;
				
				// SIZE covers the two internal connections, WIDTH and HEIGHT.
				case drasalix.helix.core.InternalConnection.SIZE: 
					fix(connectedObject, drasalix.helix.core.InternalConnection.WIDTH, length);
					fix(connectedObject, drasalix.helix.core.InternalConnection.HEIGHT, length);
					return ;
				
				// C# forbids duplicate case labels, so the ten constants above are distinct, and
				// any other value lands here.
				default: 
					throw new drasalix.helix.HelixRuntimeException("Invalid connection type");
				
			}
		}
		
		/// <summary>
		/// Accepts only WIDTH, HEIGHT and SIZE. An outer side, or HORIZONTAL, VERTICAL or FRINGE,
		/// reaches the default and throws, unlike in preferred and springAndMinimum.
		/// </summary>
		public virtual void  minimum(System.Object item, int connectionType)
		{
			drasalix.helix.core.ConnectedObject connectedObject;
			if (item is drasalix.helix.core.ConnectedObject)
			{
				connectedObject = (drasalix.helix.core.ConnectedObject) item;
			}
			else
			{
				connectedObject = helix.getConnectedObject(item);
			}
			switch (connectionType)
			{
				
				case drasalix.helix.core.InternalConnection.WIDTH: 
				case drasalix.helix.core.InternalConnection.HEIGHT: 
					// MINIMUM_LENGTH is applied with no length argument, unlike in fix.
					connectedObject.applyConstraint(connectionType, RapidLayoutConstraint.MINIMUM_LENGTH);
					return ;
				
				case drasalix.helix.core.InternalConnection.SIZE: 
					minimum(connectedObject, drasalix.helix.core.InternalConnection.WIDTH);
					minimum(connectedObject, drasalix.helix.core.InternalConnection.HEIGHT);
					return ;
				
				default: 
					throw new drasalix.helix.HelixRuntimeException("Invalid connection type");
				
			}
		}
		
		/// <summary>
		/// Takes every type fix accepts and applies PREFERRED_LENGTH without a length argument.
		/// </summary>
		public virtual void  preferred(System.Object item, int connectionType)
		{
			drasalix.helix.core.ConnectedObject connectedObject;
			if (item is drasalix.helix.core.ConnectedObject)
			{
				connectedObject = (drasalix.helix.core.ConnectedObject) item;
			}
			else
			{
				connectedObject = helix.getConnectedObject(item);
			}
			switch (connectionType)
			{
				
				case drasalix.helix.core.InternalConnection.WIDTH: 
				case drasalix.helix.core.InternalConnection.HEIGHT: 
					connectedObject.applyConstraint(connectionType, RapidLayoutConstraint.PREFERRED_LENGTH);
					return ;
				
				case drasalix.helix.core.InternalConnection.SIZE: 
					preferred(connectedObject, drasalix.helix.core.InternalConnection.WIDTH);
					preferred(connectedObject, drasalix.helix.core.InternalConnection.HEIGHT);
					return ;
				
				// Outer sides get the same PREFERRED_LENGTH constraint as width and height.
				case drasalix.helix.core.ExternalConnection.LEFT: 
				case drasalix.helix.core.ExternalConnection.RIGHT: 
				case drasalix.helix.core.ExternalConnection.TOP: 
				case drasalix.helix.core.ExternalConnection.BOTTOM: 
					connectedObject.applyConstraint(connectionType, RapidLayoutConstraint.PREFERRED_LENGTH);
					return ;
				
				case drasalix.helix.core.ExternalConnection.HORIZONTAL: 
					preferred(connectedObject, drasalix.helix.core.ExternalConnection.LEFT);
					preferred(connectedObject, drasalix.helix.core.ExternalConnection.RIGHT);
					return ;
				
				case drasalix.helix.core.ExternalConnection.VERTICAL: 
					preferred(connectedObject, drasalix.helix.core.ExternalConnection.TOP);
					preferred(connectedObject, drasalix.helix.core.ExternalConnection.BOTTOM);
					return ;
				
				case drasalix.helix.core.ExternalConnection.FRINGE: 
					preferred(connectedObject, drasalix.helix.core.ExternalConnection.LEFT);
					preferred(connectedObject, drasalix.helix.core.ExternalConnection.RIGHT);
					preferred(connectedObject, drasalix.helix.core.ExternalConnection.TOP);
					preferred(connectedObject, drasalix.helix.core.ExternalConnection.BOTTOM);
					return ;
				
				default: 
					throw new drasalix.helix.HelixRuntimeException("Invalid connection type");
				
			}
		}
		
		/// <summary>
		/// Passes flexibility to applyFlexibility rather than a constraint to applyConstraint; the
		/// accepted types and their expansion match fix.
		/// </summary>
		public virtual void  setFlexibility(System.Object item, int connectionType, int flexibility)
		{
			drasalix.helix.core.ConnectedObject connectedObject;
			if (item is drasalix.helix.core.ConnectedObject)
			{
				connectedObject = (drasalix.helix.core.ConnectedObject) item;
			}
			else
			{
				connectedObject = helix.getConnectedObject(item);
			}
			switch (connectionType)
			{
				
				case drasalix.helix.core.ExternalConnection.LEFT: 
				case drasalix.helix.core.ExternalConnection.RIGHT: 
				case drasalix.helix.core.ExternalConnection.TOP: 
				case drasalix.helix.core.ExternalConnection.BOTTOM: 
				case drasalix.helix.core.InternalConnection.WIDTH: 
				case drasalix.helix.core.InternalConnection.HEIGHT: 
					connectedObject.applyFlexibility(connectionType, flexibility);
					return ;
				
				// Composite types expand as in fix, and each single connection gets the same
				// flexibility value.
				case drasalix.helix.core.ExternalConnection.HORIZONTAL: 
					setFlexibility(connectedObject, drasalix.helix.core.ExternalConnection.LEFT, flexibility);
					setFlexibility(connectedObject, drasalix.helix.core.ExternalConnection.RIGHT, flexibility);
					return ;
				
				case drasalix.helix.core.ExternalConnection.VERTICAL: 
					setFlexibility(connectedObject, drasalix.helix.core.ExternalConnection.TOP, flexibility);
					setFlexibility(connectedObject, drasalix.helix.core.ExternalConnection.BOTTOM, flexibility);
					return ;
				
				case drasalix.helix.core.ExternalConnection.FRINGE: 
					setFlexibility(connectedObject, drasalix.helix.core.ExternalConnection.LEFT, flexibility);
					setFlexibility(connectedObject, drasalix.helix.core.ExternalConnection.RIGHT, flexibility);
					setFlexibility(connectedObject, drasalix.helix.core.ExternalConnection.TOP, flexibility);
					setFlexibility(connectedObject, drasalix.helix.core.ExternalConnection.BOTTOM, flexibility);
					return ;
				
				case drasalix.helix.core.InternalConnection.SIZE: 
					setFlexibility(connectedObject, drasalix.helix.core.InternalConnection.WIDTH, flexibility);
					setFlexibility(connectedObject, drasalix.helix.core.InternalConnection.HEIGHT, flexibility);
					return ;
				
				default: 
					throw new drasalix.helix.HelixRuntimeException("Invalid connection type");
				
			}
		}
		
		/// <summary>
		/// Applies SPRING_ONLY, the constraint chainHorizontal and chainVertical also use, to
		/// single or composite types.
		/// </summary>
		public virtual void  spring(System.Object item, int connectionType)
		{
			drasalix.helix.core.ConnectedObject connectedObject;
			if (item is drasalix.helix.core.ConnectedObject)
			{
				connectedObject = (drasalix.helix.core.ConnectedObject) item;
			}
			else
			{
				connectedObject = helix.getConnectedObject(item);
			}
			switch (connectionType)
			{
				
				case drasalix.helix.core.ExternalConnection.LEFT: 
				case drasalix.helix.core.ExternalConnection.RIGHT: 
				case drasalix.helix.core.ExternalConnection.TOP: 
				case drasalix.helix.core.ExternalConnection.BOTTOM: 
				case drasalix.helix.core.InternalConnection.WIDTH: 
				case drasalix.helix.core.InternalConnection.HEIGHT: 
					connectedObject.applyConstraint(connectionType, RapidLayoutConstraint.SPRING_ONLY);
					return ;
				
				case drasalix.helix.core.ExternalConnection.HORIZONTAL: 
					spring(connectedObject, drasalix.helix.core.ExternalConnection.LEFT);
					spring(connectedObject, drasalix.helix.core.ExternalConnection.RIGHT);
					return ;
				
				case drasalix.helix.core.ExternalConnection.VERTICAL: 
					spring(connectedObject, drasalix.helix.core.ExternalConnection.TOP);
					spring(connectedObject, drasalix.helix.core.ExternalConnection.BOTTOM);
					return ;
				
				case drasalix.helix.core.ExternalConnection.FRINGE: 
					spring(connectedObject, drasalix.helix.core.ExternalConnection.LEFT);
					spring(connectedObject, drasalix.helix.core.ExternalConnection.RIGHT);
					spring(connectedObject, drasalix.helix.core.ExternalConnection.TOP);
					spring(connectedObject, drasalix.helix.core.ExternalConnection.BOTTOM);
					return ;
				
				case drasalix.helix.core.InternalConnection.SIZE: 
					spring(connectedObject, drasalix.helix.core.InternalConnection.WIDTH);
					spring(connectedObject, drasalix.helix.core.InternalConnection.HEIGHT);
					return ;
				
				default: 
					throw new drasalix.helix.HelixRuntimeException("Invalid connection type");
				
			}
		}
		
		/// <summary>
		/// Combines a spring with an explicit length in a single SPRING_AND_FIXED_LENGTH constraint rather
		/// than applying two separate constraints.
		/// </summary>
		public virtual void  springAndFix(System.Object item, int connectionType, int length)
		{
			drasalix.helix.core.ConnectedObject connectedObject;
			if (item is drasalix.helix.core.ConnectedObject)
			{
				connectedObject = (drasalix.helix.core.ConnectedObject) item;
			}
			else
			{
				connectedObject = helix.getConnectedObject(item);
			}
			// Example: springAndFix(x, SIZE, 40) applies SPRING_AND_FIXED_LENGTH with 40 to both
			// WIDTH and HEIGHT.
			switch (connectionType)
			{
				
				case drasalix.helix.core.ExternalConnection.LEFT: 
				case drasalix.helix.core.ExternalConnection.RIGHT: 
				case drasalix.helix.core.ExternalConnection.TOP: 
				case drasalix.helix.core.ExternalConnection.BOTTOM: 
				case drasalix.helix.core.InternalConnection.WIDTH: 
				case drasalix.helix.core.InternalConnection.HEIGHT: 
					connectedObject.applyConstraint(connectionType, RapidLayoutConstraint.SPRING_AND_FIXED_LENGTH, length);
					return ;
				
				case drasalix.helix.core.ExternalConnection.HORIZONTAL: 
					springAndFix(connectedObject, drasalix.helix.core.ExternalConnection.LEFT, length);
					springAndFix(connectedObject, drasalix.helix.core.ExternalConnection.RIGHT, length);
					return ;
				
				case drasalix.helix.core.ExternalConnection.VERTICAL: 
					springAndFix(connectedObject, drasalix.helix.core.ExternalConnection.TOP, length);
					springAndFix(connectedObject, drasalix.helix.core.ExternalConnection.BOTTOM, length);
					return ;
				
				case drasalix.helix.core.ExternalConnection.FRINGE: 
					springAndFix(connectedObject, drasalix.helix.core.ExternalConnection.LEFT, length);
					springAndFix(connectedObject, drasalix.helix.core.ExternalConnection.RIGHT, length);
					springAndFix(connectedObject, drasalix.helix.core.ExternalConnection.TOP, length);
					springAndFix(connectedObject, drasalix.helix.core.ExternalConnection.BOTTOM, length);
					return ;
				
				case drasalix.helix.core.InternalConnection.SIZE: 
					springAndFix(connectedObject, drasalix.helix.core.InternalConnection.WIDTH, length);
					springAndFix(connectedObject, drasalix.helix.core.InternalConnection.HEIGHT, length);
					return ;
				
				default: 
					throw new drasalix.helix.HelixRuntimeException("Invalid connection type");
				
			}
		}
		
		/// <summary>
		/// Unlike minimum, this also accepts the outer sides and their composites, all with
		/// SPRING_AND_MINIMUM_LENGTH.
		/// </summary>
		public virtual void  springAndMinimum(System.Object item, int connectionType)
		{
			drasalix.helix.core.ConnectedObject connectedObject;
			if (item is drasalix.helix.core.ConnectedObject)
			{
				connectedObject = (drasalix.helix.core.ConnectedObject) item;
			}
			else
			{
				connectedObject = helix.getConnectedObject(item);
			}
			switch (connectionType)
			{
				
				case drasalix.helix.core.InternalConnection.WIDTH: 
				case drasalix.helix.core.InternalConnection.HEIGHT: 
					connectedObject.applyConstraint(connectionType, RapidLayoutConstraint.SPRING_AND_MINIMUM_LENGTH);
					return ;
				
				case drasalix.helix.core.InternalConnection.SIZE: 
					springAndMinimum(connectedObject, drasalix.helix.core.InternalConnection.WIDTH);
					springAndMinimum(connectedObject, drasalix.helix.core.InternalConnection.HEIGHT);
					return ;
				
				case drasalix.helix.core.ExternalConnection.LEFT: 
				case drasalix.helix.core.ExternalConnection.RIGHT: 
				case drasalix.helix.core.ExternalConnection.TOP: 
				case drasalix.helix.core.ExternalConnection.BOTTOM: 
					connectedObject.applyConstraint(connectionType, RapidLayoutConstraint.SPRING_AND_MINIMUM_LENGTH);
					return ;
				
				case drasalix.helix.core.ExternalConnection.HORIZONTAL: 
					springAndMinimum(connectedObject, drasalix.helix.core.ExternalConnection.LEFT);
					springAndMinimum(connectedObject, drasalix.helix.core.ExternalConnection.RIGHT);
					return ;
				
				case drasalix.helix.core.ExternalConnection.VERTICAL: 
					springAndMinimum(connectedObject, drasalix.helix.core.ExternalConnection.TOP);
					springAndMinimum(connectedObject, drasalix.helix.core.ExternalConnection.BOTTOM);
					return ;
				
				case drasalix.helix.core.ExternalConnection.FRINGE: 
					springAndMinimum(connectedObject, drasalix.helix.core.ExternalConnection.LEFT);
					springAndMinimum(connectedObject, drasalix.helix.core.ExternalConnection.RIGHT);
					springAndMinimum(connectedObject, drasalix.helix.core.ExternalConnection.TOP);
					springAndMinimum(connectedObject, drasalix.helix.core.ExternalConnection.BOTTOM);
					return ;
				
				default: 
					throw new drasalix.helix.HelixRuntimeException("Invalid connection type");
				
			}
		}
		
		/// <summary>
		/// Accepts the same types as preferred, with SPRING_AND_PREFERRED_LENGTH in place of
		/// PREFERRED_LENGTH.
		/// </summary>
		public virtual void  springAndPreferred(System.Object item, int connectionType)
		{
			drasalix.helix.core.ConnectedObject connectedObject;
			if (item is drasalix.helix.core.ConnectedObject)
			{
				connectedObject = (drasalix.helix.core.ConnectedObject) item;
			}
			else
			{
				connectedObject = helix.getConnectedObject(item);
			}
			switch (connectionType)
			{
				
				case drasalix.helix.core.InternalConnection.WIDTH: 
				case drasalix.helix.core.InternalConnection.HEIGHT: 
					connectedObject.applyConstraint(connectionType, RapidLayoutConstraint.SPRING_AND_PREFERRED_LENGTH);
					return ;
				
				case drasalix.helix.core.InternalConnection.SIZE: 
					springAndPreferred(connectedObject, drasalix.helix.core.InternalConnection.WIDTH);
					springAndPreferred(connectedObject, drasalix.helix.core.InternalConnection.HEIGHT);
					return ;
				
				case drasalix.helix.core.ExternalConnection.LEFT: 
				case drasalix.helix.core.ExternalConnection.RIGHT: 
				case drasalix.helix.core.ExternalConnection.TOP: 
				case drasalix.helix.core.ExternalConnection.BOTTOM: 
					connectedObject.applyConstraint(connectionType, RapidLayoutConstraint.SPRING_AND_PREFERRED_LENGTH);
					return ;
				
				case drasalix.helix.core.ExternalConnection.HORIZONTAL: 
					springAndPreferred(connectedObject, drasalix.helix.core.ExternalConnection.LEFT);
					springAndPreferred(connectedObject, drasalix.helix.core.ExternalConnection.RIGHT);
					return ;
				
				case drasalix.helix.core.ExternalConnection.VERTICAL: 
					springAndPreferred(connectedObject, drasalix.helix.core.ExternalConnection.TOP);
					springAndPreferred(connectedObject, drasalix.helix.core.ExternalConnection.BOTTOM);
					return ;
				
				case drasalix.helix.core.ExternalConnection.FRINGE: 
					springAndPreferred(connectedObject, drasalix.helix.core.ExternalConnection.LEFT);
					springAndPreferred(connectedObject, drasalix.helix.core.ExternalConnection.RIGHT);
					springAndPreferred(connectedObject, drasalix.helix.core.ExternalConnection.TOP);
					springAndPreferred(connectedObject, drasalix.helix.core.ExternalConnection.BOTTOM);
					return ;
				
				default: 
					throw new drasalix.helix.HelixRuntimeException("Invalid connection type");
				
			}
		}
	}
}
