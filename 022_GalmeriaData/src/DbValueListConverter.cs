/*
 * Supplies property-grid drop-down values for a property by using reflection to read companion
 * members on the edited object, named after the property plus Table, Field and Filter. GetValues
 * resolves the edited object from an IItemObject, from an ObjectTypeDescriptor wrapping one, or,
 * for multiple selection, from the first edited object. It then collects the field's distinct
 * values from the matching objects of the table in the active data source and sorts them. The
 * three lookup methods are virtual, so subclasses can change where the table, field and filter
 * come from.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using Galmeria.Reflection;
using Galmeria.Studio;
using Galmeria.Studio.Utils;
using Galmeria.Design;

namespace Galmeria.Data
{
    public class DbValueListConverter<T> : ValueListConverter<T>
    {
        protected virtual Type GetTableType(object inst, string propertyName)
        {
            string tableExpr = propertyName + "Table";
            PropertyInfo prf = inst.GetType().GetProperty(tableExpr);
            return prf == null ? null : prf.GetValue(inst, null) as Type;
        }

        protected virtual string GetFieldName(object inst, string propertyName)
        {
            string tableExpr = propertyName + "Field";
            PropertyInfo prf = inst.GetType().GetProperty(tableExpr);
            return prf == null ? string.Empty : prf.GetValue(inst, null) as string;
        }

        protected virtual MethodInfo GetFilterMethod(object inst, string propertyName)
        {
            string methodName = propertyName + "Filter";
            return inst.GetType().GetMethod(methodName);
        }

        protected override List<T> GetValues(ITypeDescriptorContext context)
        {
            IItemObject itemObject = context.Instance as IItemObject;
            ObjectTypeDescriptor objectTypeDescriptor = context.Instance as ObjectTypeDescriptor;

            if (itemObject == null && objectTypeDescriptor != null)
                itemObject = objectTypeDescriptor.ItemObject;

            if (itemObject != null)
            {
                object inst = itemObject.Object;
                return GetValues(context.PropertyDescriptor.Name, inst);
            }

            return new List<T>();
        }

        /// <summary>
        /// Take a property Material whose owner has MaterialTable returning a table type and
        /// MaterialField returning Name: the result is the sorted distinct Name values of that
        /// table. Any missing piece (table type, field name, active source, typed source or field)
        /// yields an empty list. When MaterialFilter exists, it is invoked with each row's object,
        /// and rows for which it returns false are skipped.
        /// </summary>
        private List<T> GetValues(string propertyName, object inst)
        {
            List<T> list = new List<T>();

            Type dataType = GetTableType(inst, propertyName);

            if (dataType == null)
                return list;

            MethodInfo filterMethod = GetFilterMethod(inst, propertyName);

            string fieldName = GetFieldName(inst, propertyName);

            if (string.IsNullOrEmpty(fieldName))
                return list;

            IDataSource dataSource = AddIn.GetActiveSource(dataType);

            if (dataSource == null)
                return list;

            IDataTypedSource itemDataTypedSource = dataSource.DataTypedSources[dataType];
            if (itemDataTypedSource == null)
                return list;

            IDataFieldPrimitive itemDataField =
                itemDataTypedSource.DataType.DataFieldsPrimitive[fieldName];
            if (itemDataField == null)
                return list;

            foreach (IDataObject item in itemDataTypedSource.DataObjects)
            {
                if (filterMethod != null)
                    if (!(bool)filterMethod.Invoke(inst, new[] {item.Object}))
                        continue;

                // Repeats are dropped with Contains before adding, and Sort then orders the values
                // with the default comparer of T.
                T value = (T)(itemDataField.GetValue(item));
                if (!list.Contains(value))
                    list.Add(value);
            }

            list.Sort();

            return list;
        }

        protected override List<T> GetValuesOnMultiple(ITypeDescriptorContext context)
        {
            IList objects = ObjectTypeDescriptor.GetEditedObjects(context.Instance as ICustomTypeDescriptor);

            object inst = null;

            if (objects != null && objects.Count > 0)
                inst = objects[0];

            if (inst != null)
                return GetValues(context.PropertyDescriptor.Name, inst);

            return new List<T>();
        }
    }
}
