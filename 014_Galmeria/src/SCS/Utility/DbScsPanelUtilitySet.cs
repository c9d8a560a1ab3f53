/*
 * Persisted utility set for panel kits. It receives a default name and reports panel utility units
 * and CAE material utilities as the types it uses.
 */
using Galmeria.Data;
using System;
using System.Collections.Generic;
using Galmeria.SCS.DbObjects;
using Galmeria.Studio;
using Galmeria.Studio.Reflection;

namespace Galmeria.SCS.Utility
{
	/// <summary>
	/// Комплектации панелей
	/// </summary>
	[Galmeria.Studio.Reflection.ItemSerializable]
	[Galmeria.Data.DataType(Text = "Комплектации панелей", Category = "Материалы и комплектации")]
	public class DbScsPanelUtilitySet : Galmeria.Acad.DbUtilitySet
	{
		public DbScsPanelUtilitySet()
			: base()
		{
			Name = "Комплектация панели";
		}

		/// <summary>
		/// Получение типов оборудования
		/// </summary>
		/// <returns></returns>
		public override List<Type> GetUtilityTypes()
		{
			// A new list on every call, so changing it does not affect later calls.
			List<Type> res = new List<Type>() { typeof(DbScsPanelUtilityUnit), typeof(DbCaeMaterialUtility) };
			return res;
		}
	}
}
