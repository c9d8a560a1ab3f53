using System;
using Galmeria.CAE;
using Galmeria.Data;
using Galmeria.Reflection;

namespace Galmeria.SCS.DbObjects
{
	/// <summary>
	/// A component of a patch panel (the panel's kit, DbScsPanelUtilitySet, lists it beside the materials); as a
	/// specification row it is a ScsPanelUtilityUnit.
	/// </summary>
	[DataType(Name = "ScsPanelUtilityUnit", Text = "Комплектующие панелей", Category = "Устройства\\Монтажные шкафы и панели")]
	public class DbScsPanelUtilityUnit : DbAcadDbData
	{
		private static IDbObject _dbEmptyRef;
		private string _mass = "";

		public override Type ObjectType()
		{
			return typeof(ScsPanelUtilityUnit);
		}

		public override void SetEmptyObject(IDbObject emptyObject)
		{
			_dbEmptyRef = emptyObject;
		}

		public static IDbObject EmptyObjRef
		{
			get { return _dbEmptyRef; }
		}

		[PropertyOrder(300)]
		[DataFieldPrimitive(Text = "Масса, кг", Category = "3. Механические данные")]
		public override string Mass
		{
			get { return _mass; }
			set { _mass = value; }
		}

		public override string ToString()
		{
			return DbName;
		}
	}

	/// <summary>
	/// A patch panel's component as a row of the specification.
	/// </summary>
	[SpecTable(Text = "Комплектующие панелей", Category = "Оборудование распределительного узла")]
	public class ScsPanelUtilityUnit : AcadDbData
	{
		[SpecField(Text = "Привязка к БД")]
		public new DbScsPanelUtilityUnit Db
		{
			get { return DbRef as DbScsPanelUtilityUnit; }
		}

		protected override IDbObject EmptyDbRef()
		{
			return DbScsPanelUtilityUnit.EmptyObjRef;
		}

		public override string ToString()
		{
			return string.Format("{0} [{1}шт.]", Db.DbName, SpecCount);
		}
	}
}
