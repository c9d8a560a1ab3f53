/*
 * Wraps a data object as a tree item with a count. The item's text is the object's text followed
 * by the count and its unit. It listens through weak event managers for the data object's Text and
 * category changes, so the data object does not keep this item alive. A Text change rebuilds the
 * item's text, and a category change raises the item's own category change. Its item type lists a
 * count property and one property per field of the data object's type.
 */
using System;

using Galmeria.Reflection;
using Galmeria.Studio.Tree;
using System.Windows;
using Galmeria.Wpf.WeekEventManagers;
using System.ComponentModel;

namespace Galmeria.Data
{
    class SpecExtraEquipObjectItem : Item, IItemObject, IWeakEventListener
    {
        private IDataObject _dataObject;
        private IItemType _itemType;
        private int _count = 1;

        /// <summary>
        /// Returns true for every PropertyChanged event, even when the property is not Text, and
        /// for every category change. Events from other managers get false.
        /// </summary>
        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (managerType == typeof(PropertyChangedEventManager))
            {
                PropertyChangedEventArgs args = e as PropertyChangedEventArgs;
                if (args != null)
                {
                    if (args.PropertyName == "Text")
                        DataObjectTextChanged();
                    return true;
                }
            }
            if (managerType == typeof(CategoryChangedWeakEventManager))
            {
                DataObjectCategoryChanged();
                return true;
            }
            return false;
        }

        public SpecExtraEquipObjectItem(IDataObject dataObject)
        {
            _dataObject = dataObject;
            Name = _dataObject.Name;
            // The Text listener is added before SetText so that later changes refresh the text.
            // The item type is created last because its constructor reads DataObject through this
            // item.
            PropertyChangedEventManager.AddListener(_dataObject, this, "Text");
            SetText();
            CategoryChangedWeakEventManager.AddListener(_dataObject, this);
            _itemType = new SpecExtraEquipObjectItemType(this);
        }

        void DataObjectCategoryChanged()
        {
            OnCategoryChanged();
        }

        /// <summary>
        /// The unit comes from the wrapped object when it implements ISpecEquipCountProvider;
        /// otherwise a default is used. Example: text Pump, Count 3 and unit kg give "Pump (3kg)",
        /// with no space between count and unit.
        /// </summary>
        private void SetText()
        {
            ISpecEquipCountProvider item = _dataObject.Object as ISpecEquipCountProvider;
            string countType = "шт";
            
            if (item != null)
                countType = item.CountType;

            Text = string.Format("{0} ({1}{2})", _dataObject.Text, Count, countType);
        }

        void DataObjectTextChanged()
        {
            SetText();
        }

        public IDataObject DataObject
        {
            get { return _dataObject; }
        }

        /// <summary>
        /// Every assignment rebuilds Text, even with the same value. There is no range check, so
        /// zero or negative counts are shown as they are.
        /// </summary>
        public int Count
        {
            get { return _count; }
            set 
            { 
                _count = value;
                SetText();
            }
        }

        /// <summary>
        /// Read from the data object on each access, so the value always matches the data object's
        /// current one.
        /// </summary>
        public override string Category
        {
            get { return _dataObject.Category; }
        }

        public override string Description
        {
            get { return _dataObject.Description; }
        }

        #region IItemObject

        IItemType IItemObject.ItemType
        {
            get { return _itemType; }
        }

        /// <summary>
        /// SaveObject, StopUpdate and BeginUpdate do nothing, and Object always returns null.
        /// </summary>
        void IItemObject.SaveObject(object objectToSave)
        {
        }

        object IItemObject.Object
        {
            get { return null; }
        }

        void IItemObject.StopUpdate()
        {
        }

        void IItemObject.BeginUpdate()
        {
        }
        #endregion//IItemObject

    }
}
