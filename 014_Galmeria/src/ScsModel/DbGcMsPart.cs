using System;
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.Data;
using Galmeria.Studio.Reflection;
using Galmeria.Studio.Tree;

namespace Galmeria.SCS
{
	/// <summary>
	/// A part of a tray series configuration (DbScsGcSeriaConfigiration): a typical element that can be switched
	/// off (IsEnabled) or kept out of the bill of materials (IsUse), with the "add components" menu of DbCcMsPart.
	/// </summary>
	[ItemSerializable]
	public class DbGcMsPart : DbKitItem
	{
		public DbGcMsPart()
		{
			IsEnabled = true;
			IsUse = true;
		}

		/// <summary>
		/// Активность
		/// </summary>
		[Galmeria.Reflection.Property(Text = "Активность")]
		[DatabaseSerializable]
		public bool IsEnabled { get; set; }

		/// <summary>
		/// Учитывать в СМ
		/// </summary>
		[Galmeria.Reflection.Property(Text = "Учитывать в СМ")]
		[DatabaseSerializable]
		public bool IsUse { get; set; }

		/// <summary>
		/// True for the parts that pick their own catalogue elements by series.
		/// </summary>
		public virtual bool IsSubDbElements
		{
			get { return false; }
		}

		public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
		{
			var result = new List<ContextMenuCommandItem>();

			if (!isReadOnly)
			{
				var addParts = new ContextMenuCommandItem("Добавить комплектующие");
				addParts.Image = Galmeria.Platform.Images.AddRow;
				addParts.ClickDelegate = AddPartsClick;
				result.Add(addParts);
			}
			return result;
		}

		/// <summary>
		/// Добавление комплектующих
		/// </summary>
		protected virtual void AddPartsClick(MenuItemClickEventArgs eventArgs)
		{
			var types = GetUtilityTypes();
			if (types.Count == 0)
				return;

			var utilityObject = Galmeria.Acad.ToolwareModule.DatabaseProxy.SelectDbObjectFromTables(types, UserSelectPredicate) as IDbObject;
			if (utilityObject == null)
				return;

			if (DataSource == null)
				return;

			var dataTypedSource = DataSource.DataTypedSources[utilityObject.GetType()];
			if (dataTypedSource == null)
				return;

			var utilityUnit = new DbUtilityUnit();
			Children.Add(utilityUnit);
			utilityUnit.UtilityTypeId = dataTypedSource.Name;
			utilityUnit.DbId = utilityObject.DbId;
			utilityUnit.UtilityObject = utilityObject;
			utilityUnit.Image = utilityUnit.Image;
			Kit.OnStructureChanged();
		}

		protected virtual bool UserSelectPredicate(object obj)
		{
			return true;
		}

		protected virtual List<Type> GetUtilityTypes()
		{
			return new List<Type>() { typeof(Galmeria.CAE.DbCaeMaterialUtilitySet), typeof(DbObjects.DbCaeMaterialUtility) };
		}

		public override System.Enum Image
		{
			get { return Galmeria.ObjectLib.WireCommon.Images.CanalMountSystem; }
		}
	}
}
