using System;
using Galmeria.Reflection;

namespace Galmeria.Data
{
    /// <summary>The quantity of an extra equipment entry, the one property the user edits.</summary>
    class SpecExtraEquipObjectCountItemProperty : ItemProperty
    {
        private readonly SpecExtraEquipObjectItem _item;

        public SpecExtraEquipObjectCountItemProperty(SpecExtraEquipObjectItem item)
        {
            _item = item;
            Name = "Count";
            Text = "Количество";
        }

        public override object GetValue(IItemObject owner)
        {
            // This reads the entry given at construction; owner is not used.
            return _item.Count;
        }

        public override void SetValue(IItemObject owner, object value)
        {
            // Convert.ToInt32 rounds to even, so 2.5 gives 2 and 3.5 gives 4. Null gives 0, and
            // text that is not a number throws.
            _item.Count = Convert.ToInt32(value);
        }

        public override Type PropertyType
        {
            get { return typeof(int); }
        }

        public override Type GetPropertyType()
        {
            return typeof(int);
        }
    }

    /// <summary>One field of the database object an extra equipment entry stands for, shown read-only.</summary>
    class SpecExtraEquipObjectDataFieldItemProperty : ItemProperty
    {
        private readonly IDataField _dataField;

        public SpecExtraEquipObjectDataFieldItemProperty(IDataField dataField)
        {
            _dataField = dataField;
            Name = dataField.Name;
            Text = dataField.Text;
            Category = dataField.Category;
            Visible = dataField.Visible;
            IsReadOnly = true;
        }

        public override object GetValue(IItemObject owner)
        {
            var item = owner as SpecExtraEquipObjectItem;
            // An owner that is not an extra equipment entry shows no value.
            return item != null ? _dataField.GetValue(item.DataObject) : null;
        }

        /// <summary>
        /// The property is read-only, so a written value is ignored.
        /// </summary>
        public override void SetValue(IItemObject owner, object value)
        {
        }

        public override Type PropertyType
        {
            get { return _dataField.PropertyType; }
        }

        public override Type GetPropertyType()
        {
            return _dataField.GetPropertyType();
        }

        public override System.ComponentModel.TypeConverter TypeConverter
        {
            get { return _dataField.TypeConverter; }
            // The converter always comes from the data field, and assignments are ignored.
            set { }
        }
    }
}
