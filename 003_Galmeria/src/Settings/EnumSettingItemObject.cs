/*
 * Exposes a list of enum setting records as a tree item. Its item type gets one
 * EnumSettingsItemProperty per record, in list order, and is built once in the constructor, so
 * records added to the list later do not appear. The object side is inert: Object returns null,
 * and the save and update methods do nothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Galmeria.Reflection;
using Galmeria.Studio.Tree;

namespace Galmeria.Settings
{
	internal class EnumSettingItemObject<T> : ItemComposite, IItemObject, INotifyPropertyChanged
	{

		private readonly List<EnumSettingsRecord<T>> _settingsRecords;
		private IItemType _itemType;
		
		public EnumSettingItemObject(List<EnumSettingsRecord<T>> settingsRecords)
		{
			_settingsRecords = settingsRecords;
			BuildItemType();
		}

		private void BuildItemType()
		{			
			_itemType = new EnumSettingsItemType<T>();
			foreach (var setting in _settingsRecords)
				_itemType.ItemPropertes.Add(new EnumSettingsItemProperty<T>(setting));
		}

		#region IItemObject implementation

		public IItemType ItemType
		{
			get { return _itemType; }
		}

		public void SaveObject(object objectToSave)
		{
			
		}

		public object Object
		{
			get {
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
