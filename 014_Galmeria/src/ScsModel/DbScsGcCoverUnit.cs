using System;
using Galmeria.CAE;
using Galmeria.Data;
using Galmeria.Reflection;
using Galmeria.Studio;

namespace Galmeria.SCS.DbObjects
{
	/// <summary>
	/// A cover of a tray fitting (bend, tee, cross, passage), counted in pieces: its type and the widths of its
	/// branches pick it for a fitting (GcAutoLinker, GcDbAdaptorService). Made from the old combined supplements by
	/// DbScsGutterSupplement.ConvertToNewUnit.
	/// </summary>
	[DataType(Text = "Крышки фитингов",
		Category = @"Кабеленесущие системы\Лотки\Фитинги",
		ExceptApplication = new[] { ApplicationTypeEnum.SCS })]
	public class DbScsGcCoverUnit : DbAcadDbData
	{
		private static IDbObject _dbEmptyRef;
		private double _countPerBox = 1;
		private ScsGcCoverType _coverType = ScsGcCoverType.BEND;
		private string _mass = "";

		public override Type ObjectType()
		{
			return typeof(ScsGcCoverUnit);
		}

		public override void SetEmptyObject(IDbObject emptyObject)
		{
			_dbEmptyRef = emptyObject;
		}

		public new static IDbObject EmptyObjRef
		{
			get { return _dbEmptyRef; }
		}

		public override string ToString()
		{
			return DbName;
		}

		/// <summary>
		/// Количество крышек в упаковке
		/// </summary>
		[DataFieldPrimitive(Text = "Кол-во в упаковке, шт", Category = "1. Общие параметры", DefaultValue = 1d)]
		[PropertyOrder(109)]
		public double CountPerBox
		{
			get { return _countPerBox <= 0 ? 1 : _countPerBox; }
			set { _countPerBox = value > 0 ? value : 1; }
		}

		/// <summary>
		/// Тип крышки
		/// </summary>
		[DataFieldPrimitive(Text = "Тип крышки", Category = "2. Технические данные", DefaultValue = ScsGcCoverType.BEND)]
		[PropertyOrder(202)]
		public ScsGcCoverType CoverType
		{
			get { return _coverType; }
			set { SetCategoryChangedValue(ref _coverType, value); }
		}

		public int CoverTypeDbEnum
		{
			get { return (int)CoverType; }
			set { CoverType = (ScsGcCoverType)value; }
		}

		[PropertyOrder(300)]
		[DataFieldPrimitive(Text = "Масса, кг", Category = "3. Механические данные")]
		public override string Mass
		{
			get { return _mass; }
			set { _mass = value; }
		}

		/// <summary>
		/// Ширина крышки (bends and passages)
		/// </summary>
		[PropertyOrder(401)]
		[DataFieldPrimitive(Text = "Ширина крышки, мм", Category = "4. Габариты")]
		[DynamicPropertyFilter("CoverType", new[] { "1", "2", "3", "6", "7" })]
		public double CoverWidth { get; set; }

		/// <summary>
		/// Ширина основной ветки (tees and crosses; -1 fits any main width)
		/// </summary>
		[PropertyOrder(403)]
		[DataFieldPrimitive(Text = "Ширина основной ветки, мм", Category = "4. Габариты")]
		[DynamicPropertyFilter("CoverType", new[] { "4", "5" })]
		public double CoverWidth1 { get; set; }

		/// <summary>
		/// Ширина отходящей ветки
		/// </summary>
		[PropertyOrder(404)]
		[DataFieldPrimitive(Text = "Ширина отходящей ветки, мм", Category = "4. Габариты")]
		[DynamicPropertyFilter("CoverType", new[] { "4", "5" })]
		public double CoverWidth2 { get; set; }
	}

	/// <summary>
	/// A tray fitting's cover as a row of the specification.
	/// </summary>
	[SpecTable(Text = "Лотки: Крышки фитингов", Category = "Оборудование системы кабельных каналов\\Лотки")]
	public class ScsGcCoverUnit : AcadDbData
	{
		[SpecField(Text = "Привязка к БД")]
		public new DbScsGcCoverUnit Db { get { return DbRef as DbScsGcCoverUnit; } }

		protected override IDbObject EmptyDbRef()
		{
			return DbScsGcCoverUnit.EmptyObjRef;
		}

		public override string ToString()
		{
			return String.Format("{0} [{1}шт.]", Db.DbName, SpecCount);
		}
	}
}
