using System;

namespace Galmeria.Utils
{
	/// <summary>
	///  Класс для перевода угла из градусов в радианы и наоборот
	/// </summary>
	public static class AngleConverter
	{
		/// <summary>
		///  Перевод угла из градусов в радианы
		/// </summary>
		/// <param name="degree">Угол в градусах</param>
		/// <returns>Угол в радианах</returns>
		public static double GetRadiansFromDegrees(double degree)
		{
			// Example: 90 degrees gives 90 / 180 * pi = pi/2, about 1.5708.
			var rad = (degree / 180.0) * Math.PI;
			return rad;
		}

		/// <summary>
		///  Перевод угла из радиан в градусы
		/// </summary>
		/// <param name="rad">Угол в радианах</param>
		/// <returns>Угол в градусах</returns>
		public static double GetDegreeFromRadians(double rad)
		{
			// No normalization is done, so pi gives 180 and 3*pi gives 540.
			var degree = (rad / Math.PI) * 180.0;
			return degree;
		}
	}
}
