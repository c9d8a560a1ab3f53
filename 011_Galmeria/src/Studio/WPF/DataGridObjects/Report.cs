/*
 * Holds the column model and the bound data list for a data grid. Initialize clears state, stores
 * the item type and list, and reads attributes of type T from the item type's public properties.
 * Only visible attributes are kept, together with their property types, and the item type is
 * registered in the property map. CreateColumn turns an attribute into a ReportColumn with enum,
 * bool or color flags. GetObjectData and GetObjectProperty then format each object's values per
 * column by matching properties through resource-resolved attribute names.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Collections;
using Galmeria.Reflection;
using Galmeria.Utils;

namespace Galmeria.Studio.WPF.DataGridObjects
{


    internal sealed class Report
    {
        /// <summary>
        /// Maps each runtime type to its ItemViewableAttribute-marked properties, keyed by the
        /// resolved attribute name, so a column matches a property by name and any registered type
        /// with a same-named attribute fills it.
        /// </summary>
        public class PropertiesDictionary : Dictionary<Type, Dictionary<string, PropertyInfo>>
        {
            /// <summary>
            /// Returns null when the column has no attribute, the attribute has no Name, or the
            /// type has no property under that name. The owner's type must already be registered,
            /// since the type indexer throws KeyNotFoundException otherwise.
            /// </summary>
            public PropertyInfo GetProperty(object owner, ReportColumn column)
            {
                if (owner == null) throw new ArgumentNullException();
                if (column.ItemViewableAttribute == null) return null;
                string columnName = "";
                if (column.ItemViewableAttribute.Name != null)
                {
                    columnName = ResourceExtractor.ExtractString(column.ItemViewableAttribute.Name);
                }
                else
                    return null;
                if (!this[owner.GetType()].ContainsKey(columnName))
                    return null;
                return this[owner.GetType()][columnName];
            }



        }



        private List<ReportColumn> _columns = new List<ReportColumn>();
        /// <summary>
        /// Keyed by the attribute's Name.ToString() and filled only for visible attributes in
        /// RetriveAttributes; GetColumnType reads it.
        /// </summary>
        private Dictionary<string, Type> _columnTypes = new Dictionary<string, Type>();
        private PropertiesDictionary propertyList = new PropertiesDictionary();
        private List<ItemViewableAttribute> _itemViewableList = new List<ItemViewableAttribute>();
        /// <summary>
        /// Keyed by the CLR property name, unlike the property map, which uses the resolved display
        /// name.
        /// </summary>
        private Dictionary<string, ItemViewableAttribute> _itemViewableByPrps = new Dictionary<string, ItemViewableAttribute>();
        private Type _typeOfItems;
        /// <summary>
        /// Stays null until Initialize or the DataList setter runs; AddObject, SwapItems and the
        /// index overload of GetObjectPropertyValue all need it set.
        /// </summary>
        private IList dataList;


        public List<ReportColumn> ColumnList
        {
            get
            {
                return this._columns;
            }
            set
            {
                this._columns = value;
            }
        }


        public PropertiesDictionary Properties
        {
            get
            {
                return this.propertyList;
            }
        }

        public List<ItemViewableAttribute> ItemViewableAttributeList
        {
            get
            {
                return _itemViewableList;
            }
        }

        public Dictionary<string, ItemViewableAttribute> ItemViewableByPrps
        {
            get
            {
                return _itemViewableByPrps;
            }
        }

        public Type TypeOfItems
        {
            get
            {
                return _typeOfItems;
            }
            set
            {
                _typeOfItems = value;
            }
        }

        public IList DataList 
        {
            get
            {
                return this.dataList;
            }
            set
            {
                this.dataList = value;
            }
        }






        /// <summary>
        /// Leaves _columnTypes, _itemViewableByPrps, the item type and the data list as they are;
        /// RetriveAttributes later overwrites those dictionaries by key.
        /// </summary>
        public void Clear()
        {
            this._itemViewableList.Clear();
            this.propertyList.Clear();
            this._columns.Clear();
        }

        /// <summary>
        /// Throws KeyNotFoundException for an attribute that RetriveAttributes did not record as
        /// visible.
        /// </summary>
        private Type GetColumnType(ItemViewableAttribute colinfo)
        {
            return this._columnTypes[colinfo.Name.ToString()];
        }


        /// <summary>
        /// A null object is still appended to the list, but no type is registered for it.
        /// </summary>
        public void AddObject(object obj)
        {
            this.dataList.Add(obj);
            if (obj == null) return;
            if (!this.propertyList.ContainsKey(obj.GetType()))
                AddNewTypeToPropertyList(obj.GetType());
        }



        /// <summary>
        /// Clear must run first, because AddNewTypeToPropertyList uses Dictionary.Add, which throws
        /// ArgumentException if the item type is already registered.
        /// </summary>
        public void Initialize<T>(Type typeOfItems, IList list) where T : ItemViewableAttribute
        {
            this.Clear();
            this._typeOfItems = typeOfItems;
            this.dataList = list;
            RetriveAttributes<T>();
        }

        /// <summary>
        /// Uses only the first attribute on each property, under the key "" when Name is null. Two
        /// properties on one type that resolve to the same name make pd.Add throw.
        /// </summary>
        private void AddNewTypeToPropertyList(Type objectType)
        {
            Dictionary<string, PropertyInfo> pd = new Dictionary<string, PropertyInfo>();
            propertyList.Add(objectType, pd);
            foreach (PropertyInfo propertyInfo in objectType.GetProperties())
            {

                ItemViewableAttribute[] IvaList = (ItemViewableAttribute[])propertyInfo.GetCustomAttributes(typeof(ItemViewableAttribute), true);
                if (IvaList.Length > 0)
                {
                    ItemViewableAttribute reportColumnAttribute = IvaList[0];
                    string prpKey = "";
                    if (reportColumnAttribute.Name != null)
                    {
                        prpKey = ResourceExtractor.ExtractString(reportColumnAttribute.Name);
                    }
                    pd.Add(prpKey, propertyInfo);
                }
            }
        }


        private void RetriveAttributes<T>()
             where T : ItemViewableAttribute
        {
            PropertyInfo[] localPropList = _typeOfItems.GetProperties();
            foreach (PropertyInfo pInfo in localPropList)
            {

                T[] attList = (T[])pInfo.GetCustomAttributes(typeof(T), true);
                if (attList.Length > 0)
                {
                    T itemAttribute = attList[0];
                    // Hidden attributes are skipped entirely, so they get no column type and no
                    // list entry.
                    if (itemAttribute.Visible)
                    {
                        _columnTypes[itemAttribute.Name.ToString()] = pInfo.PropertyType;
                        _itemViewableList.Add(itemAttribute);
                        _itemViewableByPrps[pInfo.Name]=itemAttribute;
                    }
                }

            }

            // List.Sort with the default comparer needs IComparable elements, so sorting happens
            // only when T implements it; otherwise the list keeps reflection order.
            if (typeof(T).GetInterface(typeof(IComparable).Name) != null)
                _itemViewableList.Sort();

            {
                // Registers and scans the item type so its columns resolve their properties.
                AddNewTypeToPropertyList(this._typeOfItems);
            }

        }


        public ReportColumn CreateColumn(ItemViewableAttribute itemViewable)
        {
            ReportColumn col = new ReportColumn();
            if (itemViewable == null) return col;
            col.ItemViewableAttribute = itemViewable;

            // Only one flag is set per column, tested in the order enum, bool, CwColor; any other
            // type leaves all three false.
            Type colType = GetColumnType(itemViewable);
            if (colType.IsEnum==true)
                col.IsEnum = true;
            else if (colType== typeof(bool))
                col.IsBool = true;
            else if (colType== typeof(CwColor))
                col.IsColor = true;
            return col;

        }








        private string YES
        {
            get
            {
                return "Да";
            }
        }
        private string NO
        {
            get
            {
                return "Нет";
            }
        }

        /// <summary>
        /// Example: SwapItems(5, 3) sets row1 to 3; the item at 3 is removed, the next item shifts
        /// up to 3, and the item is reinserted at 4. Rows 3 and 4 therefore trade places, which is
        /// a swap when the two rows are adjacent.
        /// </summary>
        public void SwapItems(int row1, int row2)
        {
            if (row1 > row2)
                row1 = row2;
            object item = dataList[row1];
            dataList.Remove(item);
            dataList.Insert(row1 + 1, item);
        }


        public string[] GetObjectData(object obj)
        {

            // Registers unseen runtime types lazily, so the per-column lookups that follow do not
            // throw for objects added without AddObject.
            if (!this.propertyList.ContainsKey(obj.GetType()))
                AddNewTypeToPropertyList(obj.GetType());
            // One string per column, in ColumnList order.
            string[] item = new string[this._columns.Count];

            Dictionary<string, PropertyInfo> typeProperties = this.propertyList[obj.GetType()];

            for (int i = 0; i < _columns.Count; i++)
            {
                item[i] = GetObjectProperty(i, obj);
            }
            return item;
        }



        public string GetObjectProperty(int columnId, object obj)
        {

            object val = GetObjectPropertyValue(columnId, obj);
 
            // A null object or a column with no matching property yields an empty string.
            if (val == null)
                return "";
                       
            ReportColumn column = _columns[columnId];
            // Enums are formatted through EnumManager with the recorded column type, bools become
            // the YES/NO strings, and everything else uses ToString.
            if (column.IsEnum)
                return EnumManager.GetStringValue(GetColumnType(column.ItemViewableAttribute), val);
            if (column.IsBool)
            {
                if (((bool)val) == false)
                    return NO;
                return YES;
            }
            return val.ToString();
        }


        public object GetObjectPropertyValue(int columnId, object obj)
        {

            if (obj == null)
                return null;

            ReportColumn column = _columns[columnId];

            // Unlike GetObjectData, this path does not register the object's type first.
            PropertyInfo pi = this.propertyList.GetProperty(obj, column);
            if (pi == null)
                return null;

            object val = pi.GetValue(obj, null);

            return val;
        }

        public object GetObjectPropertyValue(int columnId, int objId)
        {
            // Indexes into the data list, so an out-of-range objId throws from the list.
            return GetObjectPropertyValue(columnId, this.dataList[objId]);
        }
    }


}
