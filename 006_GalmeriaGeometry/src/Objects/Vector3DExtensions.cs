/*
 * Converts a vector to a Point3D with the same raw components, or to a Position3D by passing each
 * component through Coordinate.FromM.
 */
using Galmeria.ValueObjects.Common;
using JetBrains.Annotations;

namespace Galmeria.Geometry.Objects
{
    [PublicAPI]
    public static class Vector3DExtensions
    {
        [Pure]
        public static Point3D ToPoint(this Vector3D vector3D)
        {
            return new Point3D(vector3D.X, vector3D.Y, vector3D.Z);
        }

        [Pure]
        public static Position3D ToPosition(this Vector3D vector3D)
        {
            return new Position3D(Coordinate.FromM(vector3D.X), Coordinate.FromM(vector3D.Y), Coordinate.FromM(vector3D.Z));
        }
    }
}
