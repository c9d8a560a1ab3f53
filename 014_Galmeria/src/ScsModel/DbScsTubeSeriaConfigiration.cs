using Galmeria.Data;
using Galmeria.Reflection;

namespace Galmeria.SCS.DbObjects
{
	/// <summary>
	/// Конфигурация соединительных элементов труб: for the tubes of one series (TubeSeria), the series of the
	/// bends, tees and crosses that DbTbMountSystem picks its fittings from.
	/// </summary>
	[DataType(Text = "Конфигурации соединительных элементов труб", Category = @"Кабеленесущие системы\Трубы")]
	public class DbScsTubeSeriaConfigiration : DbObject
	{
		private string _dbName = "";

		[DataFieldPrimitive(Name = "DbName", Text = "Обозначение", Main = true, Category = "1. Общие параметры")]
		[PropertyOrder(100)]
		public override string DbName
		{
			get { return _dbName; }
			set { _dbName = value; }
		}

		/// <summary>
		/// Серия труб
		/// </summary>
		[DataFieldPrimitive(Text = "Серия труб", Category = "2. Серии")]
		[PropertyOrder(200)]
		public string TubeSeria { get; set; }

		/// <summary>
		/// Серия углов
		/// </summary>
		[DataFieldPrimitive(Text = "Серия углов", Category = "2. Серии")]
		[PropertyOrder(201)]
		public string AngleSeria { get; set; }

		/// <summary>
		/// Серия тройников
		/// </summary>
		[DataFieldPrimitive(Text = "Серия тройников", Category = "2. Серии")]
		[PropertyOrder(202)]
		public string TripleSeria { get; set; }

		/// <summary>
		/// Серия крестовин
		/// </summary>
		[DataFieldPrimitive(Text = "Серия крестовин", Category = "2. Серии")]
		[PropertyOrder(203)]
		public string CrossSeria { get; set; }

		public override string ToString()
		{
			return DbName;
		}
	}
}
