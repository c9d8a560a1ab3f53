/*
 * Immutable pair of double coordinates in the plane, with exact and tolerance-based equality,
 * distances, a direction angle and arithmetic operators. Exact Equals and GetHashCode both work on
 * the raw fields, while the epsilon overload measures the length of the difference of the points
 * converted by Point2DExtensions.ToVector.
 */
using System;
using System.Runtime.CompilerServices;
using JetBrains.Annotations;
using Galmeria.ValueObjects.Common;

namespace Galmeria.Geometry.Objects
{
    [PublicAPI]
    public struct Point2D : IEquatable<Point2D>
    {
        public readonly double X;

        public readonly double Y;

        public static Point2D Zero { get; } = new Point2D(0,0);

        public Point2D(double x, double y)
        {
            X = x;
            Y = y;
        }
        
        [Pure]
        public override bool Equals(object obj)
        {
            // Any other type, including null, is unequal; otherwise the unboxed copy is compared
            // exactly.
            if (!(obj is Point2D)) {
                return false;
            }

            var point2D = (Point2D) obj;
            
            return Equals(point2D);
        }

        [Pure]
        public override int GetHashCode()
        {
            // Points equal under exact Equals always give the same hash.
            return X.GetHashCode() * 397 ^ Y.GetHashCode();
        }

        [Pure]
        public bool Equals(Point2D other)
        {
            // double.Equals treats NaN as equal to NaN, unlike the == operator.
            return X.Equals(other.X) && Y.Equals(other.Y);
        }

        [Pure]
        public bool Equals(Point2D other, double epsilon)
        {
            // The tolerance is inclusive, and this overload has no matching hash.
            return (this.ToVector() - other.ToVector()).Length() <= epsilon;
        }

        [Pure]
        public override string ToString()
        {
            return $"X = {X}; Y = {Y}";
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [Pure]
        public double DistanceTo(Point2D point)
        {
            // Example: (0,0) to (3,4) gives a squared distance of 25 and a distance of 5.
            return Math.Sqrt(DistanceTo2(point));
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [Pure]
        public double DistanceTo2(Point2D point)
        {
            var dx = X - point.X;
            var dy = Y - point.Y;
            return dx * dx + dy * dy;
        }

        /// <summary>
        /// Определяет угол направления от текущей точки к указанной
        /// Диапазон углов от 0 до 360 град.
        /// </summary>
        [Pure]
        public Angle AngleOfRotationTo(Point2D other)
        {
            var dx = other.X - X;
            var angle = Math.Atan2(other.Y - Y, dx);
            // Atan2 returns values in (-pi, pi]; adding 2pi to negative results maps them into [0,
            // 2pi). A target straight below (dx 0, dy -1) gives 3pi/2, and equal points give 0.
            angle = angle < 0 ? 2 * Math.PI + angle : angle;

            return Angle.FromRadians(angle);
        }

        public static Point2D operator +(Point2D point, Vector2D vector)
        {
            return new Point2D(point.X + vector.X, point.Y + vector.Y);
        }

        public static Point2D operator +(Point2D first, Point2D second)
        {
            return new Point2D(first.X + second.X, first.Y + second.Y);
        }

        public static Point2D operator -(Point2D point, Vector2D vector)
        {
            return new Point2D(point.X - vector.X, point.Y - vector.Y);
        }

        /// <summary>
        /// Subtracting points gives a Point2D of componentwise differences, not a vector.
        /// </summary>
        public static Point2D operator -(Point2D first, Point2D second)
        {
            return new Point2D(first.X - second.X, first.Y - second.Y);
        }

        public static Point2D operator *(Point2D point, double scaleFactor)
        {
            return new Point2D(point.X * scaleFactor, point.Y * scaleFactor);
        }
    }
}
