/*
 * Binds a list relation field to a CLR property found by reflection, so the related records are
 * mirrored into a real collection on the owner's object. SetValue first stores the records through
 * the base list logic. It then builds a fresh collection of the property's type, fills it with the
 * wrapped objects and writes it through the property setter. Type and attribute queries are
 * answered from the same PropertyInfo, which Copy shares with the clone.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using Galmeria.Reflection;
using Galmeria.Studio.Tree;

namespace Galmeria.Data
{
    internal class ReflectionDataFieldList : DataFieldList, IObjectProvider<PropertyInfo>
    {
        private PropertyInfo _object;
        private Type _relationType;
        public PropertyInfo Object
        {
            get { return _object; }
            set
            {
                _object = value;
            }
        }
        public Type FieldType
        {
            get { return _relationType; }
            set
            {
                _relationType = value;
            }
        }
        public override string PropertyName
        {
            get { return Object.Name; }
        }

        public override object GetPropertyValue(object obj)
        {
            // With no bound property there is nothing to reflect on, so null is returned.
            if (Object == null)
            {
                return null;
            }
            return Object.GetValue(obj, null);
        }

        public override void SetPropertyValue(object obj, object value)
        {
            // Writing is skipped without error when no property is bound or the property has no
            // setter.
            if (Object == null)
            {
                return;
            }
            if (!Object.CanWrite)
            {
                return;
            }
            Object.SetValue(obj, value, null);
        }

        private object[] _customAttributes;
        public override void SetValue(IItemObject owner, object value)
        {
            base.SetValue(owner, value);
            var list = value as IList;
            if (list == null)
            {
                return;
            }
            // The new collection is created from the property type. Only items that are DataObject
            // instances are added, as their underlying objects, and other items are dropped.
            var reflectionList = CreateInstance() as IList;
            foreach (var obj in list)
            {
                var dObj = obj as DataObject;
                if (dObj != null)
                {
                    reflectionList.Add(dObj.Object);
                }
            }
            SetPropertyValue(owner.Object, reflectionList);
        }

        public override Type GetPropertyType()
        {
            return Object.PropertyType;
        }

        public override object CreateInstance()
        {
            // Activator.CreateInstance needs the property type to have a public parameterless
            // constructor.
            return Activator.CreateInstance(Object.PropertyType);
        }

        public override object Editor
        {
            get { return new DataCollectionEditor(); }
        }

        public override TypeConverter TypeConverter
        {
            get
            {
                return new ExpandableObjectConverter();
            }
        }

        public override Type PropertyType
        {
            get { return GetPropertyType(); }
        }

        
        public override object[] GetCustomAttributes(bool inherit)
        {
            // The first call's result is cached and returned by every later call, whatever inherit
            // is passed then; the overload that takes an attribute type is not cached.
            if (_customAttributes == null)
            {
                _customAttributes = _object.GetCustomAttributes(inherit);
            }
            return _customAttributes;
        }

        public override object[] GetCustomAttributes(Type attributeType, bool inherit)
        {
            return _object.GetCustomAttributes(attributeType, inherit);
        }

        protected override IItem CreateItem()
        {
            return new ReflectionDataFieldList();
        }
        public override IItem Copy()
        {
            // The clone refers to the same PropertyInfo and field type as this field.
            var field = base.Copy() as ReflectionDataFieldList;
            field.Object = Object;
            field.FieldType = FieldType;
            return field;
        }
    }
}
