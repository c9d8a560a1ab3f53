/*
 * Triangle mesh with a triangle count and access to each triangle's positions by index.
 */
using Galmeria.Geometry.Objects;

namespace Galmeria.RBim.RPlatform.Geometry
{
	public interface IMesh : IGeometryObject, IComposedOfTriangles
	{
		int TrianglesCount { get; }
		Position3D[] GetTriangle(int index);
	}
}
