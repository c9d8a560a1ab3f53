using System;
using System.Collections;
using System.ComponentModel;

namespace Galmeria.Reflection
{
    /// <summary>
    /// Shows the elements of a collection-valued property as the expandable entries [0], [1] ...
    /// of the property grid; each element is wrapped as an item object of the collection's item
    /// type.
    /// </summary>
    public class CollectionTypeDescriptor : ObjectTypeDescriptor
    {
        private readonly IList _collection;
        private readonly IItemType _itemType;

        public CollectionTypeDescriptor(ObjectTypeDescriptor owner, CustomPropertyDescriptor ownerProperty, IList collection, IItemType itemType)
            : base(owner, ownerProperty, collection, ownerProperty != null && ownerProperty.IsReadOnly)
        {
            _collection = collection;
            _itemType = itemType;
        }

        public IList Collection
        {
            get { return _collection; }
        }

        public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            var properties = new PropertyDescriptorCollection(null);
            if (_collection == null)
                return properties;
            for (int i = 0; i < _collection.Count; i++)
            {
                var element = _collection[i] as IItemObject ?? new ReflectionItemObject(_collection[i]);
                properties.Add(new CollectionItemPropertyDescriptor(this, element, i));
            }
            return properties;
        }

        public override PropertyDescriptorCollection GetProperties()
        {
            return GetProperties(null);
        }
    }
}
