/*
 * Adapts a .NET PropertyInfo to the item-property model, so that objects wrapped as
 * ReflectionItemObject can be read and written through reflection. ReflectionItemProperty unwraps
 * the owner's Object and calls the PropertyInfo. ReflectionItemPropertyCollection builds on it for
 * list and array properties: it wraps each element into a ReflectionItemObject on read and unwraps
 * them back into the underlying array or list on write. Owners that are not ReflectionItemObject
 * read as null, and writes to them are ignored. A nested property finds its owner by walking up
 * through its parent item type to that type's parent property.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Galmeria.Utils;

namespace Galmeria.Reflection
{
    class ReflectionItemProperty : ItemProperty
    {
        protected System.Reflection.PropertyInfo _propInfo;

        public ReflectionItemProperty(System.Reflection.PropertyInfo propInfo)
        {
            DiagnosticsService.AddRef(this, typeof(ReflectionItemProperty));
            this._propInfo = propInfo;
            Name = _propInfo.Name;
        }

        /// <summary>
        /// Climbs two levels: this property's Parent, if it is a ReflectionItemType, and then that
        /// type's own Parent taken as a property. Any other shape gives null.
        /// </summary>
        public IItemProperty ParentProperty
        {
            get
            {
                if (this.Parent == null)
                {
                    return null;
                }
                ReflectionItemType parentReflectionItemType = this.Parent as ReflectionItemType;
                if (parentReflectionItemType == null)
                {
                    return null;
                }

                return parentReflectionItemType.Parent as IItemProperty;
            }
        }
        /// <summary>
        /// Resolves the object that this property's value belongs to in a nested chain. When the
        /// parent property is a sub-property reference, the parent's owner is resolved first,
        /// recursively, and this property is read from that object instead of from owner. If that
        /// resolution gives null, owner itself is returned without reading anything. Otherwise the
        /// result is this property's value cast to IItemObject, which is null when the value is not
        /// one.
        /// </summary>
        public virtual IItemObject GetPropertyOwner(IItemObject owner)
        {
            IItemObject propOwner = owner;
            ReflectionItemPropertyReference parentProp = ParentProperty as ReflectionItemPropertyReference;
            if (parentProp != null && parentProp.SubProperty)
            {
                IItemObject parentPropOwner = parentProp.GetPropertyOwner(owner);
                if (parentPropOwner == null)
                {
                    return propOwner;
                }
                propOwner = parentPropOwner;
            }
            return this.GetValue(propOwner) as IItemObject;
        }
        /// <summary>
        /// Only ReflectionItemObject owners are supported; any other owner, including null, gives
        /// null.
        /// </summary>
        public override object GetValue(IItemObject owner)
        {
            var reflectionItem = owner as ReflectionItemObject;
            if (reflectionItem != null)
            {
                return GetPropertyValue(reflectionItem.Object);
            }
            return null;
        }
        /// <summary>
        /// Does nothing at all for owners that are not ReflectionItemObject.
        /// </summary>
        public override void SetValue(IItemObject owner, object value)
        {
            var reflectionItem = owner as ReflectionItemObject;
            if (reflectionItem != null)
            {
                SetPropertyValue(reflectionItem.Object, value);
            }
        }

        public override Type PropertyType
        {
            get
            {
                return _propInfo.PropertyType;
            }
        }

        /// <summary>
        /// Activator needs a public parameterless constructor and throws otherwise, which includes
        /// interface and abstract property types.
        /// </summary>
        public override object CreateInstance()
        {
            return System.Activator.CreateInstance(_propInfo.PropertyType);
        }

        /// <summary>
        /// Exceptions from the getter are swallowed, so null means either a null value or a failed
        /// read.
        /// </summary>
        public override object GetPropertyValue(object obj)
        {
            try
            {
                return _propInfo.GetValue(obj, null);
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Unlike the getter, exceptions from the setter reach the caller.
        /// </summary>
        public override void SetPropertyValue(object obj, object value)
        {
            _propInfo.SetValue(obj, value, null);
        }

        public override Type GetPropertyType()
        {
            return _propInfo.PropertyType;
        }

        public override object[] GetCustomAttributes(Type attributeType, bool inherit)
        {
            return _propInfo.GetCustomAttributes(attributeType, inherit);
        }

        public override object[] GetCustomAttributes(bool inherit)
        {
            return _propInfo.GetCustomAttributes(inherit);
        }

        /// <summary>
        /// The property is read-only if the base says so or the PropertyInfo has no setter.
        /// </summary>
        public override bool IsReadOnly 
        {
            get
            {
                return base.IsReadOnly || !_propInfo.CanWrite;
            }
        }

        public override string PropertyName
        {
            get
            {
                return _propInfo.Name;
            }
        }
    }

    /// <summary>
    /// ReferenceType holds the item type of the elements, while values move in and out as lists of
    /// wrapped items.
    /// </summary>
    class ReflectionItemPropertyCollection : ReflectionItemProperty, IItemPropertyCollection
    {
        private IItemType _referenceType;
        public ReflectionItemPropertyCollection(System.Reflection.PropertyInfo propInfo, PropertyAttribute attr)
            : base(propInfo)
        {
            // An ItemType given explicitly on the attribute wins; otherwise the element type is
            // inferred from the declared property type.
            _referenceType = attr.ItemType == null ?
                GetPropItemType(propInfo.PropertyType) :
                ItemTypeBuilder.GetItemType(attr.ItemType);
        }

        /// <summary>
        /// List&lt;T&gt; and IList&lt;T&gt; give T. Anything else falls back to GetElementType, so
        /// Foo[] gives Foo, while a non-array type gives null and that null is passed on to
        /// ItemTypeBuilder.
        /// </summary>
        private IItemType GetPropItemType(Type type)
        {
            if (type.IsGenericType)
            {
                if (type.GetGenericTypeDefinition() == typeof(List<>) ||
                    type.GetGenericTypeDefinition() == typeof(IList<>))
                {
                    return ItemTypeBuilder.GetItemType(type.GetGenericArguments()[0]);
                }
            }
            return ItemTypeBuilder.GetItemType(type.GetElementType());
        }

        /// <summary>
        /// Builds a fresh list on every call and wraps each element in a new ReflectionItemObject.
        /// Changing the returned list does not touch the property until SetValue is called with it.
        /// </summary>
        public override object GetValue(IItemObject owner)
        {
            var list = base.GetValue(owner) as IList;
            if (list == null)
            {
                return null;
            }
            List<IItemObject> olist = new List<IItemObject>();
            foreach (object o in list)
            { 
                olist.Add(new ReflectionItemObject(o));
            }

            return olist;
        }

        /// <summary>
        /// Accepts a list of wrapped items and writes their unwrapped Objects back in a form that
        /// matches the property: a new array for array types, or the existing (or newly created)
        /// list refilled in place. Any other value, or a target that is neither an array nor an
        /// IList, goes straight to the base setter unchanged.
        /// </summary>
        public override void SetValue(IItemObject owner, object value)
        {
            IList<IItemObject> ilist = value as IList<IItemObject>;
            if (ilist != null)
            {
                ArrayList arr = new ArrayList();
                foreach (IItemObject o in ilist)
                {
                    arr.Add(o.Object);
                }

                var baseVal = base.GetValue(owner);
                // The runtime type of the current value takes precedence over the declared type,
                // so a property declared as IList<T> that holds a List<T> is refilled as that
                // List<T>. Interfaces report IsAbstract, so a null IList<T> property is not
                // instantiated here.
                Type valType = baseVal != null ? baseVal.GetType() : PropertyType;
                if (baseVal == null && !valType.IsArray && !valType.IsAbstract)
                {
                    baseVal = CreateInstance();
                }

                // A null current value takes the shape of the declared property type.
                if (valType.IsArray)
                {
                    // ArrayList.ToArray copies into a typed array of the element type: three items
                    // on an int[] property give a new int[3]. An element of the wrong type throws
                    // InvalidCastException.
                    IList tmp = arr.ToArray(valType.GetElementType());
                    if (tmp != null)
                    {
                        base.SetValue(owner, tmp);
                        return;
                    }
                }
                if (baseVal is IList)
                {
                    // The same list instance is cleared and refilled, so any other holder of that
                    // list sees the new contents; assigning it back still runs the property
                    // setter.
                    IList baseValList = baseVal as IList;
                    IList tmp = baseValList;
                    tmp.Clear();
                    foreach (object o in arr)
                    {
                        tmp.Add(o);
                    }
                    base.SetValue(owner, tmp);
                    return;
                }

            }
            base.SetValue(owner, value);

        }

        public override System.ComponentModel.TypeConverter TypeConverter
        {
            get
            {
                // When no converter is set, each read returns a new ExpandableObjectConverter.
                if (base.TypeConverter == null)
                {
                    return new System.ComponentModel.ExpandableObjectConverter();
                }
                return base.TypeConverter;
            }
            set
            {
                base.TypeConverter = value;
            }
        }

        public IItemType ReferenceType
        {
            get { return _referenceType; }
        }
    }
}
