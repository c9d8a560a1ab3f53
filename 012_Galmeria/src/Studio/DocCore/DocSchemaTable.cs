/*
 * Builds a categorized tree node that mirrors a table type's public properties as
 * DocSchemaTableField children. Build walks TableType, turns each property marked with one of the
 * given attribute types into a field, and expands reference-typed properties into nested fields.
 * Setting TableAttribute fills Text, Image and Category, which Name and the tree display then
 * read. TableType must be set before Build, and DocSubPatternAttribute entries on the type feed
 * SubPatternAttributes and HasSubstructure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galmeria.Studio.Tree;
using Galmeria.Studio.Reflection;
using System.Reflection;
using Galmeria.Studio.DocCore;
using Galmeria.Reflection;
using Galmeria.Platform;

namespace Galmeria.Studio.DocCore
{
    public class DocSchemaTable : ItemComposite
    {
        /// <summary>
        /// The order matters: for each property, the first type in this list that the property
        /// carries decides its attribute.
        /// </summary>
        List<Type> _fieldAttributes;

        public DocSchemaTable()
        {
            IsCategorized = true;
            Image = Images.Type;
        }

        public void Build(List<Type> fieldAttributes)
        {
            _fieldAttributes = fieldAttributes;

            // Holds the types already expanded on the current branch. The root TableType is not
            // added, so a property of type TableType is expanded one level before the guard stops
            // it.
            List<Type> buildedTypes = new List<Type>();

            Build(TableType, this, buildedTypes);

            DocSubPatternAttribute[] subPatternAttributes = (DocSubPatternAttribute[])TableType.GetCustomAttributes(typeof(DocSubPatternAttribute), false);
            // When the type has none, _subPatternAttributes keeps whatever value it had, which is
            // null on a first Build.
            if (subPatternAttributes.Length > 0)
            {
                _subPatternAttributes = new List<DocSubPatternAttribute>(subPatternAttributes);
            }
        }

        void Build(Type type, IItemComposite parent, List<Type> buildedTypes)
        {
            PropertyInfo[] properties = type.GetProperties();

            foreach (PropertyInfo property in properties)
            {
                foreach (Type attributeType in _fieldAttributes)
                {
                    // Inherited attributes count here (true), unlike the sub-pattern lookup in
                    // Build, which passes false.
                    object[] arrAttributes = property.GetCustomAttributes(attributeType, true);
                    if (arrAttributes.Length == 0) continue;

                    // Each field gets its own copy of the list, so sibling properties do not block
                    // each other's types; only ancestors do. A first attribute that is not an
                    // ItemAttribute becomes null and makes BuildField throw.
                    BuildField(property, arrAttributes[0] as ItemAttribute, parent, new List<Type>(buildedTypes));
                    // This stops after the first matching attribute type, so a property is never
                    // added twice.
                    break;
                }
            }
        }

        void BuildField(PropertyInfo info, ItemAttribute attribute, IItemComposite parent, List<Type> buildedTypes)
        {
            if (attribute == null)
                throw new Exception("Wrong field attribute");

            DocSchemaTableField field = new DocSchemaTableField(attribute, info);

            parent.Children.Add(field);

            Type type = info.PropertyType;

            // Value-typed properties become leaf fields; only reference types are expanded
            // further.
            if (type.IsValueType) return;

            // This guards against cycles. For example, if A has a property of type B and B has one
            // of type A, the walk expands A then B, then stops at the second B.
            if (buildedTypes.Contains(type)) return;

            buildedTypes.Add(type);
            Build(type, field, new List<Type>(buildedTypes));
        }

        public Type TableType { get; set; }

        DocSchemaTableAttribute _tableAttribute;
        public DocSchemaTableAttribute TableAttribute
        {
            get
            {
                return _tableAttribute;
            }
            // A null value leaves Text, Image and Category as they were. A non-enum Icon sets
            // Image to null through the as cast.
            set
            {
                _tableAttribute = value;

                if (_tableAttribute != null)
                {
                    this.Text = ResourceExtractor.ExtractString(_tableAttribute.Text);

                    if (_tableAttribute.Icon != null)
                    {
                        this.Image = _tableAttribute.Icon as Enum;
                    }

                    this.Category = ResourceExtractor.ExtractString(_tableAttribute.Category);
                }
            }
        }

        public override string Name
        {
            get
            {
                // Without a table attribute the name is empty. If the attribute's name extracts to
                // null or empty, the type name is used instead.
                if (TableAttribute == null) return string.Empty;

                if (string.IsNullOrEmpty(ResourceExtractor.ExtractString(TableAttribute.Name)))
                    return TableType.Name;

                return ResourceExtractor.ExtractString(TableAttribute.Name);
            }
        }

        public DocSchemaTableField GetTableField(string part)
        {
            return GetTableField(part, this);
        }

        /// <summary>
        /// This is a depth-first, pre-order search that returns the first field, this node or
        /// below, whose PathName equals part exactly.
        /// </summary>
        private DocSchemaTableField GetTableField(string part, IItemComposite composite)
        {
            DocSchemaTableField field = composite as DocSchemaTableField;
            if (field != null && field.PathName == part)
                return field;

            foreach (IItem item in composite.Children)
            {
                field = GetTableField(part, item as IItemComposite);
                if (field != null) return field;
            }
            return null;
        }

        public bool HasSubstructure
        {
            get
            {
                // This is true only after Build found at least one DocSubPatternAttribute on
                // TableType.
                if (SubPatternAttributes == null) return false;

                if (SubPatternAttributes.Count == 0) return false;

                return true;
            }
        }

        List<DocSubPatternAttribute> _subPatternAttributes;
        public List<DocSubPatternAttribute> SubPatternAttributes
        {
            get
            {
                return _subPatternAttributes;
            }
        }
    }
}
