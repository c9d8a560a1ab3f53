/*
 * Geometry element that returns a transformed element and reports its bounding box.
 */
using Galmeria.Geometry.Objects;

namespace Galmeria.RBim.RPlatform.Geometry
{
	public interface IRevitGeometryElement : IGeometryObject
	{
		IRevitGeometryElement Transform(ITransform transform);

		BoundingBox3D GetBoundingBox();
	}
}
