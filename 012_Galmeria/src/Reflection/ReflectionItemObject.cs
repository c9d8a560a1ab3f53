using System;
using Galmeria.Studio.Tree;

namespace Galmeria.Reflection
{
    /// <summary>
    /// Wraps any object for the property grid: its item type is read from the object's class (the
    /// [Property] members), with sub-properties typed by the values they hold. Two wrappers of the
    /// same object are equal.
    /// </summary>
    public class ReflectionItemObject : Item, IItemObject
    {
        private object _object;
        private IItemType _itemType;
        private int _updateCount;

        public ReflectionItemObject(object obj)
        {
            _object = obj;
        }

        public object Object
        {
            get { return _object; }
        }

        public IItemType ItemType
        {
            get
            {
                if (_itemType == null && _object != null)
                {
                    _itemType = ItemTypeBuilder.GetItemType(_object.GetType(), propertyInfo => propertyInfo.GetValue(_object, null));
                }
                return _itemType;
            }
        }

        public override string Text
        {
            get { return _object == null ? base.Text : _object.ToString(); }
            set { base.Text = value; }
        }

        /// <summary>
        /// Replaces the wrapped object; an item object or a type descriptor hands over the object
        /// it holds.
        /// </summary>
        public void SaveObject(object objectToSave)
        {
            var itemObject = objectToSave as IItemObject;
            var descriptor = objectToSave as ObjectTypeDescriptor;
            _object = itemObject != null ? itemObject.Object : descriptor != null ? descriptor.Object : objectToSave;
            _itemType = null;
            if (_updateCount == 0)
                InvokePropertyChanged("Object");
        }

        /// <summary>
        /// After StopUpdate, SaveObject raises no change notice until the matching BeginUpdate,
        /// which raises one (CustomPropertyDescriptor.SetValue wraps its write this way).
        /// </summary>
        public void StopUpdate()
        {
            _updateCount++;
        }

        public void BeginUpdate()
        {
            if (_updateCount == 0)
                return;
            _updateCount--;
            if (_updateCount == 0)
                InvokePropertyChanged("Object");
        }

        public override bool Equals(object obj)
        {
            var other = obj as ReflectionItemObject;
            return other != null && Equals(other._object, _object);
        }

        public override int GetHashCode()
        {
            return _object == null ? 0 : _object.GetHashCode();
        }
    }
}
