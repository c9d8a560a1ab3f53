/*
 * Holds the columns, item type and data list of a grid and reads display strings from items by
 * reflection. Initialize clears state, scans the item type for visible attributes of type T, and
 * records each one's property type and its property name. CreateColumn sets a column's enum, bool
 * or color flag from that recorded type. Values are then looked up per item through a map from
 * runtime type and column display name to PropertyInfo. Initialize must run before AddObject,
 * CreateColumn or any value lookup, and value lookups index into ColumnList.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

using Galmeria.Utils;
using Galmeria.Reflection;

namespace Galmeria.Studio.WPF.DataGridObjects
{
	/// <summary>
	///  "Отчет" по данным. Содержит список столбцов и механизмы работы с ними.
	/// </summary>
	sealed class Report
	{
		/// <summary>
		/// Maps each registered runtime type to its columns, keyed by display name as extracted
		/// from resources, and each name to its PropertyInfo.
		/// </summary>
		public class PropertiesDictionary : Dictionary<Type, Dictionary<string, PropertyInfo>>
		{
			public PropertyInfo GetProperty(object owner, ReportColumn column)
			{
				if (owner == null)
					throw new ArgumentNullException();

				if (column.ItemViewableAttribute == null)
					return null;

				string colName = "";
				if (column.ItemViewableAttribute.Name != null)
					colName = ResourceExtractor.ExtractString(column.ItemViewableAttribute.Name);
				else
					return null;

				// The owner's runtime type must already be registered, or the indexer throws
				// KeyNotFoundException.
				if (!this[owner.GetType()].ContainsKey(colName))
					return null;

				return this[owner.GetType()][colName];
			}
		}


		#region Fields

		private List<ReportColumn> _columns = new List<ReportColumn>();
		/// <summary>
		/// Keyed by the attribute's raw Name.ToString(), not the resource-extracted name used by
		/// the property map.
		/// </summary>
		private Dictionary<string, Type> _columnTypes = new Dictionary<string, Type>();
		private PropertiesDictionary propertyList = new PropertiesDictionary();
		private Type _typeOfItems;
		private IList dataList;
		private List<ItemViewableAttribute> _itemViewableList = new List<ItemViewableAttribute>();
		/// <summary>
		/// Keyed by the CLR property name.
		/// </summary>
		private Dictionary<string, ItemViewableAttribute> _itemViewableByPrps = new Dictionary<string, ItemViewableAttribute>();

		#endregion // Fields


		#region Props

		public List<ReportColumn> ColumnList
		{
			get { return _columns; }
			set { _columns = value; }
		}

		public PropertiesDictionary Properties
		{
			get { return propertyList; }
		}

		public List<ItemViewableAttribute> ItemViewableAttributeList
		{
			get { return _itemViewableList; }
		}

		public Dictionary<string, ItemViewableAttribute> ItemViewableByPrps
		{
			get { return _itemViewableByPrps; }
		}

		public Type TypeOfItems
		{
			get { return _typeOfItems; }
			set { _typeOfItems = value; }
		}

		public IList DataList
		{
			get { return dataList; }
			set { dataList = value; }
		}

		#endregion // Props

		/// <summary>
		/// Empties the attribute list, property map and columns; the column-type and by-property
		/// maps keep their entries and are only overwritten key by key.
		/// </summary>
		public void Clear()
		{
			_itemViewableList.Clear();
			propertyList.Clear();
			_columns.Clear();
		}

		private Type GetColumnType(ItemViewableAttribute colinfo)
		{
			return _columnTypes[colinfo.Name.ToString()];
		}


		public void AddObject(object obj)
		{
			// Null items are appended to the list too but register no type.
			dataList.Add(obj);
			if (obj == null)
			{
				return;
			}
			if (!propertyList.ContainsKey(obj.GetType()))
			{
				AddNewTypeToPropertyList(obj.GetType());
			}
		}

		public void Initialize<T>(Type typeOfItems, IList list) where T : ItemViewableAttribute
		{
			// Clearing first matters because RetriveAttributes adds the item type to the property
			// map with Dictionary.Add, which throws on a key that is already present.
			Clear();
			_typeOfItems = typeOfItems;
			dataList = list;
			RetriveAttributes<T>();
		}

		private void AddNewTypeToPropertyList(Type objectType)
		{
			Dictionary<string, PropertyInfo> colToProp = new Dictionary<string, PropertyInfo>();
			propertyList.Add(objectType, colToProp);

			PropertyInfo[] propertyInfoArray = objectType.GetProperties();

			ItemViewableAttribute[] attrs;

			foreach (PropertyInfo propertyInfo in propertyInfoArray)
			{
				// Attributes are looked up including inherited ones, and only the first match is
				// used.
				attrs = (ItemViewableAttribute[])propertyInfo.GetCustomAttributes(typeof(ItemViewableAttribute), true);

				if (attrs.Length > 0)
				{
					ItemViewableAttribute attr = attrs[0];

					string colName = "";
					if (attr.Name != null)
						colName = ResourceExtractor.ExtractString(attr.Name);
					// A null attribute name maps to the empty string. Two properties with the same
					// extracted name make Add throw.
					colToProp.Add(colName, propertyInfo);
				}
			}
		}

		private void RetriveAttributes<T>() where T : ItemViewableAttribute
		{
			PropertyInfo[] propertyInfoArray = _typeOfItems.GetProperties();

			T[] attrs;

			foreach (PropertyInfo propertyInfo in propertyInfoArray)
			{
				attrs = (T[])propertyInfo.GetCustomAttributes(typeof(T), true);

				if (attrs.Length > 0)
				{
					T attr = attrs[0];
					// Invisible properties get no column type, so CreateColumn throws for their
					// attributes.
					if (attr.Visible)
					{
						_columnTypes[attr.Name.ToString()] = propertyInfo.PropertyType;
						_itemViewableList.Add(attr);
						_itemViewableByPrps[propertyInfo.Name] = attr;
					}
				}
			}

			// Sorting happens only when the attribute type implements IComparable; otherwise the
			// list keeps reflection's property order.
			if (typeof(T).GetInterface(typeof(IComparable).Name) != null)
			{
				_itemViewableList.Sort();
			}

			{
				// Registers and scans the item type so its columns resolve their properties.
				AddNewTypeToPropertyList(_typeOfItems);
			}


		}

		public ReportColumn CreateColumn(ItemViewableAttribute itemViewable)
		{
			ReportColumn reportColumn = new ReportColumn();

			// A null attribute yields a column with no attribute and no flags.
			if (itemViewable == null)
			{
				return reportColumn;
			}
			reportColumn.ItemViewableAttribute = itemViewable;
			Type colType = GetColumnType(itemViewable);

			// The flags are exclusive and checked in order: enum, then bool, then CwColor.
			if (colType.IsEnum)
			{
				reportColumn.IsEnum = true;
			}
			else if (colType == typeof(bool))
			{
				reportColumn.IsBool = true;
			}
            else if (colType == typeof (CwColor))
            {
                reportColumn.IsColor = true;
            }
			return reportColumn;
		}

		public void SwapItems(int row1, int row2)
		{
			// Moves the item at the smaller index one place down, which swaps two adjacent rows.
			// For rows 3 and 2, the item at 2 moves to 3.
			if (row1 > row2)
				row1 = row2;
			object obj = dataList[row1];
			dataList.Remove(obj);
			dataList.Insert(row1 + 1, obj);
		}

		public string[] GetObjectData(object obj)
		{
			if(!propertyList.ContainsKey(obj.GetType()))
				AddNewTypeToPropertyList(obj.GetType());

			// One string per column, in ColumnList order.
			string[] arrStr = new string[_columns.Count];
			Dictionary<string, PropertyInfo> colToProps = propertyList[obj.GetType()];

			for (int i = 0; i < _columns.Count; i++)
			{
				arrStr[i] = GetObjectProperty(i, obj);
			}

			return arrStr;
		}

		public string GetObjectProperty(int columnId, object obj)
		{
			var value = GetObjectPropertyValue(columnId, obj);
			if (value == null)
			{
				// Missing items or properties and null values all display as an empty string.
				return "";
			}
			ReportColumn column = _columns[columnId];

			if (column.IsEnum)
			{
				// Enum text comes from EnumManager using the column's recorded property type.
				return EnumManager.GetStringValue(GetColumnType(column.ItemViewableAttribute), value);
			}
            
			if (column.IsBool)
			{
				if ((bool)value == false)
				{
					return NO;
				}
				else
				{
					return YES;
				}
			}
			
			return value.ToString();
		}

		public object GetObjectPropertyValue(int columnId, object obj)
		{
			if (obj == null)
				return null;

			ReportColumn column = _columns[columnId];
			// Resolved through the item's runtime type, so subclasses have their own property map
			// entries.
			PropertyInfo propInfo = propertyList.GetProperty(obj, column);

			if (propInfo == null)
				return null;

			object value = propInfo.GetValue(obj, null);
			return value;
		}

		public object GetObjectPropertyValue(int columnId, int objId)
		{
			return GetObjectPropertyValue(columnId, dataList[objId]);
		}

		private string YES
		{
			get { return "Да"; }
		}
		private string NO
		{
			get { return "Нет"; }
		}
	}
}
