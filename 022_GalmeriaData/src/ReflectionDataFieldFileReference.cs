/*
 * A file-reference data field bound to a reflected PropertyInfo, so each value goes both to the
 * owner's data row and to a property of the wrapped object. Name, type and attributes are read
 * from the PropertyInfo, and the property grid gets a DbFileReferenceEditor and a
 * DataFieldFileReferenceConverter. Object must be set before PropertyName, PropertyType,
 * GetPropertyType or the attribute lookups are used, because those dereference it without a null
 * check.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using Galmeria.Studio.Tree;

namespace Galmeria.Data
{
    internal class ReflectionDataFieldFileReference : DataFieldFileReference, IObjectProvider<PropertyInfo>
    {
        private PropertyInfo _object;
        private object[] _customAttributes;

        public PropertyInfo Object
        {
            get { return _object; }
            set { _object = value; }
        }

        public override string PropertyName
        {
            get { return Object.Name; }
        }

        public override object GetPropertyValue(object obj)
        {
            if (Object == null)
                return null;
            return Object.GetValue(obj, null);
        }

        public override void SetPropertyValue(object obj, object value)
        {
            // A missing or read-only property is skipped without error.
            if (Object == null)
                return;
            if (!Object.CanWrite)
                return;
            Object.SetValue(obj, value, null);
        }

        public override void SetValue(Galmeria.Reflection.IItemObject owner, object value)
        {
            // The base writes the row and commits first; the value is then mirrored into the
            // wrapped object when the owner is a ReflectionDataObject.
            base.SetValue(owner, value);
            ReflectionDataObject rdo = owner as ReflectionDataObject;
            if (rdo != null)
            {
                // The property gets the caller's original value, not the base's converted one. A
                // data object passed in stays a data object here, and only an explicit DBNull
                // becomes null.
                if (value == DBNull.Value)
                {
                    value = null;
                }
                SetPropertyValue(rdo.Object, value);
            }
        }


        public override Type GetPropertyType()
        {
            return Object.PropertyType;
        }

        public override Type PropertyType
        {
            get { return _object.PropertyType; }
        }

        public override object[] GetCustomAttributes(bool inherit)
        {
            // The array is cached after the first call, so the inherit flag of that first call
            // decides what every later call returns. The overload that takes an attribute type is
            // not cached.
            if(_customAttributes == null)
                 _customAttributes = _object.GetCustomAttributes(inherit);
            return _customAttributes;
        }

        public override object[] GetCustomAttributes(Type attributeType, bool inherit)
        {
            return _object.GetCustomAttributes(attributeType, inherit);
        }

        public override object Editor
        {
            get
            {
                // A new editor is created on each access, and the same holds for the converter
                // below.
                return new DbFileReferenceEditor();
            }
        }

        public override TypeConverter TypeConverter
        {
            get
            {
                return new DataFieldFileReferenceConverter();
            }
        }

        protected override IItem CreateItem()
        {
            return new ReflectionDataFieldFileReference();
        }

        public override IItem Copy()
        {
            ReflectionDataFieldFileReference sourceField = base.Copy() as ReflectionDataFieldFileReference;
            // The copy shares the same PropertyInfo instance.
            sourceField.Object = Object;
            return sourceField;
        }

    }
}
