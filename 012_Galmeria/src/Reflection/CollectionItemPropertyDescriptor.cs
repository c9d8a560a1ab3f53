/*
 * Exposes one element of a collection as a property-grid entry named by its position. Reading the
 * value builds an ObjectTypeDescriptor for the element the first time and caches it, so the grid
 * can expand the element into its own properties. Writing stores the value into the element at
 * that index and then pushes the whole collection back through the owner's property. Category,
 * description, editor and converter all come from the wrapped item object and its item type.
 */
using System;
using System.ComponentModel;
using Galmeria.Reflection;
using System.ComponentModel.Design;
using Galmeria.Studio.Utils;

namespace Galmeria.Reflection
{
    public class CollectionItemPropertyDescriptor : PropertyDescriptor
    {
        /// <summary>
        /// Built on the first GetValue call and reused on later calls; the component argument plays
        /// no part in it.
        /// </summary>
        private ObjectTypeDescriptor _customTypeDesriptor;
        private CollectionTypeDescriptor _collectionTypeDescriptor;
        private IItemObject _itemObject;
        private int _index;

        public CollectionItemPropertyDescriptor(CollectionTypeDescriptor owner, IItemObject value, int index)
            : base(index.ToString(), null)
        {
            _collectionTypeDescriptor = owner;
            _index = index;
            _itemObject = value;
        }

        #region PropertyDescriptor 成员

        public override object GetValue(object component)
        {
            if (_customTypeDesriptor == null)
            {
                _customTypeDesriptor = CreateCustomTypeDescriptor();
            }

            return _customTypeDesriptor;
        }

        public override void SetValue(object component, object value)
        {
            // Order matters here. The element is updated first, then the full collection is
            // assigned back to the owner's item object so the owner sees the change, and only then
            // are listeners notified.
            try
            {
                (Collection.Collection[_index] as IItemObject).SaveObject(value);
                Collection.OwnerProperty.SetValue(Collection.OwnerProperty.Owner.ItemObject, Collection.Collection);
                OnValueChanged(component, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                // A failure in any step is logged and swallowed, so the caller gets no exception
                // and ValueChanged is not raised.
                ExceptionLogger.Log(ex);
            }
        }

        protected virtual ObjectTypeDescriptor CreateCustomTypeDescriptor()
        {
            return new ObjectTypeDescriptor(Collection, _itemObject);
        }

        public override bool IsReadOnly
        {
            get { return true; }
        }

        public override string Name
        {
            get { return _index.ToString(); }
        }

        public override string DisplayName
        {
            get
            {
                // Pads the index to the digit width of the count. With 100 items Log10 gives 2, so
                // the width is 3 and index 5 displays as "[  5]". Because of the rounding, 30
                // items gives width 2 but 50 items gives width 3.
                int maxWidth = (int)Math.Round(Math.Log10(_collectionTypeDescriptor.Collection.Count)) + 1;
                string name = string.Format("[{0," + maxWidth.ToString() + "}]", _index.ToString());
                return name;
            }
        }

        public override string Category
        {
            get { return _itemObject.Category; }
        }

        public override string Description
        {
            get { return _itemObject.Description; }
        }

        public override Type PropertyType
        {
            get { return _itemObject.Object.GetType(); }
        }

        public override Type ComponentType
        {
            get { return typeof(PropertyDescriptor); }
        }

        public override bool CanResetValue(object component)
        {
            return false;
        }

        public override void ResetValue(object component)
        {
        }

        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }

        public override object GetEditor(Type editorBaseType)
        {
            // Value types and strings use the editor registered for their CLR type; any other item
            // type supplies its own editor.
            if (_itemObject.ItemType.Type.IsValueType)
            {
                return TypeDescriptor.GetEditor(_itemObject.ItemType.Type, editorBaseType);
            }
            else if (_itemObject.ItemType.Type == typeof(string))
            {
                return TypeDescriptor.GetEditor(_itemObject.ItemType.Type, editorBaseType);
            }
            else
            {
                return _itemObject.ItemType.Editor;
            }
        }

        public override TypeConverter Converter
        {
            get
            {
                return _itemObject.ItemType.TypeConverter;
            }
        }

        public override string ToString()
        {
            return _itemObject.ToString();
        }

        #endregion

        public CollectionTypeDescriptor Collection
        {
            get { return _collectionTypeDescriptor; }
            set { _collectionTypeDescriptor = value; }
        }

        public object ItemObject
        {
            get { return _itemObject; }
        }

        public int Index
        {
            get { return _index; }
            // Name, DisplayName and SetValue read the index when they are called, so changing it
            // retargets them without rebuilding the descriptor.
            set { _index = value; }
        }
    }
}
