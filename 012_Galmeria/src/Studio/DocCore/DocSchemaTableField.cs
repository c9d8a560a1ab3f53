using System;
using System.Collections;
using System.Reflection;
using Galmeria.Reflection;
using Galmeria.Studio.Tree;

namespace Galmeria.Studio.DocCore
{
    /// <summary>
    /// A field of a schema table: one property of the table class, or of the object a parent field
    /// leads to. Its mask name (PathName) is its text, prefixed with the parent fields' names, as
    /// in "Parent.Child".
    /// </summary>
    public class DocSchemaTableField : ItemComposite, IMaskField
    {
        protected DocSchemaTableField()
        {
        }

        public DocSchemaTableField(ItemAttribute attribute, PropertyInfo propertyInfo)
        {
            Attribute = attribute;
            PropertyInfo = propertyInfo;
            Name = propertyInfo.Name;
            Text = ResourceExtractor.ExtractString(attribute.Text);
            if (string.IsNullOrEmpty(Text))
                Text = propertyInfo.Name;
            Category = ResourceExtractor.ExtractString(attribute.Category);
            Description = ResourceExtractor.ExtractString(attribute.Description);
            Image = attribute.Icon as Enum;
        }

        public ItemAttribute Attribute { get; private set; }

        public PropertyInfo PropertyInfo { get; private set; }

        public virtual string PathName
        {
            get
            {
                var parentField = Parent as DocSchemaTableField;
                return parentField == null ? Text : parentField.PathName + "." + Text;
            }
        }

        public string Suffix
        {
            get { return ">"; }
        }

        public string Prefix
        {
            get { return "<"; }
        }

        /// <summary>
        /// True when the property holds a list, whose elements can be walked one by one.
        /// </summary>
        public bool HazSubList
        {
            get { return PropertyInfo != null && PropertyInfo.PropertyType != typeof(string) && typeof(IEnumerable).IsAssignableFrom(PropertyInfo.PropertyType); }
        }

        /// <summary>
        /// Reads the field from an object of the table class, going through the parent fields
        /// first; null when a step gives null or the object is of another class.
        /// </summary>
        public virtual object GetValue(object obj)
        {
            var parentField = Parent as DocSchemaTableField;
            object owner = parentField == null ? obj : parentField.GetValue(obj);
            if (owner == null || !PropertyInfo.DeclaringType.IsInstanceOfType(owner))
                return null;
            return PropertyInfo.GetValue(owner, null);
        }
    }
}
