namespace Galmeria.CAE
{
	/// <summary>
	/// The categories of the database records' property pages (the text shown as each group's title).
	/// </summary>
	public static class DbCategories
	{
		public const string CommonParameter = "Общие параметры";
		public const string TechnicalData = "Технические данные";
		public const string MechanicData = "Механические данные";
		public const string CalculationParameter = "Расчетные параметры";
	}
}
