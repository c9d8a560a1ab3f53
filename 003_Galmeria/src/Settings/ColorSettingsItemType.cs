/*
 * Describes ColorSettingsRecord to the property grid and holds the property list that
 * ColorSettingItemObject fills. The expandable converter lets the grid unfold the item. No editor
 * is given.
 */
using System;
using System.Collections.Generic;
using Galmeria.Reflection;
using System.ComponentModel;

namespace Galmeria.Settings
{
	class ColorSettingsItemType : ItemType, IItemType
	{
		/// <summary>
		/// Created with the instance; ItemPropertes returns this same list, so Adds made through it
		/// change this type.
		/// </summary>
		List<IItemProperty> _itemPropertes = new List<IItemProperty>();

		public ColorSettingsItemType() :
			base()
		{
			Name = "ColorSettingsItemType";
		}

		#region IItemType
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

		public override List<IItemProperty> ItemPropertes
		{
			get { return _itemPropertes; }
		}

		public override Type Type
		{
			get
			{
				return typeof(ColorSettingsRecord);
			}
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

		#endregion
	}
}
