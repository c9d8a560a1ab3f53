/*
 * Provides a modal editor that lets the user pick the row a parent field points to. Both EditValue
 * overloads, the property grid one and the IModalEditor one, call Select. Select finds the data
 * object that owns the property, looks up its parent field by property name, and asks that
 * object's database to let the user choose a row of the related type. Whenever a step cannot go
 * on, the value comes back unchanged.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Galmeria.Kit;
using Galmeria.Reflection;

namespace Galmeria.Data
{
    /// <summary>
    /// Editor of a parent field: the user picks the parent row from the field's related table
    /// of the object's own database; cancelling keeps the value.
    /// </summary>
    public class DataBaseParentEditor : UITypeEditor, IModalEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            return Select(context.Instance, context.PropertyDescriptor, value);
        }

        public object EditValue(ICustomTypeDescriptor customTypeDescriptor, PropertyDescriptor propertyDescriptor, object value)
        {
            return Select(customTypeDescriptor, propertyDescriptor, value);
        }

        private static object Select(object instance, PropertyDescriptor propertyDescriptor, object value)
        {
            var descriptor = instance as ICustomTypeDescriptor;
            // A wrapper descriptor that is not itself a data object is replaced by the real owner
            // of the property.
            if (descriptor != null && !(instance is IDataObject))
                instance = descriptor.GetPropertyOwner(propertyDescriptor);
            var owner = instance as IDataObject;
            if (owner == null)
                return value;
            // The field is looked up by the property's name among the type's parent fields. A
            // property that is not a parent field returns its value unchanged.
            var field = owner.DataType.DataFieldsParent[propertyDescriptor.Name] as DataFieldParent;
            if (field == null || field.RelationType == null)
                return value;
            var current = value as IDataObject;
            // The current parent's id is passed so the dialog can start on it; with no current
            // parent, -1 is passed.
            var selected = owner.DataSource.UserSelect(field.RelationType.Type, current != null ? current.Id : -1);
            // UserSelect gives null when the dialog is cancelled, and in that case the old value
            // is kept.
            return selected ?? value;
        }
    }
}
