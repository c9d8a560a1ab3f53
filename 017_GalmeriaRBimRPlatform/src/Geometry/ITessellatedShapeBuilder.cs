/*
 * Collects tessellated faces into connected face sets, each flagged as solid or not, then builds
 * them; the results are returned as geometry objects converted through a factory, and Clear resets
 * the builder.
 */
using System.Collections.Generic;

namespace Galmeria.RBim.RPlatform.Geometry
{
	public interface ITessellatedShapeBuilder
	{
		IEnumerable<IGeometryObject> GetGeometricalObjects(IGeometryObjectFactory geometryObjectFactory);
		void AddFace(ITessellatedFace face);
		void OpenConnectedFaceSet(bool isSolid);
		void CloseConnectedFaceSet();
		void Build();
		void Clear();
	}
}
