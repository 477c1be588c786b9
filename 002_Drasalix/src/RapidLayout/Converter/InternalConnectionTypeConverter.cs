/*
 * Lets designer code serialization turn an InternalConnection into an InstanceDescriptor, so
 * generated code rebuilds it through a constructor overload that matches its state. ConvertTo
 * hands the connection to GetConstructor, which picks the overload from the constraint, the drag
 * lock and whether flexibility differs from the helix default. When no descriptor comes back,
 * conversion falls through to the expandable-object base behaviour.
 */
using System;
using System.Reflection;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;

namespace Drasalix.RapidLayout.Converter
{
    internal class InternalConnectionTypeConverter : ExpandableObjectConverter
    {
        /// <summary>
        /// Reporting InstanceDescriptor support is what makes code serialization call ConvertTo
        /// below; every other target type is left to the base converter.
        /// </summary>
        public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }
        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor) && value is InternalConnection)
            {
                InternalConnection internalConnection = (InternalConnection)value;
                Object constructor = GetConstructor(internalConnection);
                // Null means either the needed public overload was not found or no branch matched,
                // and the base conversion then handles the value.
                if (constructor != null)
                {
                    return constructor;
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
        /// <summary>
        /// Each property that differs from its default adds an argument: fixed-length constraints
        /// always pass Length, a locked drag lock appends DragLock.Locked, and a non-default
        /// flexibility appends the flexibility value.
        /// </summary>
        private Object GetConstructor(InternalConnection connection)
        {
            if ((connection.Constraint == Constraint.FixedLength || connection.Constraint == Constraint.SpringAndFixedLength))
            {
                if (connection.DragLock == DragLock.Unlocked && connection.Flexibility == drasalix.helix.core.Connection.DEFAULT_FLEXIBILITY)     //Prefered Connection
                {
                    // Unlocked with default flexibility needs only constraint and length; for
                    // example, FixedLength with Length 40 emits new
                    // InternalConnection(FixedLength, 40).
                    ConstructorInfo constructorInfo = typeof(InternalConnection).GetConstructor(new Type[]{typeof(Constraint),typeof(int)});
                    if (constructorInfo != null)
                        return new InstanceDescriptor(constructorInfo, new object[] {connection.Constraint, connection.Length});
                }
                else if (connection.DragLock == DragLock.Locked && connection.Flexibility == drasalix.helix.core.Connection.DEFAULT_FLEXIBILITY)     //Fixed Connection
                {
                    // Locked with default flexibility uses the three-argument overload, passing
                    // DragLock.Locked explicitly.
                    ConstructorInfo constructorInfo = typeof(InternalConnection).GetConstructor(new Type[]{typeof(Constraint),typeof(int),typeof(DragLock)});
                    if (constructorInfo != null)
                        return new InstanceDescriptor(constructorInfo, new object[] {connection.Constraint, connection.Length, DragLock.Locked});
                }
                else if (connection.DragLock == DragLock.Unlocked && connection.Flexibility != drasalix.helix.core.Connection.DEFAULT_FLEXIBILITY)     //Weird - prefered  connection, but could be spring
                {
                    // Unlocked but with a custom flexibility uses the (Constraint, int, int)
                    // overload, with length before flexibility.
                    ConstructorInfo constructorInfo = typeof(InternalConnection).GetConstructor(new Type[]{typeof(Constraint),typeof(int), typeof(int)});
                    if (constructorInfo != null)
                        return new InstanceDescriptor(constructorInfo, new object[] {connection.Constraint, connection.Length, connection.Flexibility});
                }
                else
                {
                    if (connection.DragLock == DragLock.Locked && connection.Flexibility != drasalix.helix.core.Connection.DEFAULT_FLEXIBILITY)      //Weird - spring locked connection
                    {
                        // Locked and custom flexibility together need the four-argument overload.
                        ConstructorInfo constructorInfo = typeof(InternalConnection).GetConstructor(new Type[]{typeof(Constraint),typeof(int), typeof(int), typeof(DragLock)});
                        if (constructorInfo != null)
                            return new InstanceDescriptor(constructorInfo, new object[] {connection.Constraint, connection.Length, connection.Flexibility, DragLock.Locked});
                    }
                }
            }
            else       //Spring
            {
                if (connection.Flexibility == drasalix.helix.core.Connection.DEFAULT_FLEXIBILITY)
                {
                    // A spring with default flexibility is rebuilt from its constraint alone.
                    ConstructorInfo constructorInfo = typeof(InternalConnection).GetConstructor(new Type[] { typeof(Constraint) });
                    if (constructorInfo != null)
                        return new InstanceDescriptor(constructorInfo, new object[] { connection.Constraint });
                }
                else
                {
                    // The same three-argument overload as the flexible fixed case, but the length
                    // is written as 0 instead of Length; for example, flexibility 7 emits new
                    // InternalConnection(constraint, 0, 7).
                    ConstructorInfo constructorInfo = typeof(InternalConnection).GetConstructor(new Type[]{typeof(Constraint),typeof(int), typeof(int)});
                    if (constructorInfo != null)
                        return new InstanceDescriptor(constructorInfo, new object[] {connection.Constraint, 0, connection.Flexibility});
                }
            }
            // Reached when the chosen overload is absent or, for fixed-length constraints, the
            // drag lock is neither Locked nor Unlocked.
            return null;
        }
    }
}
