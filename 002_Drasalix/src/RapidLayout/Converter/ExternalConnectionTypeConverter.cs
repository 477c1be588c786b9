/*
 * Turns an ExternalConnection into an InstanceDescriptor so that a designer serializer can write
 * it out as a constructor call. ConvertTo checks whether the connection is attached to a component
 * and passes it to one of two lookup methods. Each method picks one of ExternalConnection's public
 * constructors from the connection's constraint, drag lock and flexibility, finds it by
 * reflection, and packs the connection's values as its arguments. If no branch fits, or no
 * constructor with that signature exists, the lookup returns null and conversion falls back to the
 * base converter.
 */
namespace Drasalix.RapidLayout.Converter
{
	using System;
	using System.ComponentModel;
	using System.ComponentModel.Design.Serialization;
	using System.Reflection;
	using System.Globalization;

	internal class ExternalConnectionTypeConverter : ExpandableObjectConverter
	{
		/// <summary>
		/// Reporting InstanceDescriptor support is what lets code-generating serializers ask
		/// ConvertTo for a constructor call; every other destination is left to the
		/// expandable-object base behaviour.
		/// </summary>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(InstanceDescriptor))
			{
				return true;
			}

			return base.CanConvertTo(context, destinationType);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			// Values that are not an ExternalConnection, and destinations other than
			// InstanceDescriptor, go straight to the base conversion.
			if (destinationType == typeof(InstanceDescriptor) && value is ExternalConnection)
			{
				ExternalConnection connection = (ExternalConnection)value;
				object ret = null;

				// A null Component selects the constructor family without a Component parameter;
				// otherwise the two families take the same arguments in the same order.
				if (connection.Component == null)
				{
					ret = GetNoControlConstructor(connection);

					if (ret != null)
					{
						return ret;
					}
				}
				else
				{
					ret = GetControlConstructor(connection);

					if (ret != null)
					{
						return ret;
					}
				}
			}
			
			// Also reached when a lookup method returns null, which leaves the result to the base
			// converter.
			return base.ConvertTo(context, culture, value, destinationType);
		}

