/*
 * Runs a modal rename dialog for a property and, when a new name is confirmed, calls the owner's
 * method named "Rename" plus the property name with the old and new values. The dialog text comes
 * from an optional property named after the edited one plus "RenameDescription", or else from a
 * caption quoting the current value. Cancelling returns the old value, and a non-IItemObject owner
 * gives null.
 */
using System;
using System.ComponentModel;
using Galmeria.Design;
using Galmeria.Kit;
using Galmeria.Reflection;
using Galmeria.Utils;
using System.Reflection;
using System.Windows;
using Galmeria.Studio.Reflection;
using Galmeria.Studio.DocCore;
using Galmeria.Studio.Tree;

namespace Galmeria.Studio.DocCore
{
    public class RenameEditor : IModalEditor
    {
        public object EditValue(ICustomTypeDescriptor customTypeDescriptor, PropertyDescriptor propertyDescriptor, object value)
        {
            // A null value becomes an empty string, so the ToString and Format calls below have
            // something to work with.
            if (value == null) value = string.Empty;

            IItemObject itemObject = customTypeDescriptor.GetPropertyOwner(propertyDescriptor) as IItemObject;

            if (itemObject == null) return null;

            object obj = itemObject.Object;

            string description;

            string descriptionPropName = propertyDescriptor.Name + "RenameDescription";

            PropertyInfo info = obj.GetType().GetProperty(descriptionPropName);

            if (info != null)
            {
                // The property is read with no index arguments, so it must be a non-indexed
                // property.
                description = info.GetValue(obj, null).ToString();
            }
            else
            {
                description = string.Format("для \"{0}\"", value);
            }

            string resultValue;

            bool result = DocCoreUtils.DocCoreUIService.ShowRenameForm(value.ToString(), description, out resultValue);

            // When the dialog is cancelled, the value is returned unchanged and no rename method
            // is called.
            if (!result) return value;

            if (resultValue != null)
            {
                string methodName = "Rename" + propertyDescriptor.Name;

                MethodInfo method = obj.GetType().GetMethod(methodName);

                if (method == null)
                {
                    throw new Exception(string.Format("Couldn't find '{0}' method!", methodName));
                }

                // The old value goes first and the new name second, so the rename method must take
                // exactly two parameters in that order.
                method.Invoke(obj, new object[] { value, resultValue });

                return resultValue;
            }

            return value;
        }
    }
}
