/*
 * Creates a tessellated face from its outer loop vertices and a material id, ready for
 * ITessellatedShapeBuilder.AddFace.
 */
using System.Collections.Generic;
using Galmeria.Geometry.Objects;
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RBim.RPlatform.Geometry
{
	public interface ITessellatedFaceFactory
	{
		ITessellatedFace Create(
			IReadOnlyCollection<Point3D> outerLoopVertices,
			RevitElementId materialId);
	}
}
