/*
 * Edits an integer id property by letting the user pick a data object of the property's data type
 * in the active data source, then returns that object's Id. The two EditValue entry points follow
 * the same path, one starting from a type descriptor context and one from a descriptor pair. Each
 * resolves the property owner, gets the data type, and picks through a custom selector or the
 * source's UserSelect. The chosen object is then applied with LoadObject to the owner or, for a
 * multi-selection, to every item in the owner list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using Galmeria.Data.Forms;
using Galmeria.Kit;
using Galmeria.Reflection;
using Galmeria.Studio.Utils;
using Galmeria.Utils;

namespace Galmeria.Data.UI
{
    public class DbIdEditorModal : DbIdEditorBase, IModalEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// Returns null when the user picks nothing, and the unchanged value when no data type or
        /// active source is found or an exception is logged. Otherwise it returns the selected
        /// object's Id.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            try
            {
                object instance = context.Instance;
                if (instance is ICustomTypeDescriptor)
                    instance = (instance as ICustomTypeDescriptor).GetPropertyOwner(context.PropertyDescriptor);

                IList instanceAsList = instance as IList;

                Type dataType = GetObjectType(instance, instanceAsList, context.PropertyDescriptor);

                if (dataType == null)
                    return value;

                IDataSource dataSource = AddIn.GetActiveSource(dataType);
                if (dataSource == null)
                    return value;

                DataObjectSelector selector = GetSelector(context.Instance as ICustomTypeDescriptor,
                                                          context.PropertyDescriptor);

                IDataObject dataObject;
                if (selector == null)
                {
                    // A current value that is a non-negative int is passed to UserSelect; anything
                    // else, such as a negative or non-int value, passes -1.
                    if (value is Int32 && (int) value >= 0)
                        dataObject = dataSource.UserSelect(dataType, (int) value);
                    else
                        dataObject = dataSource.UserSelect(dataType, -1);
                }
                else
                    dataObject = selector.Invoke();

                if (dataObject == null)
                    return null;

                // When the owner is a list, each of its items is loaded from the chosen object, so
                // every selected object receives it.
                if (instanceAsList != null)
                    foreach (object item in instanceAsList)
                        LoadObject(EditorHelper.GetObject(item), dataObject);
                else
                    LoadObject(EditorHelper.GetObject(instance), dataObject);

                return dataObject.Id;
            }
            catch (Exception e)
            {
                ExceptionLogger.Log(e);
            }

            return value;
        }

        /// <summary>
        /// Used by DbIdEditorButtonHandler. It differs from the context overload only in taking the
        /// owner and selector from the given descriptor instead of context.Instance.
        /// </summary>
        public object EditValue(ICustomTypeDescriptor customTypeDescriptor, PropertyDescriptor propertyDescriptor,
                                object value)
        {
            try
            {
                object instance = customTypeDescriptor.GetPropertyOwner(propertyDescriptor);

                IList instanceAsList = instance as IList;

                Type dataType = GetObjectType(instance, instanceAsList, propertyDescriptor);

                if (dataType == null)
                    return value;

                IDataSource dataSource = AddIn.GetActiveSource(dataType);
                if (dataSource == null)
                    return value;

                DataObjectSelector selector = GetSelector(customTypeDescriptor, propertyDescriptor);

                IDataObject dataObject;
                if (selector == null)
                {
                    // The same preselection rule as the context overload applies: only a
                    // non-negative int is passed on, otherwise -1.
                    if (value is Int32 && (int) value >= 0)
                        dataObject = dataSource.UserSelect(dataType, (int) value);
                    else
                        dataObject = dataSource.UserSelect(dataType, -1);
                }
                else
                    dataObject = selector.Invoke();

                if (dataObject == null)
                    return null;

                if (instanceAsList != null)
                    foreach (object item in instanceAsList)
                        LoadObject(EditorHelper.GetObject(item), dataObject);
                else
                    LoadObject(EditorHelper.GetObject(instance), dataObject);

                return dataObject.Id;
            }
            catch (Exception e)
            {
                ExceptionLogger.Log(e);
            }

            return value;
        }
    }
}
