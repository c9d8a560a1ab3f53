/*
 * Presents a list of color settings as one property-grid item. The constructor builds a
 * ColorSettingsItemType with one ColorSettingsItemProperty per record, in list order. Object
 * returns null and the save and update methods do nothing, so edits reach the records only through
 * each property's SetValue.
 */
using System;
using System.Collections.Generic;
using Galmeria.Reflection;
using Galmeria.Studio.Tree;
using System.Windows.Controls;
using Galmeria.Studio.Utils;
using Galmeria.Wpf.PropertyGrid.Editors;
using Galmeria.Utils;

namespace Galmeria.Settings
{
	class ColorSettingItemObject : ItemComposite, IItemObject
	{
		/// <summary>
		/// Holds the caller's list by reference; its records are changed in place.
		/// </summary>
		List<ColorSettingsRecord> _colorSettingsRecords;
		private IItemType _itemType;
    
		public ColorSettingItemObject(List<ColorSettingsRecord> colorSettingsRecords)
		{
			_colorSettingsRecords = colorSettingsRecords;
			BuildItemType();
		}

		private void BuildItemType()
		{
			_itemType = new ColorSettingsItemType();
			// An empty list gives a type with no properties.
			foreach (var colorSettingsRecord in _colorSettingsRecords)
			{
				_itemType.ItemPropertes.Add(new ColorSettingsItemProperty(colorSettingsRecord));
			}
		}

		#region IItemObject
		public IItemType ItemType
		{
			get { return _itemType; }
		}

		public void SaveObject(object objectToSave)
		{
		}

		public object Object
		{
			get
			{
				return null;
			}
		}

		public void StopUpdate()
		{
		}

		public void BeginUpdate()
		{
		}
		#endregion
	}
}
