/*
 * Lets design-time serialization write a Connections value as a call to its parameterless
 * constructor, while the value still expands in property grids. Conversion to InstanceDescriptor
 * is accepted in every context. Other targets and non-Connections values go to
 * ExpandableObjectConverter.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Reflection;
using System.Globalization;
using Drasalix.RapidLayout;

namespace Drasalix.RapidLayout.Converter
{
    class ConnectionsTypeConverter : ExpandableObjectConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor)) return true;

            return base.CanConvertTo(context, destinationType);

        }
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor))
            {
                if (value is Connections)
                {
                    Connections o = (Connections)value;
                    // Looks up the public parameterless constructor; if none exists, control falls
                    // through to the base conversion.
                    ConstructorInfo ci = typeof(Connections).GetConstructor(new Type[] { });
                    if (ci != null)
                    {
                        object[] values = new object[0];
                        // Passing false marks the descriptor incomplete, so the serializer writes
                        // the object's properties separately after construction.
                        return new InstanceDescriptor(ci, values, false);
                    }
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
