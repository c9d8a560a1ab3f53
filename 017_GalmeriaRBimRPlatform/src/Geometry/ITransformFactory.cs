/*
 * Creates a rotation about an axis through a point, a translation along a vector, or an identity
 * transform.
 */
using Galmeria.Geometry.Objects;
using Galmeria.ValueObjects.Common;

namespace Galmeria.RBim.RPlatform.Geometry
{
	public interface ITransformFactory
	{
		ITransform CreateRotationAtPoint(Vector3D axis, Angle angle, Position3D origin);
		ITransform CreateTranslation(Vector3D direction);

		ITransform CreateIdentity();
	}
}
