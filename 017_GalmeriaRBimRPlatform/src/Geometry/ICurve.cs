/*
 * Curve contract covering endpoints, length, sampled points, projection of a position and distance
 * to it, evaluation at a parameter, and end parameters.
 */
using System.Collections.Generic;
using Galmeria.Geometry.Objects;
using Galmeria.ValueObjects.Common;

namespace Galmeria.RBim.RPlatform.Geometry
{
	public interface ICurve : IGeometryObject
	{
		Position3D GetStartPoint();
		Position3D GetEndPoint();
		Distance Length { get; }
		IList<Position3D> GetPoints();
		IIntersectionResult Project(Position3D point);
		Distance DistanceTo(Position3D point);
		/// <summary>
		/// The normalized flag tells whether the parameter is read on a normalized scale or on the
		/// raw scale.
		/// </summary>
		Position3D Evaluate(double parameter, bool normalized);
		double GetEndParameter(int index);
	}
}
