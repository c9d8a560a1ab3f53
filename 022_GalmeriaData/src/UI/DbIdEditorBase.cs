/*
 * A base class for property-grid editors of database id properties, which finds helpers on the
 * edited object by naming convention. For a property named X it looks for a public method
 * XDataObjectSelector and a public property XType on the owner. When several objects are edited
 * together, the first element of the list is used. LoadObject loads a data object into a target
 * while keeping the target's DbId.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Reflection;
using Galmeria.Data.Forms;
using Galmeria.Kit;
using Galmeria.Reflection;


namespace Galmeria.Data.UI
{
    public abstract class DbIdEditorBase : UITypeEditor
    {
        protected DataObjectSelector GetSelector(ICustomTypeDescriptor typeDescriptor, PropertyDescriptor propertyDescriptor)
        {
            object obj = typeDescriptor.GetPropertyOwner(propertyDescriptor);
            IList list = obj as IList;
            // For example, a property Material needs a parameterless public method
            // MaterialDataObjectSelector, and without one the result is null. The method is
            // invoked each time the selector runs, and a result that is not an IDataObject becomes
            // null.
            string methodName = propertyDescriptor.Name + "DataObjectSelector";
            object inst = obj.GetObject();
            if(list!=null) inst = list[0].GetObject();
            MethodInfo selector = inst.GetType().GetMethod(methodName);
            if (selector == null) return null;
            
            return new DataObjectSelector(delegate()
                    {
                            return selector.Invoke(inst, new object[]{}) as IDataObject;
                    });
        }

        protected virtual Type GetObjectType(object obj, IList list, PropertyDescriptor propertyDescriptor)
        {
            Type result = null;

            // A property such as MaterialType supplies the type. With several edited objects,
            // every other ObjectTypeDescriptor must give the same Type, or null is returned to
            // signal that there is no common type.
            string methodName = propertyDescriptor.Name + "Type";
            object inst = obj.GetObject();
            if (list != null) inst = list[0].GetObject();
            PropertyInfo probertyInfo = inst.GetType().GetProperty(methodName);
            if (probertyInfo != null)
            {
                result = probertyInfo.GetValue(inst, null) as Type;
                if (list != null)
                    for (int i = 1; i < list.Count; i++)
                    {
                        ObjectTypeDescriptor ctd = list[i] as ObjectTypeDescriptor;
                        if (ctd != null && result != (Type)probertyInfo.GetValue(ctd.ItemObject.Object, null)) return null;
                    }
                return result;
            }

            // Without such a property, the type falls back to that of the owner's wrapped object;
            // for a list, the first element's wrapped object decides.
            if (obj is ICustomTypeDescriptor)
                obj = (obj as ICustomTypeDescriptor).GetPropertyOwner(propertyDescriptor);
            if (obj is IItemObject)
            {
                obj = (obj as IItemObject).Object;
                result = obj.GetType();
            }

            if (list != null) result = (list[0] as ObjectTypeDescriptor).ItemObject.Object.GetType();
            return result;
        }

        /// <summary>
        /// The target's DbId is read before LoadObject and written back after it, so 42 stays 42
        /// whatever the load assigns. Objects without IDbIdProvider are loaded as they are.
        /// </summary>
        protected void LoadObject(object obj, IDataObject dataObj)
        {
            IDbIdProvider idProvider = obj as IDbIdProvider;
            int id = -1;
            if (idProvider != null)
                id = idProvider.DbId;
            dataObj.LoadObject(obj, false);
            if (idProvider != null)
                idProvider.DbId = id;
        }

    }
}
