/*
 * Describes a spatial element by its id, number, name, a contour of points and a height in
 * millimetres, all set once by the constructor.
 */
using System.Collections.Generic;
using Galmeria.Geometry.Objects;

namespace Galmeria.RbimSerializer.Serializable
{
	public sealed class SerializableSpatialElement
	{
		#region Public Properties

		public string Id { get; }
		public string Number { get; }
		public string Name { get; }
		public List<Point3D> Contour { get; }
		public double HeightInMm { get; }
		#endregion
		
		#region Constructor

		public SerializableSpatialElement(
			string id,
		    string number,
		    string name,
		    List<Point3D> contour,
		    double heightInMm)
		{
			Guard.ThrowIf.Argument.IsNull(id, nameof(id));
			Guard.ThrowIf.Argument.IsNull(number, nameof(number));
			Guard.ThrowIf.Argument.IsNull(name, nameof(name));
			Guard.ThrowIf.Argument.IsNull(contour, nameof(contour));
			// Height is guarded with Negative, so zero passes. The contour is only null-checked,
			// so an empty point list is accepted.
			Guard.ThrowIf.Argument.Negative(heightInMm, nameof(heightInMm));
			
			Id = id;
			Number = number;
			Name = name;
			Contour = contour;
			HeightInMm = heightInMm;
		}
		#endregion
	}
}
