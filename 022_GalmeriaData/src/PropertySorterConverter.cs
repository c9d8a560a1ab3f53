using System;
using System.ComponentModel;
using System.Linq;
using Galmeria.Reflection;

namespace Galmeria.Data
{
    /// <summary>
    /// Shows an object's properties in the order their PropertyOrder attributes give; properties
    /// without one follow in their own order.
    /// </summary>
    public class PropertySorterConverter : ExpandableObjectConverter
    {
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            // Returning true makes a property grid ask GetProperties, so the order below applies.
            return true;
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            var properties = TypeDescriptor.GetProperties(value, attributes);
            var ordered = properties.Cast<PropertyDescriptor>()
                .Select((property, index) => new { property, index })
                .OrderBy(p =>
                {
                    var order = p.property.Attributes[typeof(PropertyOrderAttribute)] as PropertyOrderAttribute;
                    // Properties without the attribute sort last, and ThenBy keeps their original
                    // order. For example, orders 2, none, 1 come out as 1, 2, none.
                    return order != null ? order.Order : int.MaxValue;
                })
                .ThenBy(p => p.index)
                .Select(p => p.property.Name)
                .ToArray();
            return properties.Sort(ordered);
        }
    }
}
