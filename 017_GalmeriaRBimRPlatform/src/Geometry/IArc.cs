/*
 * Arc curve that adds a normal vector and a center point to ICurve.
 */
using Galmeria.Geometry.Objects;

namespace Galmeria.RBim.RPlatform.Geometry
{
	public interface IArc : ICurve, IGeometryObject
	{
		Vector3D Normal { get; }
		Point3D Center { get; }
	}
}
