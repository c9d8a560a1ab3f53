using System;
using System.Collections.Generic;
using Galmeria.Extensions;
using Galmeria.Utils.Point3d;
using Galmeria.Utils.Segment;

namespace Galmeria.Utils
{
	/// <summary>
	///  Класс содержит ряд математических методов для ускорения процесса разработки
	/// </summary>
	public static class MathUtils
	{
		/// <summary>
		///  Метод проецирует точку на фигуру и выдает корректированные (вставленные) координаты точки
		/// </summary>
		/// <param name="pickPoint">Исходная точка для проекции на фигуру</param>
		/// <param name="vertices">Вершины фигуры</param>
		/// <param name="tolerance">Допустимое значение проекции точек на поверхность фигуры</param>
		/// <param name="onlyPerpendicular">
		///  Параметр определяет возможность расчета проекции не только на поверхность фигуры, но и на плоскость, её содержащую
		/// </param>
		/// <returns>Возвращает точку пересечения проецируемой точки и её проекции на фигуру или plane, содержащую её</returns>
		public static InsertedPoint GetInsertPointByPickPoint(Point3d.Point3d pickPoint, IList<Point3d.Point3d> vertices, double tolerance, bool onlyPerpendicular)
		{
			// min stays -1 until the first segment is accepted. An index of -1 means none was
			// accepted.
			double min = -1;
			var index = -1;
			var closestPoint = Point3d.Point3d.Invalid;
			// Each segment joins vertices[i-1] and vertices[i]. The closing edge back to
			// vertices[0] is not tested. Fewer than two vertices give a null result.
			for (var i = 1; i < vertices.Count; i++)
			{
				var segment = new Segment.Segment(vertices[i - 1], vertices[i]);
				var point = segment.GetClosestPointTo(pickPoint);
				var distance = pickPoint - point;
				// The Equals check is needed because IsPerpendicular returns false for a zero
				// offset. Without it, a pick point lying on the segment would be rejected.
				if (!point.Equals(pickPoint) && onlyPerpendicular && !IsPerpendicular(distance, segment.Vector))
				{
					continue;
				}

				// Only a strictly closer point replaces the current one, so on a tie the earlier
				// segment is kept.
				if (min >= 0 && min <= distance.Length())
				{
					continue;
				}

				// Tolerance is relative to segment length. A distance of 0.5 from a segment of
				// length 10 gives 0.05, accepted only if tolerance exceeds 0.05. Zero-length
				// segments are skipped, which also avoids dividing by zero.
				if (segment.Length <= 0 || distance.Length() / segment.Length >= tolerance)
				{
					continue;
				}

				index = i;
				closestPoint = point;
				min = distance.Length();
			}
			// index is either -1 or at least 1, so null means no segment qualified.
			return index > 0 ? new InsertedPoint(index, closestPoint) : null;
		}

		/// <summary>
		///  Метод проверяет одинаково ли направлены вектора
		/// </summary>
		/// <param name="vectorOne">Первый вектор</param>
		/// <param name="vectorTwo">Второй вектор</param>
		/// <returns>true в случае одинакового направления векторов, false в другом случае</returns>
		public static bool IsCodirectional(Point3d.Point3d vectorOne, Point3d.Point3d vectorTwo)
		{
			if (!IsParallel(vectorOne, vectorTwo))
			{
				return false;
			}

			// The product of the two unit vectors serves as the cosine. Same-direction parallels
			// give a positive value and opposite ones a negative value.
			var cosA = vectorOne.Normalize() * vectorTwo.Normalize();
			return cosA > 0;
		}

		/// <summary>
		///  Метод проверяет параллельны ли вектора, или нет
		/// </summary>
		/// <param name="vectorOne">Первый вектор</param>
		/// <param name="vectorTwo">Второй вектор</param>
		/// <returns>true в случае параллельности векторов, false в другом случае</returns>
		public static bool IsParallel(Point3d.Point3d vectorOne, Point3d.Point3d vectorTwo)
		{
			// Zero-length vectors are reported as not parallel to anything.
			if (vectorOne.IsZeroLength)
			{
				return false;
			}

			if (vectorTwo.IsZeroLength)
			{
				return false;
			}

			// По своему свойству кросс-произведение векторов равняется нулю, если вектора параллельны
			var crossProduct = vectorOne.Normalize().CrossProduct(vectorTwo.Normalize());
			return crossProduct.IsZeroLength;
		}

		/// <summary>
		///  Метод возвращает угол между векторами
		/// </summary>
		/// <param name="vectorOne">Первый вектор</param>
		/// <param name="vectorTwo">Второй вектор</param>
		/// <returns>Угол между векторами</returns>
		public static double AngleBetweenVectors(Point3d.Point3d vectorOne, Point3d.Point3d vectorTwo)
		{
			if (vectorOne.IsZeroLength)
			{
				return 0;
			}

			if (vectorTwo.IsZeroLength)
			{
				return 0;
			}

			vectorOne = vectorOne.Normalize();
			vectorTwo = vectorTwo.Normalize();

			// Atan2 of the cross product length and the unit-vector product gives the unsigned
			// angle in [0, pi]. Perpendicular unit vectors give atan2(1, 0) = pi/2. A zero-length
			// input returns 0.
			var cosA = vectorOne.CrossProduct(vectorTwo).Length();
			var sinA = vectorOne * vectorTwo;
			var angle = Math.Atan2(cosA, sinA);
			return angle;
		}

		/// <summary>
		///  Метод возвращает угол между векторами используя вектор отсчета
		/// </summary>
		/// <param name="vectorOne">Первый вектор</param>
		/// <param name="vectorTwo">Второй вектор</param>
		/// <param name="referenceVector">Вектор отсчета</param>
		/// <returns>Угол между векторами</returns>
		public static double AngleBetweenVectors(Point3d.Point3d vectorOne, Point3d.Point3d vectorTwo, Point3d.Point3d referenceVector)
		{
			// When the normal points against referenceVector, the unsigned angle a becomes 2*pi -
			// a, so pi/2 becomes 3*pi/2. Parallel vectors give a zero normal and keep a.
			var normalVector = vectorOne.CrossProduct(vectorTwo);
			var clockwise = referenceVector * normalVector >= 0;
			return clockwise ? AngleBetweenVectors(vectorOne, vectorTwo) : ((2 * Math.PI) - AngleBetweenVectors(vectorOne, vectorTwo));
		}

		// <summary>
		// Метод проверяет перпендикулярны ли вектора друг другу или нет
		// </summary>
		// <param name="vectorOne">Первый вектор</param>
		// <param name="vectorTwo">Второй вектор</param>
		// <returns>true если перпендикулярны, false в противоположном случае</returns>
		public static bool IsPerpendicular(Point3d.Point3d vectorOne, Point3d.Point3d vectorTwo)
		{
			// Zero-length vectors are never perpendicular.
			if (vectorOne.IsZeroLength || vectorTwo.IsZeroLength)
			{
				return false;
			}

			var unitVectorOne = vectorOne.Normalize();
			var unitVectorTwo = vectorTwo.Normalize();
			var cosA = Math.Cos(unitVectorOne.AngleTo(unitVectorTwo));
			// A cosine within 0.005 of zero counts as perpendicular, which is about 0.29 degrees
			// either side of 90.
			return cosA.EqualsWithEpsilon(0, 0.005);
		}
	}
}
