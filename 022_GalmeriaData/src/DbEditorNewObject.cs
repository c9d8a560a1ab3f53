/*
 * Lets a user pick a database record for a property in a modal selection and turns the choice into
 * the property's new value. Both EditValue overloads resolve the real owner object and work out
 * the record type from either a wrapped IRefToDb or the property type. They then find the active
 * data source for that type and open its selection, optionally filtered by an owner method named
 * after the property. NewObject decides whether the result is a fresh instance or the existing
 * reference updated in place, and DbEditorExistObject switches it to reuse. On a cancelled
 * selection, a missing source or any exception, the incoming value comes back unchanged.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using Galmeria.Kit;
using System.Windows.Forms;
using Galmeria.Studio.Utils;
using Galmeria.Studio.Properties;
using Galmeria.Reflection;

namespace Galmeria.Data
{
    public class DbEditorNewObject : UITypeEditor, IModalEditor
    {
        /// <summary>
        /// Entry point for the property grid. Returns value unchanged when there is no context, no
        /// property descriptor, or neither an instance nor a provider.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context == null || ((context.Instance == null) && (provider == null)))
            {
                return value;
            }
            PropertyDescriptor pd = context.PropertyDescriptor;
            if (pd == null)
            {
                return value;
            }
            try
            {
                object owner = context.Instance;
                if (owner is ICustomTypeDescriptor)
                {
                    // Unwraps the custom descriptor and then the item wrapper, so the filter
                    // method is looked up on the underlying object rather than on the descriptor.
                    owner = (owner as ICustomTypeDescriptor).GetPropertyOwner(context.PropertyDescriptor);
                }
                if (owner is IItemObject)
                {
                    owner = (owner as IItemObject).Object;
                }
                IDataSource source = null;
                Type type = null;
                IRefToDb dbRef = null;
                if ((value != null) && (value is ObjectTypeDescriptor))
                {
                    dbRef = (value as ObjectTypeDescriptor).Object as IRefToDb;
                }
                // A wrapped IRefToDb selects its record type through the type of its EmptyDbRef;
                // otherwise the declared property type is used.
                if (dbRef != null)
                {
                    type = dbRef.EmptyDbRef.GetType();
                }
                else
                {
                    type = pd.PropertyType;
                }
                source = AddIn.GetActiveSource(type);
                if (source == null)
                {
                    return value;
                }
                IDataObject dataObject = null;
                // The filter is a public method on the owner named after the property, for example
                // CustomerFilter for a Customer property. It receives each candidate and must
                // return bool, since its result is cast.
                string methodName = pd.Name + "Filter";
                System.Reflection.MethodInfo mi = owner.GetType().GetMethod(methodName);
                if (mi != null)
                {
                    dataObject = source.UserSelect(type, (object filetredObj) => { return (bool)mi.Invoke(owner, new object[] {filetredObj }); }, -1);
                }
                else
                {
                    dataObject = source.UserSelect(type, -1);
                }
                // Null from the selection means nothing was picked, so the property keeps its
                // value.
                if (dataObject == null)
                {
                    return value;
                }
                // Loaded with true before the branch; the IRefToDb branch does not use this
                // result.
                IDbIdProvider idProvider = dataObject.LoadValue(true) as IDbIdProvider;
                if (dbRef != null)
                {
                    if (!(dbRef is IDbIdProvider))
                    {
                        // Thrown into the catch below, which logs it and returns the original
                        // value.
                        throw new Exception("value isn't IDbIdProvider");
                    }
                    // In reuse mode, the existing reference is updated in place and returned as
                    // the same instance. Otherwise a new instance of the same runtime type is
                    // built, which needs a public parameterless constructor.
                    if (!NewObject())
                    {
                        (dbRef as IDbIdProvider).DbId = dataObject.Id;
                        return dbRef;
                    }
                    IDbIdProvider newIdProvider = System.Activator.CreateInstance(dbRef.GetType()) as IDbIdProvider;
                    newIdProvider.DbId = dataObject.Id;
                    return newIdProvider;
                }
                if (idProvider != null)
                {
                    idProvider.DbId = dataObject.Id;
                }
                // The final value comes from LoadValue called with the NewObject flag, after the
                // id was set on the object loaded with true.
                return dataObject.LoadValue(NewObject());
            }
            catch (Exception ex)
            {
                // Any failure is logged and swallowed, so the caller keeps the old value.
                Studio.Utils.ExceptionLogger.Log(ex);
            }
            return value;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal makes the property grid show a button that calls EditValue instead of opening
            // a drop-down.
            return UITypeEditorEditStyle.Modal;
        }

        protected virtual bool NewObject()
        {
            return true;
        }


        /// <summary>
        /// Follows the same flow as the grid overload, for callers that hold a descriptor pair
        /// instead of a context. In addition, it reads the current DbId from the wrapped value and
        /// passes it to the selection.
        /// </summary>
        public object EditValue(ICustomTypeDescriptor customTypeDescriptor, PropertyDescriptor propertyDescriptor, object value)
        {
            if (customTypeDescriptor == null || propertyDescriptor == null)
            {
                return value;
            }
            try
            {
                object owner = customTypeDescriptor;
                if (owner is ICustomTypeDescriptor)
                {
                    owner = (owner as ICustomTypeDescriptor).GetPropertyOwner(propertyDescriptor);
                }
                if (owner is IItemObject)
                {
                    owner = (owner as IItemObject).Object;
                }
                IDataSource source = null;
                Type type = null;
                IRefToDb dbRef = null;
                int id = -1;
                if ((value != null) && (value is ObjectTypeDescriptor))
                {
                    object target = (value as ObjectTypeDescriptor).Object;
                    dbRef = target as IRefToDb;
                    if (target is IDbIdProvider)
                    {
                        id = (target as IDbIdProvider).DbId;
                    }
                }
                if (dbRef != null)
                {
                    type = dbRef.EmptyDbRef.GetType();
                }
                else
                {
                    type = propertyDescriptor.PropertyType;
                }
                source = AddIn.GetActiveSource(type);
                if (source == null)
                {
                    return value;
                }
                IDataObject dataObject = null;
                string methodName = propertyDescriptor.Name + "Filter";
                System.Reflection.MethodInfo mi = owner.GetType().GetMethod(methodName);
                if (mi != null)
                {
                    dataObject = source.UserSelect(type, (object filetredObj) => { return (bool)mi.Invoke(owner, new object[] { filetredObj }); }, -1);
                }
                else if (id >= 0)
                {
                    // The current id is passed only when the owner has no filter method; a filter
                    // takes precedence over it.
                    dataObject = source.UserSelect(type, id);
                }
                else
                {
                    dataObject = source.UserSelect(type, -1);
                }
                if (dataObject == null)
                {
                    return value;
                }
                IDbIdProvider idProvider = dataObject.LoadValue(true) as IDbIdProvider;
                if (dbRef != null)
                {
                    if (!(dbRef is IDbIdProvider))
                    {
                        throw new Exception("value isn't IDbIdProvider");
                    }
                    if (!NewObject())
                    {
                        (dbRef as IDbIdProvider).DbId = dataObject.Id;
                        return dbRef;
                    }
                    IDbIdProvider newIdProvider = System.Activator.CreateInstance(dbRef.GetType()) as IDbIdProvider;
                    newIdProvider.DbId = dataObject.Id;
                    return newIdProvider;
                }
                if (idProvider != null)
                {
                    idProvider.DbId = dataObject.Id;
                }
                return dataObject.LoadValue(NewObject());
            }
            catch (Exception ex)
            {
                Studio.Utils.ExceptionLogger.Log(ex);
            }
            return value;
        }
    }

    public class DbEditorExistObject : DbEditorNewObject
    {
        /// <summary>
        /// Reuse mode: an existing reference keeps its instance and gets a new DbId, and LoadValue
        /// is called with false.
        /// </summary>
        protected override bool NewObject()
        {
            return false;
        }
    }
}
