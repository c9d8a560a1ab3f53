/*
 * An item type for SpecExtraEquipObjectItem whose property list is built once from the given item.
 * The list holds a count property first, then one property per data field of the wrapped object's
 * data type, in field order. The type creates no instances and has no editor. IsTypeAssignableFrom
 * is false for every type, and assigned editors and type converters are ignored.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using Galmeria.Reflection;


namespace Galmeria.Data
{
    class SpecExtraEquipObjectItemType : ItemType
    {
        List<IItemProperty> _itemPropertes = new List<IItemProperty>();

        public SpecExtraEquipObjectItemType(SpecExtraEquipObjectItem specExtraEquipObjectItem)
        {
            Name = "SpecExtraEquipObjectItemType";
            
            // The item's DataObject must already be set, since the loop below reads its data type.
            ItemPropertes.Add(new SpecExtraEquipObjectCountItemProperty(specExtraEquipObjectItem));
            
            foreach (IDataField dataField in specExtraEquipObjectItem.DataObject.DataType.DataFields)
            {
                ItemPropertes.Add(new SpecExtraEquipObjectDataFieldItemProperty(dataField));
            }
        
        }

        public override object CreateInstance()
        {
            return null;
        }

        public override object Editor
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        public override bool IsTypeAssignableFrom(Type type)
        {
            return false;
        }

        public override List<IItemProperty> ItemPropertes
        {
            get { return _itemPropertes; }
        }

        public override Type Type
        {
            get { return typeof(SpecExtraEquipObjectItem); }
        }

        public override TypeConverter TypeConverter
        {
            get
            {
                return new ExpandableObjectConverter();
            }
            set
            {
            }
        }
    }
}
