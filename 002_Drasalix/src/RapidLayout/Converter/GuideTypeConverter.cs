/*
 * Design-time converter for guides. It lets a serializer rebuild a `VerticalGuide` or
 * `HorizontalGuide` as a call to its parameterless constructor by returning an
 * `InstanceDescriptor`. The descriptor is marked incomplete, so the serializer still writes the
 * guide's properties after construction. Every other conversion, and any guide type without a
 * parameterless constructor, falls through to `ExpandableObjectConverter`, which also makes the
 * guide expandable in a property grid.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Globalization;
using System.Drawing.Design;
using System.ComponentModel.Design.Serialization;
using System.Reflection;

using Drasalix.RapidLayout;


namespace Drasalix.RapidLayout.Converter
{
    class GuideTypeConverter : ExpandableObjectConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor)) return true;
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor) && value is VerticalGuide)
            {
                VerticalGuide guide = (VerticalGuide)value;

                ConstructorInfo constructorInfo = typeof(VerticalGuide).GetConstructor(new Type[0]);

                if (constructorInfo != null)
                {
                    // Passing `false` means the descriptor does not fully describe the instance,
                    // so the remaining properties are serialized separately.
                    return new InstanceDescriptor(constructorInfo, new object[0], false);
                }
            }
            if (destinationType == typeof(InstanceDescriptor) && value is HorizontalGuide)
            {
                HorizontalGuide guide = (HorizontalGuide)value;

                ConstructorInfo constructorInfo = typeof(HorizontalGuide).GetConstructor(new Type[0]);

                if (constructorInfo != null)
                {
                    return new InstanceDescriptor(constructorInfo, new object[0], false);
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
