/*
 * Adapts an IItemProperty into a System.ComponentModel.PropertyDescriptor, so that property grids
 * can show and edit item objects. Name, type, description and converter come straight from the
 * item property. Display name, category, read-only state and image can also be resolved at
 * runtime, from companion properties on the object behind the Owner descriptor, reached through
 * GetOwnerInstance. These dynamic lookups only work once Owner has been set; until then the static
 * values are used. Values that are themselves IItemObject are wrapped in ObjectTypeDescriptor so
 * they can be expanded. Writes run inside a StopUpdate/BeginUpdate bracket and save the object
 * before raising the change event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using Galmeria.Utils;

namespace Galmeria.Reflection
{
    /// <summary>
    /// Описывает свойство.
    /// </summary>
    public class CustomPropertyDescriptor : System.ComponentModel.PropertyDescriptor, IPropertyDescriptorImageProvider
    {
        /// <summary>
        /// Registers the instance with DiagnosticsService and passes the base class an empty
        /// attribute array, because the real attributes are built later in
        /// CreateAttributeCollection. Passing isReadOnly as true forces the property to be
        /// read-only even when the item property itself is not.
        /// </summary>
        public CustomPropertyDescriptor(IItemProperty itemProperty, bool isReadOnly)
            : base(itemProperty.Name, new System.Attribute[0])
        {
            DiagnosticsService.AddRef(this, typeof(CustomPropertyDescriptor));
            _itemProperty = itemProperty;
            _isReadOnly = isReadOnly;
        }

        /// <summary>
        /// Derived descriptors built this way are not forced read-only; read-only state then comes
        /// only from the item property.
        /// </summary>
        protected CustomPropertyDescriptor(IItemProperty itemProperty)
            : this(itemProperty, false)
        {

        }

        public override bool CanResetValue(object component)
        {
            return false;
        }

        public override System.Type ComponentType
        {
            get 
            {
                return null;
            }
        }

        public override string Description
        {
            get
            {
                return _itemProperty.Description;
            }
        }

        private readonly bool _isReadOnly;
        public override bool IsReadOnly
        {
            get
            {
                // The flag from the constructor takes precedence over the item property's static
                // flag. When DynamicReadOnly is set, a matching companion property on the instance
                // replaces this value, even one that was forced by the constructor.
                bool origIsReadOnly = _isReadOnly ? _isReadOnly : _itemProperty.IsReadOnly;
                if (_itemProperty.DynamicReadOnly)
                {
                    if (this.Owner != null && this.Owner.ItemObject != null)
                    {
                        // [270215] Определяем свойство ReadOnly в зависимости от интсанса объекта.
                        var instance = GetOwnerInstance(this.Owner.ItemObject) ?? this.Owner.ItemObject;
                        if (instance.Object != null)
                        {
                            var reflectedInstanceType = instance.Object.GetType();
                            // Example: for a property named "Width", the public property
                            // "WidthIsReadOnly" is looked up, unless DynamicReadOnlyProp supplies
                            // another name. Its value is cast to bool, so the companion property
                            // must return bool; if no such property exists, the earlier value is
                            // kept.
                            string readOnlyPropName = string.Format("{0}IsReadOnly", _itemProperty.Name);
                            if (!string.IsNullOrEmpty(_itemProperty.DynamicReadOnlyProp))
                                readOnlyPropName = _itemProperty.DynamicReadOnlyProp;
                            var isReadOnlyProp = reflectedInstanceType.GetProperty(readOnlyPropName);
                            if (isReadOnlyProp != null)
                                origIsReadOnly = (bool)isReadOnlyProp.GetValue(instance.Object, null);
                        }
                    }
                }
                return origIsReadOnly;
            }
        }

        public override string Name
        {
            get 
            {
                return _itemProperty.Name;
            }
        }

        public override System.Type PropertyType
        {
            get 
            {
                return _itemProperty.PropertyType;
            }
        }

        /// <summary>
        /// A read-only property returns no editor at all. Otherwise three sources are tried in
        /// order: EditorAttributes on this descriptor, then an EditorAttribute on the property
        /// type, then _itemProperty.Editor.
        /// </summary>
        public override object GetEditor(System.Type editorBaseType)
        {
            if (IsReadOnly)
                return null;

            object editor = null;

            var attrCollection = this.Attributes;
            for (int i = 0; i < attrCollection.Count; i++)
            {
                EditorAttribute editorAttr = attrCollection[i] as EditorAttribute;
                if (editorAttr != null)
                {
                    // The base type named in the attribute is resolved and compared with the
                    // requested editorBaseType. The concrete editor is created only on a match,
                    // and the first match wins.
                    var baseType = GetTypeFromName(editorAttr.EditorBaseTypeName);
                    if (editorBaseType == baseType)
                    {
                        var concreteType = GetTypeFromName(editorAttr.EditorTypeName);
                        if (concreteType != null)
                        {
                            editor = CreateInstance(concreteType);
                            break;
                        }
                    }
                }
            }

            if (editor != null)
                return editor;

            //little hack (I think ItemProperty.PropertyType must has UITypeEditorAttribute)
            EditorAttribute[] attr = (EditorAttribute[])_itemProperty.PropertyType.GetCustomAttributes(typeof(EditorAttribute), true);
            if (attr.Length > 0)
            {
                var editorType = GetTypeFromName(attr[0].EditorTypeName);
                if (editorType != null)
                    return CreateInstance(editorType);
            }

            return _itemProperty.Editor;

        }

        public override System.ComponentModel.TypeConverter Converter
        {
            get 
            {                
                return _itemProperty.TypeConverter;
            }
        }

        public override void ResetValue(object component)
        {
        }

        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }

        /// <summary>
        /// A component that is not an IItemObject is ignored, and no change event is raised for it.
        /// </summary>
        public override void SetValue(object component, object value)
        {
            var item = component as IItemObject;
            if (item == null)
                return;
            try
            {
                // Updates are stopped while the value is written and saved. Exceptions from
                // setting or saving reach the caller; BeginUpdate still runs, OnValueChanged does not.
                item.StopUpdate();
                // Nested values come back from the grid as the ObjectTypeDescriptor wrappers that
                // GetValue produced, so they are unwrapped to their ItemObject before being
                // stored.
                var odesc = value as ObjectTypeDescriptor;
                if (odesc != null)
                {
                    _itemProperty.SetValue(item, odesc.ItemObject);
                }
                else
                {
                    _itemProperty.SetValue(item, value);
                }

                item.SaveObject(item.Object); // грозная спасательная операция.
            }
            finally
            {
                item.BeginUpdate();
            }
            // This line is reached only when setting and saving succeeded, and only after updates
            // have resumed.
            OnValueChanged(component, System.EventArgs.Empty);
        }

        public override object GetValue(object component)
        {
            if (component == null)
                return null;
            object val = _itemProperty.GetValue(component as IItemObject);
            var item = val as IItemObject;
            if (item != null)
            {
                // Because val is typed as object, this call binds to the object overload of
                // CreateCustomTypeDescriptor, not the IItemObject one. The wrapper lets the grid
                // expand the nested item.
                return CreateCustomTypeDescriptor(val);
            }
            return val;
        }

        public override string DisplayName
        {
            get
            {
                if (_itemProperty.DynamicPropertyText)
                {
                    if (Owner != null && Owner.ItemObject != null)
                    {
                        // [270215] Так как это .Object.GetType(), то не совсем понятно, как 
                        // тут может оказаться чудовищный IItemObjectSet.
                        var instance = GetOwnerInstance(this.Owner.ItemObject) ?? this.Owner.ItemObject;
                        if (instance.Object != null)
                        {
                            var reflectedInstanceType = instance.Object.GetType();
                            // Example: for "Width", "WidthText" is tried first, then PropertyName
                            // plus "Text". A companion property whose value is not a string yields
                            // null as the display name.
                            var displayNameProp = reflectedInstanceType.GetProperty(string.Format("{0}Text", _itemProperty.Name));
                            if (displayNameProp == null)
                                displayNameProp = reflectedInstanceType.GetProperty(string.Format("{0}Text", _itemProperty.PropertyName));
                            if (displayNameProp == null)
                                return _itemProperty.Text;
                            string newdispName = displayNameProp.GetValue(instance.Object, null) as string;
                            return newdispName;
                        }
                    }
                }
                return _itemProperty.Text;
            }
        }

        public override string Category
        {
            get
            {
                string cat = _itemProperty.Category;
                if (_itemProperty.DynamicPropertyCategory)
                {
                    if (Owner != null && Owner.ItemObject != null)
                    {
                        // [270215] Так как это .Object.GetType(), то не совсем понятно, как 
                        // тут может оказаться чудовищный IItemObjectSet.
                        var instance = GetOwnerInstance(this.Owner.ItemObject) ?? this.Owner.ItemObject;
                        if (instance.Object != null)
                        {
                            var reflectedInstanceType = instance.Object.GetType();
                            // Example: "WidthCategory" is used unless DynamicCategoryProp names
                            // another property. A non-string value becomes null and then falls
                            // through to the default category below.
                            string categoryPropName = string.Format("{0}Category", _itemProperty.Name);
                            if (!string.IsNullOrEmpty(_itemProperty.DynamicCategoryProp))
                                categoryPropName = _itemProperty.DynamicCategoryProp;
                            var dispCategoryProp = reflectedInstanceType.GetProperty(categoryPropName);
                            if (dispCategoryProp != null)
                                cat = dispCategoryProp.GetValue(instance.Object, null) as string;
                        }
                    }
                }
                // A null or empty category, whether static or dynamic, becomes the fixed default
                // group name.
                if (string.IsNullOrEmpty(cat))
                    cat = "Свойства";
                return cat;
            }
        }

        /// <summary>
        /// The collection combines the base attributes, the item property's own custom attributes,
        /// and Category, Description and DisplayName attributes. Those three are computed when this
        /// method runs, so their dynamic values depend on the Owner set at that moment.
        /// </summary>
        protected override System.ComponentModel.AttributeCollection  CreateAttributeCollection()
        {
            List<System.Attribute> attrList = new List<System.Attribute>();

            AttributeCollection baseAttrCollection = base.CreateAttributeCollection();

            foreach (Attribute attr in baseAttrCollection)
            {
                attrList.Add(attr);
            }

            // Entries that are not System.Attribute instances are skipped.
            object[] customAttributes = _itemProperty.GetCustomAttributes(true);

            if (customAttributes != null)
            {
                for (int i = 0; i < customAttributes.Length; i++)
                {
                    var attr = customAttributes[i] as System.Attribute;
                    if (attr != null)
                        attrList.Add(attr);
                }
            }

            CategoryAttribute category = new CategoryAttribute(Category);
            attrList.Add(category);

            DescriptionAttribute descript = new DescriptionAttribute(Description);
            attrList.Add(descript);

            DisplayNameAttribute displName = new DisplayNameAttribute(DisplayName);
            attrList.Add(displName);

            // The marker attribute is added only when the item property asks for a reset menu
            // item.
            if (_itemProperty.HasResetMenuItem)
            {
                attrList.Add(new ResetValueMenuItemAttribute());
            }

            AttributeCollection attrCol = new AttributeCollection(attrList.ToArray());
            return attrCol;
        }

        /// <summary>
        /// Both overloads pass the current IsReadOnly value, so the nested descriptor of a
        /// read-only property is also read-only.
        /// </summary>
        protected virtual ObjectTypeDescriptor CreateCustomTypeDescriptor(IItemObject obj)
        {
            return new ObjectTypeDescriptor(_Owner, this, obj, IsReadOnly);
        }

        protected virtual ObjectTypeDescriptor CreateCustomTypeDescriptor(object obj)
        {
            return new ObjectTypeDescriptor(_Owner, this, obj, IsReadOnly);
        }

        protected IItemProperty _itemProperty;
        public IItemProperty ItemProperty
        {
            get
            {
                return _itemProperty;
            }
        }

        private ObjectTypeDescriptor _Owner;
        public ObjectTypeDescriptor Owner
        {
            get
            {
                return _Owner;
            }
            set
            {
                _Owner = value;
            }
        }

        public object PropertyOwnerObject
        {
            get
            {
                return null;
            }
        }

        public bool IsEditableInGroup
        {
            get
            {
                return _itemProperty.IsEditableInGroup;
            }
        }

        public override string ToString()
        {
            return _itemProperty.ToString();
        }

        /// <summary>
        /// The instance is mapped to another object only for a ReflectionItemProperty whose
        /// ParentProperty is a ReflectionItemPropertyReference with SubProperty set;
        /// GetPropertyOwner then supplies the declaring object. In every other case the input is
        /// returned unchanged. Callers fall back to the input themselves if the owner comes back
        /// null.
        /// </summary>
        public IItemObject GetOwnerInstance(IItemObject instance)
        {
            var ownerInstance = instance;
            var dynProp = _itemProperty as ReflectionItemProperty;
            if (dynProp == null)
                return ownerInstance;
            var parentPropRef = dynProp.ParentProperty as ReflectionItemPropertyReference;
            if (parentPropRef != null && parentPropRef.SubProperty)
            {
                var owner = parentPropRef.GetPropertyOwner(ownerInstance);
                return owner;
            }
            return ownerInstance;
        }

        //[256985, 263768]
        // Замена IItemProperty равносильна замене PropertyDescriptor.
        // При этом в ToDescriptors создается новый дескриптор если они не равны, из-за чегу пакетную 
        // модфикацию интсанса IItemObjectSet уже применить невозможно - Description не равны.
        public override bool Equals(object obj)
        {
            // Two descriptors are equal when their item properties are equal, whatever their Owner
            // or read-only flag.
            var descr = obj as CustomPropertyDescriptor;
            if (descr == null) return false;
            return descr.ItemProperty.Equals(this.ItemProperty);
        }

        public override int GetHashCode()
        {
            // Uses the same key as Equals, so equal descriptors hash alike in dictionaries and
            // sets.
            return this.ItemProperty.GetHashCode();
        }


        /// <summary>
        /// Получает изображение для свойста.
        /// </summary>
        public Enum Image
        {
            get
            {
                // Returns null when there is no image provider, no owner item, or no underlying
                // object. Otherwise the provider is asked for the image using the resolved
                // instance and the property name.
                if (_itemProperty.PropertyImageProvider == null)
                    return null;
                if (this.Owner == null || this.Owner.ItemObject == null)
                    return null;
                var instance = GetOwnerInstance(this.Owner.ItemObject) ?? this.Owner.ItemObject; //[270215] Это тоже не должно работать с IItemObjectSet.
                if (instance.Object == null)
                    return null;
                return _itemProperty.PropertyImageProvider.GetImage(instance.Object, _itemProperty.Name);

            }
        }
    }
}
