/*
 * Describes a child-collection field of a data type through a reflected property, and reads and
 * writes that property on plain objects. When a list of data objects is assigned, SetValue builds
 * a new instance of the property's type, fills it with the wrapped plain objects and writes it to
 * the owner's object. Virtual fields are never written. The unfiltered custom attributes are
 * cached on first request. Copy sets the property and field type on the new item made by
 * CreateItem.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.ComponentModel;
using System.Collections;
using Galmeria.Studio.Tree;

namespace Galmeria.Data
{
    class ReflectionDataFieldChild : DataFieldChild, IObjectProvider<PropertyInfo>
    {
        private PropertyInfo _object;
        private Type _relationType;
        private object[] _customAttributes;

        public PropertyInfo Object
        {
            get { return _object; }
            set { _object = value; }
        }

        public Type FieldType
        {
            get { return _relationType; }
            set { _relationType = value; }
        }

        public override string PropertyName
        {
            get { return Object.Name; }
        }

        /// <summary>
        /// Returns null when no property is bound. obj must be an instance of the property's
        /// declaring type.
        /// </summary>
        public override object GetPropertyValue(object obj)
        {
            if (Object == null)
            {
                return null;
            }
            return Object.GetValue(obj, null);
        }

        /// <summary>
        /// The base handling runs first for every value. For a list on a non-virtual field, entries
        /// that are not DataObject are dropped and the rest are unwrapped to their Object. Example:
        /// a list of three entries, one not a DataObject, writes a new list holding two plain
        /// objects. This path needs a property type with a parameterless constructor that
        /// implements IList.
        /// </summary>
        public override void SetValue(Galmeria.Reflection.IItemObject owner, object value)
        {
            base.SetValue(owner, value);
            if (value as IList == null)
            {
                return;
            }
            if (IsVirtualChildren == false)
            {
                IList newValue = CreateInstance() as IList;
                foreach (object item in (IList)value)
                {
                    if (item as DataObject == null)
                    {
                        continue;
                    }
                    DataObject dataObject = item as DataObject;
                    newValue.Add(dataObject.Object);
                }
                SetPropertyValue(owner.Object, newValue);
            }
        }

        /// <summary>
        /// Does nothing, without error, when no property is bound, the property is read-only or the
        /// field is virtual.
        /// </summary>
        public override void SetPropertyValue(object obj, object value)
        {
            if (Object == null)
            {
                return;
            }
            if (Object.CanWrite == false)
            {
                return;
            }
            if (IsVirtualChildren == false)
            {
                Object.SetValue(obj, value, null);
            }
        }

        public override Type GetPropertyType()
        {
            return Object.PropertyType;
        }

        /// <summary>
        /// Activator needs a public parameterless constructor on the property type. SetValue uses
        /// this to build the list it writes.
        /// </summary>
        public override object CreateInstance()
        {
            return Activator.CreateInstance(Object.PropertyType);
        }

        public override Type PropertyType
        {
            get { return GetPropertyType(); }
        }

        /// <summary>
        /// The getter returns a new ExpandableObjectConverter each time, whatever was assigned. The
        /// setter only passes the value to the base.
        /// </summary>
        public override System.ComponentModel.TypeConverter TypeConverter
        {
            get
            {
                return new ExpandableObjectConverter();
            }
            set
            {
                base.TypeConverter = value;
            }
        }

        /// <summary>
        /// The first call's result is cached and returned on later calls, whatever inherit they
        /// pass.
        /// </summary>
        public override object[] GetCustomAttributes(bool inherit)
        {
            if (_customAttributes == null)
            {
                _customAttributes = _object.GetCustomAttributes(inherit);
            }
            return _customAttributes;
        }

        /// <summary>
        /// Not cached; this overload reads the property's attributes on every call.
        /// </summary>
        public override object[] GetCustomAttributes(Type attributeType, bool inherit)
        {
            return _object.GetCustomAttributes(attributeType, inherit);
        }

        /// <summary>
        /// Supplies the instance that base.Copy fills, which Copy then casts back to this class.
        /// </summary>
        protected override IItem CreateItem()
        {
            return new ReflectionDataFieldChild();
        }
    
        /// <summary>
        /// Sets the bound property and field type on the copy. The copy's attribute cache starts
        /// empty and is filled on its first request.
        /// </summary>
        public override IItem Copy()
        {
            ReflectionDataFieldChild child = base.Copy() as ReflectionDataFieldChild;

            child.Object = Object;
            child.FieldType = FieldType;

            return child;
        }
    }
}
