using System;

namespace Drasalix.RapidLayout.Converter {

    /// <summary>
    /// Lets the forms designer write aligner properties into generated code as constructor calls.
    /// </summary>
    internal class AlignerTypeConverter : System.ComponentModel.ExpandableObjectConverter {

        public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Type destinationType) {
            // Returning true here is what makes the designer call ConvertTo with
            // InstanceDescriptor.
            if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor)) {
                /* Can convert to a descriptor for our alignment member */
                return true;
            }

            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type destinationType) {
            // If we are passed a VerticalAigner and our destination is an InstanceDescriptor
            if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) &&
                value is VerticalAligner) {

                VerticalAligner verticalAligner = (VerticalAligner)value;

                //Create an InstanceDescriptor using our VerticalAligner alignment constructor.
                System.Reflection.ConstructorInfo c = typeof(VerticalAligner).GetConstructor(
                    new System.Type[] { typeof(VerticalAlignment) }
                );

                // If the constructor taking one argument is ever removed, this check fails and the
                // base converter is used instead.
                if (c != null) {
                    return new System.ComponentModel.Design.Serialization.InstanceDescriptor(c,
                        new object[] { verticalAligner.Alignment }, false
                    );
                }
            }


            // If we are passed a HorizontalAigner and our destination is an InstanceDescriptor
            if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) &&
                value is HorizontalAligner) {

                HorizontalAligner horizontalAligner = (HorizontalAligner)value;

                //Create an InstanceDescriptor using our HorizontalAligner alignment constructor.
                System.Reflection.ConstructorInfo c = typeof(HorizontalAligner).GetConstructor(
                    new System.Type[] { typeof(HorizontalAlignment) }
                );

                if (c != null) {
                    return new System.ComponentModel.Design.Serialization.InstanceDescriptor(c,
                        new object[] { horizontalAligner.Alignment }, false
                    );
                }
            }

            // If we are passed an AlignerControl and our destination is an InstanceDescriptor
            if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) &&
                value is AlignerControl) {
                //Create an InstanceDescriptor using our AlignerControl default constructor.
                System.Reflection.ConstructorInfo c = typeof(AlignerControl).GetConstructor(new System.Type[] { });

                if (c != null) {
                    return new System.ComponentModel.Design.Serialization.InstanceDescriptor(c, new object[] { }, false);
                }
            }

            // If we are here, then value is null or unsupported, so we should
            // just call to our base.
            return base.ConvertTo(context, culture, value, destinationType);
        }    
    }
}
