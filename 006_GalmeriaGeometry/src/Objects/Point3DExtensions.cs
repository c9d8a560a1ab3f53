/*
 * Converts a Point3D into a Vector3D with the same components, or into a Position3D by reading
 * each component as metres.
 */
using Galmeria.ValueObjects.Common;
using JetBrains.Annotations;

namespace Galmeria.Geometry.Objects
{
    [PublicAPI]
    public static class Point3DExtensions
    {
        [Pure]
        public static Vector3D ToVector(this Point3D point3D)
        {
            return new Vector3D(point3D.X, point3D.Y, point3D.Z);
        }


        [Pure]
        public static Position3D ToPosition(this Point3D point3D)
        {
            return new Position3D(Coordinate.FromM(point3D.X), Coordinate.FromM(point3D.Y), Coordinate.FromM(point3D.Z));
        }
    }
}
