/*
 * Holds a dimension's two end points, numeric value, text form and dimension type.
 */
using Galmeria.Acad;

namespace Galmeria.Electrica
{
	public class Dimension
	{
		public  Point3d FirstPoint { get; set; }

		public  Point3d SecondPoint { get; set; }

		public string StrValue { get; set; }
		public DimensionType DimensionType { get; set; }
		public double Value { get; set; }
	}
}
