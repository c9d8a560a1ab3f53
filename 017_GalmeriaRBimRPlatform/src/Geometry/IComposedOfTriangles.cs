/*
 * Gives a shape's triangles either as one flat sequence or grouped into read-only collections
 * under int keys.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Galmeria.Geometry.Objects.Mesh;

namespace Galmeria.RBim.RPlatform.Geometry
{
	public interface IComposedOfTriangles
	{
		IEnumerable<MeshTriangle> GetTriangles();
		IReadOnlyDictionary<int, ReadOnlyCollection<MeshTriangle>> GetTrianglesWithMaterialId();
	}
}
