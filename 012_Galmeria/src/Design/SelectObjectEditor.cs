/*
 * Resolves the object that really owns an edited property and lets it choose the new value by
 * calling its public parameterless method named "Select" plus the property name. An owner that is
 * a non-empty list is resolved through its first element. An IItemObject is unwrapped to its
 * Object. Any other owner is used directly. The method's return value becomes the edited value,
 * and null is returned when no owner can be found.
 */
namespace Galmeria.Design
{
    using Galmeria.Kit;
    using Galmeria.Reflection;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Reflection;

    public class SelectObjectEditor : IModalEditor
    {
        public object EditValue(ICustomTypeDescriptor customTypeDescriptor, PropertyDescriptor propertyDescriptor, object value)
        {
            object selected;
            string methodName = "Select" + propertyDescriptor.Name;
            object propertyOwner = null;
            object owner = customTypeDescriptor.GetPropertyOwner(propertyDescriptor);
            // An empty list fails this test and goes to the else branch, where it is itself used
            // as the owner.
            if ((owner is IList) && ((owner as IList).Count > 0))
            {
                // Only the first element is used, and only when it is an ObjectTypeDescriptor;
                // otherwise propertyOwner stays null and the method returns null.
                ObjectTypeDescriptor descriptor = (owner as IList)[0] as ObjectTypeDescriptor;
                if (descriptor != null)
                {
                    propertyOwner = descriptor.Object;
                }
            }
            else
            {
                IItemObject itemObject = owner as IItemObject;
                if (itemObject == null)
                {
                    propertyOwner = owner;
                }
                else
                {
                    propertyOwner = itemObject.Object;
                }
            }
            if (propertyOwner == null)
            {
                return null;
            }
            // GetMethod finds public methods only, and the Invoke below passes no arguments, so
            // the matching method must take no parameters.
            MethodInfo method = propertyOwner.GetType().GetMethod(methodName);
            if (method == null)
            {
                throw new Exception(string.Format("Couldn't find '{0}' method!", methodName));
            }
            object result = method.Invoke(propertyOwner, new object[0]);
            if (result != null)
            {
                selected = result;
            }
            else
            {
                selected = null;
            }
            return selected;
        }
    }
}
