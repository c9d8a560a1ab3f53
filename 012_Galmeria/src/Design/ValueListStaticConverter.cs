using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace Galmeria.Design
{
    /// <summary>
    /// A ValueListConverter whose choices come from a static property of TOwner named after the
    /// edited one plus "Values" (StyleName - StyleNameValues).
    /// </summary>
    public class ValueListStaticConverter<T, TOwner> : ValueListConverter<T>
    {
        protected override List<T> GetValues(ITypeDescriptorContext context)
        {
            var values = new List<T>();
            var valuesProperty = typeof(TOwner).GetProperty(context.PropertyDescriptor.Name + "Values");
            var list = valuesProperty == null ? null : valuesProperty.GetValue(null, null) as IEnumerable;
            if (list != null)
            {
                foreach (object value in list)
                    if (value is T)
                        values.Add((T)value);
            }
            return values;
        }
    }
}
