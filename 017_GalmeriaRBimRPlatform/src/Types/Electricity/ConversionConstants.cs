/*
 * Area conversion factor in square feet per square meter.
 */
namespace Galmeria.RBim.RPlatform.Types.Electricity
{
	public static class ConversionConstants
	{
		/// <summary>
		/// Multiplying square meters by this value gives square feet; for example, 2 m² × 10.7639 =
		/// 21.5278 ft².
		/// </summary>
		public const double SquareFeetInSquareMeters = 10.7639;
	}
}
