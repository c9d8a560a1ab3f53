/*
 * Projects points onto a plane: each point is taken into the plane's frame, shifted so the plane
 * origin lands at (0,0), and its out-of-plane coordinate is set to 0.
 */
using JetBrains.Annotations;

namespace Galmeria.Geometry.Objects;

[PublicAPI]
public sealed class Point3DToPlaneProjection
{
	private readonly Matrix3D _worldToPlaneTransform;

	private readonly Point3D _originTranslation;

	public Point3DToPlaneProjection(Plane3D plane)
	{
		Guard.ThrowIf.Argument.IsNull(plane, nameof(plane));

		_worldToPlaneTransform = new Matrix3D().WorldToPlane(plane.Normal);
		// The plane origin's own projection becomes the offset, so Origin itself projects to
		// (0,0,0).
		_originTranslation = GetProjectionInPlane(plane.Origin);
	}

	public Point3D GetProjectionInPlane(Point3D point)
	{
		var transformed = point * _worldToPlaneTransform;
		return new Point3D(transformed.X - _originTranslation.X, transformed.Y - _originTranslation.Y, 0);
	}
}
