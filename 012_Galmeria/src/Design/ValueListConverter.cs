using System;
using System.Collections;
using System.Collections.Generic;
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
            if (context == null || context.Instance == null || context.PropertyDescriptor == null)
                return new StandardValuesCollection(new ArrayList());
            var descriptor = context.Instance as ICustomTypeDescriptor;
            bool multiple = descriptor != null && descriptor.GetPropertyOwner(null) is IList;
            return new StandardValuesCollection(multiple ? GetValuesOnMultiple(context) : GetValues(context));
        }

        /// <summary>
        /// The choices for one edited object: its property named after the edited one plus "Values".
        /// </summary>
        protected virtual List<T> GetValues(ITypeDescriptorContext context)
        {
            var values = new List<T>();
            object owner = context.Instance;
            var descriptor = owner as ICustomTypeDescriptor;
            if (descriptor != null)
                owner = descriptor.GetPropertyOwner(context.PropertyDescriptor) ?? owner;
            var valuesProperty = owner.GetType().GetProperty(context.PropertyDescriptor.Name + "Values");
            var list = valuesProperty == null ? null : valuesProperty.GetValue(owner, null) as IEnumerable;
            if (list != null)
            {
                foreach (object value in list)
                    if (value is T)
                        values.Add((T)value);
            }
            return values;
        }

        /// <summary>The choices when several objects are edited together.</summary>
        protected virtual List<T> GetValuesOnMultiple(ITypeDescriptorContext context)
        {
            return GetValues(context);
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
