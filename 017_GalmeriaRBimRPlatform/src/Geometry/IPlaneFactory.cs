/*
 * Creates planes from a normal and an origin, either as bare geometry or as a sketch plane element
 * added to a document.
 */
using Galmeria.Geometry.Objects;
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RBim.RPlatform.Geometry
{
	public interface IPlaneFactory
	{
		IPlane CreateByNormalAndOrigin(Vector3D normal, Position3D origin);

		IRevitSketchPlane CreateSketchPlaneByNormalAndOrigin(
			IRevitDocument document,
			Vector3D normal,
			Position3D origin);
	}
}
