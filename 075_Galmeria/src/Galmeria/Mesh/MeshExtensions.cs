/*
 * Provides cutting and bounding-box entry points. Trivial parameters skip cutting and treat the
 * whole mesh as the head with an empty tail; otherwise a new MeshCutter built from the parameters
 * does the work.
 */
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.Mesh;

public static class MeshExtensions
{
	public static MeshCutResult Cut(this Mesh mesh, MeshCuttingParameters cuttingParameters)
	{
		Guard.ThrowIf.Argument.IsNull(mesh);
		Guard.ThrowIf.Argument.IsNull(cuttingParameters);

		return cuttingParameters.IsTrivial()
			? new MeshCutResult(mesh, Mesh.Empty)
			: new MeshCutter(cuttingParameters).CutMeshAndShiftTailMesh(mesh);
	}

	public static BoundingBox3D BoundingBoxForCutMesh(this Mesh mesh, MeshCuttingParameters cuttingParameters)
	{
		Guard.ThrowIf.Argument.IsNull(mesh);
		Guard.ThrowIf.Argument.IsNull(cuttingParameters);

		// In the trivial case the box is computed straight from the uncut mesh's vertices.
		return cuttingParameters.IsTrivial()
			? BoundingBox3D.Create(mesh.Vertices)
			: new MeshCutter(cuttingParameters).CalcBoundingBoxForCutMeshAndShiftTailMesh(mesh);
	}
}
