/*
 * Builds by reflection the item type the property grid shows for a class. BuildProperties walks
 * the class's public properties: a [SubProperty] member gets a hidden reference property whose own
 * item type is built recursively, and the resulting properties are flattened into the owner's
 * list. Each other member carrying a PropertyAttribute becomes a ReflectionItemProperty, or a
 * collection variant, configured by Setup from that attribute. An optional getSubPropertyValue
 * delegate is passed down each level so that nested item types use the runtime class of the held
 * values. ReflectionItemPropertyReference hands the held value back as an item object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using Galmeria.Studio.Tree;

namespace Galmeria.Reflection
{
    /// <summary>
    /// The item type of a class as the property grid shows it: one item property per public
    /// property carrying PropertyAttribute, set up from that attribute. A [SubProperty] member
    /// contributes the properties of the object it holds, read through a reference property.
    /// </summary>
    public class ReflectionItemType : ItemComposite, IItemType
    {
        private readonly Type _type;
        /// <summary>
        /// Flat list of the grid's properties: this class's own ones plus every sub-property's,
        /// while Children holds only own properties and the hidden references.
        /// </summary>
        private readonly List<IItemProperty> _itemProperties = new List<IItemProperty>();

        public ReflectionItemType(Type type)
        {
            _type = type;
            if (type != null)
            {
                Name = type.FullName;
                Text = type.Name;
            }
        }

        public Type Type
        {
            get { return _type; }
        }

        public List<IItemProperty> ItemPropertes
        {
            get { return _itemProperties; }
        }

        public object Editor { get; set; }

        public TypeConverter TypeConverter { get; set; }

        public object CreateInstance()
        {
            return Activator.CreateInstance(_type);
        }

        public bool IsTypeAssignableFrom(Type type)
        {
            // A null type yields false instead of throwing.
            return _type != null && _type.IsAssignableFrom(type);
        }

        /// <summary>
        /// getSubPropertyValue gives the value a sub-property holds, so its properties are taken
        /// from the value's class rather than the declared one; without it the declared class is
        /// used.
        /// </summary>
        public void BuildProperties(GetSubPropertyValue getSubPropertyValue)
        {
            // Cleared first so that calling BuildProperties again does not duplicate entries in
            // this list.
            _itemProperties.Clear();
            if (_type == null)
                return;

            foreach (PropertyInfo info in _type.GetProperties())
            {
                // Indexers are skipped because they cannot be read without index arguments.
                if (info.GetIndexParameters().Length > 0)
                    continue;

                // This check runs before the PropertyAttribute lookup, so a member carrying both
                // attributes is expanded into its parts and never shown as a property itself.
                var subAttribute = (SubPropertyAttribute)Attribute.GetCustomAttribute(info, typeof(SubPropertyAttribute), true);
                if (subAttribute != null)
                {
                    AddSubProperties(info, subAttribute, getSubPropertyValue);
                    continue;
                }

                var attribute = GetPropertyAttribute(info);
                if (attribute == null)
                    continue;

                // Any IList type other than string, for example an array or List<int>, gets the
                // collection property, which also receives the attribute.
                ReflectionItemProperty property = IsCollection(info.PropertyType)
                    ? new ReflectionItemPropertyCollection(info, attribute)
                    : new ReflectionItemProperty(info);
                Setup(property, info, attribute);
                Children.Add(property);
                _itemProperties.Add(property);
            }
        }

        private void AddSubProperties(PropertyInfo info, SubPropertyAttribute attribute, GetSubPropertyValue getSubPropertyValue)
        {
            Type subType = info.PropertyType;
            if (getSubPropertyValue != null)
            {
                // A null held value drops the sub-property and all of its parts. A non-null value
                // supplies its runtime class, so a member declared as a base class but holding a
                // derived one shows the derived class's properties.
                object value = getSubPropertyValue(info);
                if (value == null)
                    return;
                subType = value.GetType();
            }

            var subItemType = new ReflectionItemType(subType);
            var reference = new ReflectionItemPropertyReference(info, true, subItemType);
            // The reference stays hidden; only the flattened properties of the held object appear
            // in the grid.
            reference.Visible = false;
            Children.Add(reference);
            reference.Children.Add(subItemType);
            // The nested delegate first reads this member's value through the outer delegate, then
            // reads the sub-member from it, so chains such as A.B.C resolve level by level. A null
            // outer delegate stays null, so every deeper level uses declared classes.
            subItemType.BuildProperties(getSubPropertyValue == null ? (GetSubPropertyValue)null : subInfo =>
            {
                var owner = getSubPropertyValue(info);
                return owner == null ? null : subInfo.GetValue(owner, null);
            });
            foreach (IItemProperty property in subItemType.ItemPropertes)
            {
                // IsReadOnly on the sub-property forces every flattened property read-only; when
                // false, each property keeps its own setting.
                if (attribute.IsReadOnly)
                    property.IsReadOnly = true;
                _itemProperties.Add(property);
            }
        }

        /// <summary>
        /// A member may carry [Property] together with a derived attribute (a data field's);
        /// [Property] itself is the one that describes it to the grid.
        /// </summary>
        private static PropertyAttribute GetPropertyAttribute(PropertyInfo info)
        {
            var attributes = (PropertyAttribute[])Attribute.GetCustomAttributes(info, typeof(PropertyAttribute), true);
            foreach (PropertyAttribute attribute in attributes)
            {
                if (attribute.GetType() == typeof(PropertyAttribute))
                    return attribute;
            }
            // Without an exact [Property], the first derived attribute found is used; with none at
            // all the member is ignored.
            return attributes.Length > 0 ? attributes[0] : null;
        }

        private static bool IsCollection(Type type)
        {
            return type != typeof(string) && typeof(IList).IsAssignableFrom(type);
        }

        private static void Setup(ReflectionItemProperty property, PropertyInfo info, PropertyAttribute attribute)
        {
            string text = attribute.Text == null ? null : ResourceExtractor.ExtractString(attribute.Text);
            // Falls back to the member name when the attribute gives no text or the resource
            // lookup returns an empty string.
            property.Text = string.IsNullOrEmpty(text) ? info.Name : text;
            if (attribute.Category != null)
                property.Category = ResourceExtractor.ExtractString(attribute.Category);
            if (attribute.Description != null)
                property.Description = ResourceExtractor.ExtractString(attribute.Description);
            if (attribute.Tab != null)
                property.Tab = ResourceExtractor.ExtractString(attribute.Tab);
            // An icon that is not an enum value leaves the image null.
            property.Image = attribute.Icon as Enum;
            property.Visible = attribute.Visible;
            property.Application = attribute.Application;
            property.ExceptApplication = attribute.ExceptApplication;
            property.IsReadOnly = attribute.ReadOnly;
            // EditorType takes precedence over Editor when both are set.
            property.EditorType = attribute.EditorType ?? attribute.Editor;
            if (attribute.TypeConverter != null)
                property.TypeConverter = (TypeConverter)Activator.CreateInstance(attribute.TypeConverter);
            property.IsEditableInGroup = attribute.IsEditableInGroup;
            property.DynamicPropertyText = attribute.DynamicPropertyText;
            property.DynamicPropertyCategory = attribute.DynamicPropertyCategory;
            property.DynamicCategoryProp = attribute.DynamicCategoryProp;
            property.DynamicReadOnly = attribute.DynamicReadOnly;
            property.DynamicReadOnlyProp = attribute.DynamicReadOnlyProp;
            property.HasResetMenuItem = attribute.HasResetMenuItem;
            if (attribute.PropertyImageProviderType != null)
                property.PropertyImageProvider = (IPropertyImageProvider)Activator.CreateInstance(attribute.PropertyImageProviderType);
        }
    }

    /// <summary>
    /// A property whose value is shown through its own item type; with SubProperty its
    /// properties appear among the owner's, read from the object it holds.
    /// </summary>
    class ReflectionItemPropertyReference : ReflectionItemProperty, IItemPropertyReference
    {
        private readonly IItemType _referenceType;

        public ReflectionItemPropertyReference(PropertyInfo propInfo, bool subProperty, IItemType referenceType)
            : base(propInfo)
        {
            SubProperty = subProperty;
            _referenceType = referenceType;
        }

        public bool SubProperty { get; private set; }

        public IItemType ReferenceType
        {
            get { return _referenceType; }
        }

        /// <summary>
        /// The held object, as an item object.
        /// </summary>
        public override object GetValue(IItemObject owner)
        {
            object value = base.GetValue(owner);
            // A value that is already an item object is returned unchanged; any other value is
            // wrapped in a new ReflectionItemObject on each call, and wrappers compare equal by
            // the wrapped object.
            return value == null ? null : value as IItemObject ?? new ReflectionItemObject(value);
        }
    }
}
