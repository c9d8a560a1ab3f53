/*
 * Wraps one project device type as a kit entry. The entry shows the device type's database name as
 * its cached text and picks an icon from that type's system type. Its context menu is the base
 * menu with a removal entry added. The device type is serialized as a database object reference.
 */
using System;
using System.Collections.Generic;
using Galmeria.Data;
using Galmeria.Studio.Tree;

namespace Galmeria.OPS.DbObjects
{
	[global::Galmeria.Studio.Reflection.ItemSerializable]
	public class DbDeviceTypeKitItem : DbKitItem
	{
		/// <summary>
		/// Starts as a new, empty device type, so an item built with the parameterless constructor
		/// still has a DeviceType for Text and Image to read.
		/// </summary>
		private DbOpsDeviceType _deviceType = new DbOpsDeviceType();

		public DbDeviceTypeKitItem()
		{

		}

		public DbDeviceTypeKitItem(DbOpsDeviceType deviceType)
		{
			DeviceType = deviceType;
		}

		#region DbKitItem Members

		/// <summary>
		/// The base menu is built first, then the "Удалить" entry is appended to it, with
		/// isReadOnly passed through to AddRemoveMenuItem.
		/// </summary>
		public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
		{
			List<ContextMenuCommandItem> menuList = base.GetMenuItems(isReadOnly);
			AddRemoveMenuItem(isReadOnly, menuList, "Удалить");
			return menuList;
		}

		#endregion

		/// <summary>
		/// Текст объекта используемый для кэширования на сервере
		/// </summary>
		public override string Text
		{
			get { return DeviceType.DbName; }
		}

		/// <summary>
		/// Тип устройства параектный
		/// </summary>
		[DatabaseSerializable(PropertyType = Galmeria.Data.DbSerializablePropertyType.DbObject)]
		public DbOpsDeviceType DeviceType
		{
			get { return _deviceType; }
			set { _deviceType = value; }
		}

		public override Enum Image
		{
			get
			{
				// Each system type maps to its own icon. ANY and any value not listed here both
				// fall back to the user icon.
				switch (DeviceType.SystemType)
				{
					case OpsSystemType.FIRE:
						return OpsImages.FireImage;
					case OpsSystemType.SECURITY:
						return OpsImages.SecurityImage;
					case OpsSystemType.TECHNIC:
						return OpsImages.TechnicImage;
					case OpsSystemType.ANY:
						return OpsImages.UserImage;
					case OpsSystemType.SCA:
						return OpsImages.ScaImage;
					case OpsSystemType.NOTIFY:
						return OpsImages.AlarmImage;
					default:
						return OpsImages.UserImage;
				}
			}
		}

		public override string Category
		{
			get { return "Типы устройств для подключения"; }
		}
	}
}
