using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using Galmeria.Reflection;

namespace Galmeria.Data
{
    /// <summary>
    /// Editor of a list of linked rows (list and children fields): a new entry is a row the user
    /// picks from the field's related table of the object's own database.
    /// </summary>
    public class DataCollectionEditor : CollectionEditor
    {
        public DataCollectionEditor() : base(typeof(List<IDataObject>))
        {
        }

        protected override Type CreateCollectionItemType()
        {
            return typeof(IDataObject);
        }

        protected override object CreateInstance(Type itemType)
        {
            var owner = GetOwner(Context);
            if (owner == null)
                return null;
            var field = owner.DataType.DataFields[Context.PropertyDescriptor.Name] as DataFieldRelation;
            if (field == null || field.RelationType == null)
                return null;
            return owner.DataSource.UserSelect(field.RelationType.Type, -1);
        }

        private static IDataObject GetOwner(ITypeDescriptorContext context)
        {
            if (context == null)
                return null;
            var instance = context.Instance;
            var descriptor = instance as ICustomTypeDescriptor;
            if (descriptor != null && !(instance is IDataObject))
                instance = descriptor.GetPropertyOwner(context.PropertyDescriptor);
            return instance as IDataObject;
        }
    }
}
