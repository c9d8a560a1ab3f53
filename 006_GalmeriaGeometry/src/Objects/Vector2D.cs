/*
 * Immutable 2D vector of doubles with arithmetic operators, where * between two vectors is the dot
 * product, plus angle, rotation, normalization and cross-product helpers. Length and GetNormalized
 * handle floating-point underflow and overflow by rescaling, with MaxSqrt or the largest
 * component, and then retrying. Equality is exact per component, or measured by the length of the
 * difference in the epsilon overload.
 */
using System;
using Galmeria.Extensions;
using Galmeria.ValueObjects.Common;
using JetBrains.Annotations;

namespace Galmeria.Geometry.Objects
{
    [PublicAPI]
    public struct Vector2D
    {
        public static Vector2D Zero { get; } = new Vector2D(0, 0);

        public static Vector2D XAxis { get; } = new Vector2D(1, 0);

        public static Vector2D YAxis { get; } = new Vector2D(0, 1);

        public double X { get; }

        public double Y { get; }


        public Vector2D(double x, double y)
        {
            X = x;
            Y = y;
        }


        /// <summary>
        /// Atan2 of the absolute cross product and the dot product yields the unsigned angle in [0,
        /// π]. For (1, 0) and (0, 1), the cross product is 1 and the dot product is 0, giving π/2.
        /// </summary>
        [Pure]
        public Angle AngleTo(Vector2D other)
        {
            var dot = this*other;
            return Angle.FromRadians(Math.Atan2(Math.Abs(X*other.Y - other.X*Y), dot));
        }


        /// <summary>
        /// When the squared sum underflows to zero, the vector is scaled up by MaxSqrt and the
        /// resulting length is divided back. For (1e-200, 0), 1e-400 underflows, so the length of
        /// (1e-200·MaxSqrt, 0) divided by MaxSqrt gives 1e-200. When the sum overflows to infinity,
        /// the vector is scaled down instead and the length multiplied back.
        /// </summary>
        [Pure]
        public double Length()
        {
            if (MaxAbsCoord.EqualsWithEpsilon(0d, 0d))
            {
                return 0d;
            }

            var length = Math.Sqrt(this*this);
            if (length.EqualsWithEpsilon(0d, 0d))
            {
                return (this*MaxSqrt).Length()/MaxSqrt;
            }

            if (!double.IsInfinity(length))
            {
                return length;
            }

            return (this/MaxSqrt).Length()*MaxSqrt;
        }


        [Pure]
        public Vector2D GetNormalized()
        {
            var length = Length();
            if (length.EqualsWithEpsilon(0d, 0d))
            {
                throw new DivideByZeroException("length");
            }

            // Length is infinite when the true length exceeds double.MaxValue, as for (1.5e308,
            // 1.5e308). Dividing by the largest component gives (1, 1), which is then normalized
            // again.
            if (double.IsInfinity(length))
            {
                return (this/MaxAbsCoord).GetNormalized();
            }

            var xResult = X/length;
            var yResult = Y/length;
            return new Vector2D(xResult, yResult);
        }


        [Pure]
        public Vector2D GetRotated(Angle angle)
        {
            Guard.ThrowIf.Argument.IsNull(angle, nameof(angle));
            // Standard counterclockwise rotation, so rotating (1, 0) by 90° gives (0, 1).
            var x1 = X*angle.Cos - Y*angle.Sin;
            var y1 = X*angle.Sin + Y*angle.Cos;
            return new Vector2D(x1, y1);
        }


        private double MaxAbsCoord => Math.Abs(Math.Max(Math.Abs(X), Math.Abs(Y)));


        [Pure]
        public override bool Equals(object obj)
        {
            return obj is Vector2D vector2D && Equals(vector2D);
        }


        [Pure]
        public override int GetHashCode()
        {
            unchecked
            {
                return (X.GetHashCode()*397) ^ Y.GetHashCode();
            }
        }


        [Pure]
        public bool Equals(Vector2D other)
        {
            return X.Equals(other.X) && Y.Equals(other.Y);
        }


        [Pure]
        public bool Equals(Vector2D other, double epsilon)
        {
            return (this - other).Length() <= epsilon;
        }


        [Pure]
        public double CrossProduct(Vector2D other)
        {
            return X*other.Y - other.X*Y;
        }


        public static Vector2D operator +(Vector2D vector1, Vector2D vector2)
        {
            return new Vector2D(vector1.X + vector2.X, vector1.Y + vector2.Y);
        }


        public static Vector2D operator -(Vector2D vector1, Vector2D vector2)
        {
            return new Vector2D(vector1.X - vector2.X, vector1.Y - vector2.Y);
        }


        public static Vector2D operator *(Vector2D vector, double scaleFactor)
        {
            return new Vector2D(vector.X*scaleFactor, vector.Y*scaleFactor);
        }


        public static double operator *(Vector2D vector1, Vector2D vector2)
        {
            return vector1.X*vector2.X + vector1.Y*vector2.Y;
        }


        public static Vector2D operator /(Vector2D point, double scale)
        {
            return new Vector2D(point.X/scale, point.Y/scale);
        }


        public static Vector2D operator -(Vector2D vector)
        {
            return vector*-1;
        }


        private static readonly double MaxSqrt = Math.Sqrt(double.MaxValue)*10;
    }
}
