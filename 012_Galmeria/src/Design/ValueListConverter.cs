using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;

namespace Galmeria.Design
{
    /// <summary>
    /// Offers a property's choices as a drop-down: the owner object lists them in a property
    /// named after the edited one plus "Values" (DocumentColumn - DocumentColumnValues).
    /// Conversions are those of T; any typed value is accepted.
    /// </summary>
    public class ValueListConverter<T> : TypeConverter
    {
        private readonly TypeConverter _converter = TypeDescriptor.GetConverter(typeof(T));

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            var values = new ArrayList();
            if (context != null && context.Instance != null && context.PropertyDescriptor != null)
            {
                object owner = context.Instance;
                var descriptor = owner as ICustomTypeDescriptor;
                if (descriptor != null)
                    owner = descriptor.GetPropertyOwner(context.PropertyDescriptor) ?? owner;
                var valuesProperty = owner.GetType().GetProperty(context.PropertyDescriptor.Name + "Values");
                var list = valuesProperty == null ? null : valuesProperty.GetValue(owner, null) as IEnumerable;
                if (list != null)
                {
                    foreach (object value in list)
                        values.Add(value);
                }
            }
            return new StandardValuesCollection(values);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return _converter.CanConvertFrom(context, sourceType) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            return _converter.ConvertFrom(context, culture, value);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return _converter.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            return _converter.ConvertTo(context, culture, value, destinationType);
        }
    }
}
