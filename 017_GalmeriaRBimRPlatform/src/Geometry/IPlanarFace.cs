/*
 * Face that is flat, adding a single normal vector.
 */
using Galmeria.Geometry.Objects;

namespace Galmeria.RBim.RPlatform.Geometry
{
	public interface IPlanarFace : IFace
	{
		Vector3D Normal { get; }
	}
}