		/// <summary>
		/// Builds the descriptor for a connection attached to a component, with Component as the
		/// first argument. Only the FixedLength and SpringAndFixedLength branches pass the
		/// connection's Length, and Flexibility is passed only when it differs from
		/// Connection.DEFAULT_FLEXIBILITY. For example, a FixedLength, Unlocked connection of
		/// length 10 at default flexibility becomes new ExternalConnection(component, FixedLength,
		/// side, 10).
		/// </summary>
		private object GetControlConstructor(ExternalConnection connection)
		{
			// The four branches cover every combination of locked or not locked with stretchy or
			// not stretchy, assuming DragLock has only the values Locked and Unlocked. Each
			// combination picks the shortest constructor that can rebuild the connection, so
			// default values never show up in generated code.
			if ((connection.Constraint == Constraint.FixedLength || connection.Constraint == Constraint.SpringAndFixedLength))
			{
				if (connection.DragLock == DragLock.Unlocked && connection.Flexibility == drasalix.helix.core.Connection.DEFAULT_FLEXIBILITY)
				{
					// GetConstructor matches exact parameter types, so if no public constructor
					// has this signature it returns null and the method ends by returning null.
					ConstructorInfo ci = typeof(ExternalConnection).GetConstructor
						(new Type[]{typeof(System.ComponentModel.Component), typeof(Constraint), typeof(Side), typeof(int)});

					if (ci != null)
					{
						return new InstanceDescriptor(ci, new object[]{connection.Component, connection.Constraint, connection.Side, connection.Length});
					}
				}
				else if (connection.DragLock == DragLock.Locked && connection.Flexibility == drasalix.helix.core.Connection.DEFAULT_FLEXIBILITY)
				{
					ConstructorInfo ci = typeof(ExternalConnection).GetConstructor
						(new Type[]{typeof(System.ComponentModel.Component), typeof(Constraint), typeof(Side), typeof(int), typeof(DragLock)});

					if (ci != null)
					{
						// DragLock.Locked is passed as a constant; the branch condition guarantees
						// it equals connection.DragLock.
						return new InstanceDescriptor(ci, new object[]{connection.Component, connection.Constraint, connection.Side, connection.Length, DragLock.Locked});
					}
				}
				else if (connection.DragLock == DragLock.Unlocked && connection.Flexibility != drasalix.helix.core.Connection.DEFAULT_FLEXIBILITY)
				{
					// The two int parameters are positional: Length comes first and Flexibility
					// second, and swapping them would rebuild the connection with the values
					// reversed.
					ConstructorInfo ci = typeof(ExternalConnection).GetConstructor
						(new Type[]{typeof(System.ComponentModel.Component), typeof(Constraint), typeof(Side), typeof(int), typeof(int)});

					if (ci != null)
					{
						return new InstanceDescriptor(ci, new object[]{connection.Component, connection.Constraint, connection.Side, connection.Length, connection.Flexibility});
					}
				}
				else if (connection.DragLock == DragLock.Locked && connection.Flexibility != drasalix.helix.core.Connection.DEFAULT_FLEXIBILITY)
				{
					ConstructorInfo ci = typeof(ExternalConnection).GetConstructor
						(new Type[]{typeof(System.ComponentModel.Component), typeof(Constraint), typeof(Side), typeof(int), typeof(int), typeof(DragLock)});

					if (ci != null)
					{
						return new InstanceDescriptor(ci,
							new object[]{connection.Component, connection.Constraint, connection.Side, connection.Length, connection.Flexibility, DragLock.Locked});
					}
				}
			}
			else
			{
				// Outside the length-bearing constraints DragLock is not consulted, and neither
				// constructor chosen here takes one.
				if (connection.Flexibility == drasalix.helix.core.Connection.DEFAULT_FLEXIBILITY)
				{
					ConstructorInfo ci = typeof(ExternalConnection).GetConstructor
						(new Type[]{typeof(System.ComponentModel.Component), typeof(Constraint), typeof(Side)});

					if (ci != null)
					{
						return new InstanceDescriptor(ci, new object[]{connection.Component, connection.Constraint, connection.Side});
					}
				}
				else
				{
					ConstructorInfo ci = typeof(ExternalConnection).GetConstructor
						(new Type[]{typeof(System.ComponentModel.Component), typeof(Constraint), typeof(Side), typeof(int), typeof(int)});

					if (ci != null)
					{
						// When the constraint carries no length, the length is written as 0 instead of
						// the connection's Length, and only a non-stretchy flexibility is passed.
						return new InstanceDescriptor(ci, new object[]{connection.Component, connection.Constraint, connection.Side, 0, connection.Flexibility});
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Makes the same choice as GetControlConstructor for a connection with no Component. Each
		/// argument list is the component-bearing one without its first entry.
		/// </summary>
		private object GetNoControlConstructor(ExternalConnection connection)
		{
			if ((connection.Constraint == Constraint.FixedLength || connection.Constraint == Constraint.SpringAndFixedLength))
			{
				if (connection.DragLock == DragLock.Unlocked && connection.Flexibility == drasalix.helix.core.Connection.DEFAULT_FLEXIBILITY)
				{
					ConstructorInfo ci = typeof(ExternalConnection).GetConstructor
						(new Type[]{typeof(Constraint), typeof(Side), typeof(int)});

					if (ci != null)
					{
						return new InstanceDescriptor(ci, new object[]{connection.Constraint, connection.Side, connection.Length});
					}
				}
				else if (connection.DragLock == DragLock.Locked && connection.Flexibility == drasalix.helix.core.Connection.DEFAULT_FLEXIBILITY)
				{
					ConstructorInfo ci = typeof(ExternalConnection).GetConstructor
						(new Type[]{typeof(Constraint), typeof(Side), typeof(int), typeof(DragLock)});

					if (ci != null)
					{
						return new InstanceDescriptor(ci, new object[]{connection.Constraint, connection.Side, connection.Length, DragLock.Locked});
					}
				}
				else if (connection.DragLock == DragLock.Unlocked && connection.Flexibility != drasalix.helix.core.Connection.DEFAULT_FLEXIBILITY)
				{
					ConstructorInfo ci = typeof(ExternalConnection).GetConstructor
						(new Type[]{typeof(Constraint), typeof(Side), typeof(int), typeof(int)});

					if (ci != null)
					{
						return new InstanceDescriptor(ci, new object[]{connection.Constraint, connection.Side, connection.Length, connection.Flexibility});
					}
				}
				else if (connection.DragLock == DragLock.Locked && connection.Flexibility != drasalix.helix.core.Connection.DEFAULT_FLEXIBILITY)
				{
					ConstructorInfo ci = typeof(ExternalConnection).GetConstructor
						(new Type[]{typeof(Constraint), typeof(Side), typeof(int), typeof(int), typeof(DragLock)});

					if (ci != null)
					{
						return new InstanceDescriptor(ci,
							new object[]{connection.Constraint, connection.Side, connection.Length, connection.Flexibility, DragLock.Locked});
					}
				}
			}
			else
			{
				if (connection.Flexibility == drasalix.helix.core.Connection.DEFAULT_FLEXIBILITY)
				{
					ConstructorInfo ci = typeof(ExternalConnection).GetConstructor
						(new Type[]{typeof(Constraint), typeof(Side)});

					if (ci != null)
					{
						return new InstanceDescriptor(ci, new object[]{connection.Constraint, connection.Side});
					}
				}
				else
				{
					ConstructorInfo ci = typeof(ExternalConnection).GetConstructor
						(new Type[]{typeof(Constraint), typeof(Side), typeof(int), typeof(int)});

					if (ci != null)
					{
						// As in the component-bearing case, 0 is written in the length position so
						// that the (Constraint, Side, int, int) constructor can carry the
						// flexibility.
						return new InstanceDescriptor(ci, new object[]{connection.Constraint, connection.Side, 0, connection.Flexibility});
					}
				}
			}

			return null;
		}
	}
}
