/*
 * Stores a plane as an origin point and a normal vector; the one-argument constructor places the
 * origin at Point3D.Zero.
 */
using JetBrains.Annotations;

namespace Galmeria.Geometry.Objects
{
    [PublicAPI]
    public sealed class Plane3D
    {
        public Plane3D(Vector3D normal)
            : this(Point3D.Zero, normal)
        {
        }

        public Plane3D(Point3D origin, Vector3D normal)
        {
            // Both values are stored as passed, without checks.
            Origin = origin;
            Normal = normal;
        }

        /// <summary>
        /// Начало системы координат нормали
        /// </summary>
        public Point3D Origin { get; }

        /// <summary>
        /// Нормаль
        /// </summary>
        public Vector3D Normal { get; }
    }
}
