/*
 * An immutable 3D point with an axis indexer, exact and tolerance-based equality, squared distance
 * and arithmetic. Subtracting two points gives a Vector3D, while adding, scaling and negating give
 * points.
 */
using System;
using System.Runtime.CompilerServices;
using JetBrains.Annotations;

namespace Galmeria.Geometry.Objects
{
    /// <summary>
    /// A point in metres, the 3D sibling of <see cref="Point2D"/>.
    /// </summary>
    [PublicAPI]
    public struct Point3D : IEquatable<Point3D>
    {
        public readonly double X;

        public readonly double Y;

        public readonly double Z;

        public static Point3D Zero { get; } = new Point3D(0, 0, 0);

        public Point3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double this[Axis axis]
        {
            get
            {
                switch (axis)
                {
                    case Axis.X:
                        return X;
                    case Axis.Y:
                        return Y;
                    case Axis.Z:
                        return Z;
                    default:
                        // Any Axis value other than X, Y or Z throws.
                        throw new ArgumentOutOfRangeException(nameof(axis), axis, null);
                }
            }
        }

        [Pure]
        public override bool Equals(object obj)
        {
            return obj is Point3D point3D && Equals(point3D);
        }

        [Pure]
        public override int GetHashCode()
        {
            // Multiplying by 397 before each XOR makes the component order matter, so (1, 2, 0)
            // and (2, 1, 0) usually hash differently.
            return (X.GetHashCode() * 397 ^ Y.GetHashCode()) * 397 ^ Z.GetHashCode();
        }

        [Pure]
        public bool Equals(Point3D other)
        {
            // Coordinates are compared exactly, so points reached by different calculations may
            // differ; the epsilon overload compares by distance instead.
            return X.Equals(other.X) && Y.Equals(other.Y) && Z.Equals(other.Z);
        }

        [Pure]
        public bool Equals(Point3D other, double epsilon)
        {
            // DistanceTo2 is squared, so the root is taken to compare a real distance: (0, 0, 0)
            // and (3, 4, 0) are 5 apart, so they are equal for an epsilon of 5 and unequal for
            // 4.9.
            return Math.Sqrt(DistanceTo2(other)) <= epsilon;
        }

        [Pure]
        public override string ToString()
        {
            return $"X = {X}; Y = {Y}; Z = {Z}";
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [Pure]
        public double DistanceTo2(Point3D point)
        {
            // The root is skipped so that distances can be compared cheaply; from (0, 0, 0), the
            // point (1, 2, 2) gives 9, not 3.
            var dx = X - point.X;
            var dy = Y - point.Y;
            var dz = Z - point.Z;
            return dx * dx + dy * dy + dz * dz;
        }

        public static Point3D operator +(Point3D first, Point3D second)
        {
            return new Point3D(first.X + second.X, first.Y + second.Y, first.Z + second.Z);
        }

        /// <summary>
        /// Scales about the origin, not about any other point.
        /// </summary>
        public static Point3D operator *(Point3D point, double scaleFactor)
        {
            return new Point3D(point.X * scaleFactor, point.Y * scaleFactor, point.Z * scaleFactor);
        }

        public static Vector3D operator -(Point3D first, Point3D second)
        {
            // The result points from second to first.
            return new Vector3D(first.X - second.X, first.Y - second.Y, first.Z - second.Z);
        }

        public static Point3D operator -(Point3D point)
        {
            return new Point3D(-point.X, -point.Y, -point.Z);
        }
    }
}
