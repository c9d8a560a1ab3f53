using System;
using System.Collections.Generic;
using System.ComponentModel;
using Galmeria.Studio.Tree;

namespace Galmeria.Reflection
{
    /// <summary>
    /// Puts a toolbar button for the marked property on the property grid. Clicking it creates a
    /// HandlerType (a PropPageButtonHandler), hands it the property and object descriptors and
    /// runs it.
    /// </summary>
    public class PropPageButtonAttribute : ItemAttribute
    {
        public Type HandlerType { get; set; }

        /// <summary>
        /// True when the grid shows objects of one class only and that class has properties
        /// carrying this attribute.
        /// </summary>
        public static bool IsSameType(object selectedItem)
        {
            var descriptor = selectedItem as ICustomTypeDescriptor;
            if (descriptor == null)
                return false;
            List<object> objects = ObjectTypeDescriptor.GetEditedObjects(descriptor);
            if (objects.Count == 0)
                return false;
            Type type = objects[0].GetType();
            foreach (object obj in objects)
            {
                if (obj == null || obj.GetType() != type)
                    return false;
            }
            foreach (var property in type.GetProperties())
            {
                if (property.IsDefined(typeof(PropPageButtonAttribute), true))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// One toolbar button per shown property carrying this attribute.
        /// </summary>
        public static List<ContextMenuCommandItem> GetToolStripItems(object selectedItem)
        {
            var items = new List<ContextMenuCommandItem>();
            var descriptor = selectedItem as ICustomTypeDescriptor;
            if (descriptor == null)
                return items;
            foreach (PropertyDescriptor property in descriptor.GetProperties())
            {
                var attribute = property.Attributes[typeof(PropPageButtonAttribute)] as PropPageButtonAttribute;
                if (attribute == null || attribute.HandlerType == null)
                    continue;
                var propertyDescriptor = property;
                var item = new ContextMenuCommandItem(string.IsNullOrEmpty(attribute.Text as string) ? property.DisplayName : ResourceExtractor.ExtractString(attribute.Text), attribute.Icon as Enum);
                item.CommandType = ContextMenuCommandItemType.Button;
                item.ClickDelegate = eventArgs =>
                {
                    var handler = (PropPageButtonHandler)Activator.CreateInstance(attribute.HandlerType);
                    handler.PropDesc = propertyDescriptor;
                    handler.ObjDesc = descriptor;
                    handler.OnClick(null);
                };
                items.Add(item);
            }
            return items;
        }
    }
}
