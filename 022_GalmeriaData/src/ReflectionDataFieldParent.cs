using System;
using System.Reflection;
using Galmeria.Studio.Tree;

namespace Galmeria.Data
{
    /// <summary>
    /// A parent field backed by a reflected PropertyInfo: the property holds the parent object,
    /// the column its id. A virtual parent has no property.
    /// </summary>
    class ReflectionDataFieldParent : DataFieldParent, IObjectProvider<PropertyInfo>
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
            // Without a property, the field's own Name stands in.
            get { return Object != null ? Object.Name : Name; }
        }

        public override object GetPropertyValue(object obj)
        {
            // Without a property there is nothing to read, so the value is null.
            if (Object == null)
                return null;
            return Object.GetValue(obj, null);
        }

        public override void SetPropertyValue(object obj, object value)
        {
            // The write is dropped without an error when there is no property, the property has no
            // setter, or the parent is virtual.
            if (Object == null || !Object.CanWrite || IsVirtualParent)
                return;
            Object.SetValue(obj, value, null);
        }

        public override Type GetPropertyType()
        {
            return Object != null ? Object.PropertyType : FieldType;
        }

        public override object CreateInstance()
        {
            var type = GetPropertyType();
            // An abstract or interface type cannot be created, so FieldType supplies the concrete
            // one. Object or FieldType must be set, or type is null here.
            if ((type.IsAbstract || type.IsInterface) && FieldType != null)
                type = FieldType;
            return Activator.CreateInstance(type);
        }

        public override Type PropertyType
        {
            get { return GetPropertyType(); }
        }

        public override object[] GetCustomAttributes(bool inherit)
        {
            if (_object == null)
                return new object[0];
            // The first call's inherit flag fixes the cached array, and later calls get it
            // whatever flag they pass.
            if (_customAttributes == null)
                _customAttributes = _object.GetCustomAttributes(inherit);
            return _customAttributes;
        }

        public override object[] GetCustomAttributes(Type attributeType, bool inherit)
        {
            if (_object == null)
                return new object[0];
            return _object.GetCustomAttributes(attributeType, inherit);
        }

        protected override IItem CreateItem()
        {
            return new ReflectionDataFieldParent();
        }

        public override IItem Copy()
        {
            // as gives null if base.Copy() returns another type, and the assignment below then
            // throws.
            ReflectionDataFieldParent parent = base.Copy() as ReflectionDataFieldParent;

            // The copy shares the PropertyInfo, and its attribute cache starts empty.
            parent.Object = Object;
            parent.FieldType = FieldType;

            return parent;
        }
    }
}
