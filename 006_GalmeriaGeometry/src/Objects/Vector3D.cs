/*
 * Immutable 3D vector of doubles. The * operator between two vectors is the dot product, and *
 * with a scalar scales the vector. Length rescales to avoid overflow and underflow of the squared
 * sum. The type also provides normalization, angle, rotation about an axis, projection, a
 * parallel-and-same-direction check, and exact or tolerance-based equality. Equals and GetHashCode
 * use exact component values; the epsilon overload of Equals is separate.
 */
using System;
using Galmeria.Extensions;
using Galmeria.ValueObjects.Common;
using JetBrains.Annotations;
using Angle = Galmeria.ValueObjects.Common.Angle;

namespace Galmeria.Geometry.Objects
{
    [PublicAPI]
    public struct Vector3D : IEquatable<Vector3D>
    {
        /// <summary>
        /// Scale factor that Length multiplies or divides by when squaring the components
        /// underflows to 0 or overflows to infinity.
        /// </summary>
        private static readonly double MaxSqrt = Math.Sqrt(double.MaxValue) * 10.0D;
        public static Vector3D Zero { get; } = new Vector3D(0.0D, 0.0D, 0.0D);
        public static Vector3D XAxis { get; } = new Vector3D(1.0D, 0.0D, 0.0D);
        public static Vector3D YAxis { get; } = new Vector3D(0.0D, 1.0D, 0.0D);
        public static Vector3D ZAxis { get; } = new Vector3D(0.0D, 0.0D, 1.0D);

        private double MaxAbsCoord => Math.Abs(Math.Max(Math.Max(Math.Abs(X), Math.Abs(Y)), Math.Abs(Z)));

        public Vector3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public double Length()
        {
            // A zero vector must return here: otherwise its squared sum would be 0 and the
            // rescaling branch below would call itself forever.
            if (MaxAbsCoord.EqualsWithEpsilon(0.0D, 0.0D))
            {
                return 0.0D;
            }

            double result = Math.Sqrt(this * this);
            if (result.EqualsWithEpsilon(0.0D, 0.0D))
            {
                // Tiny components square to 0, for example (1e-200,0,0). Scaling up by MaxSqrt
                // brings the length into range, and dividing by MaxSqrt afterward restores the
                // true value.
                return (this * MaxSqrt).Length() / MaxSqrt;
            }

            if (double.IsInfinity(result))
            {
                // Huge components such as 1e200 square to infinity, so the vector is scaled down,
                // measured and scaled back.
                return (this / MaxSqrt).Length() * MaxSqrt;
            }

            return result;
        }

        public double Length2() => this * this;

        /// <summary>
        /// Uses the tolerance of the IsZero extension, so very short vectors also count as zero.
        /// </summary>
        public bool IsZero => Length().IsZero();

        /// <summary>Вычисляет угол между векторами в пространстве.</summary>
        [Pure]
        public Angle AngleTo(Vector3D vector)
        {
            double rawAngle = AngleToCos(vector);
            return Angle.FromRadians(Math.Acos(rawAngle));
        }

        /// <summary>Возвращает косинус угла между двумя векторами.</summary>
        [Pure]
        public double AngleToCos(Vector3D vector)
        {
            if (IsZero || vector.IsZero)
            {
                // A zero vector yields cos 1, so AngleTo returns 0 instead of NaN.
                return 1d;
            }

            // Ограничим значение из-за погрешности вычислений.
            double cos = ((this * vector) / (Length() * vector.Length()));
            // Rounding can push |cos| slightly above 1, which would make Math.Acos return NaN; the
            // value is clamped to [-1, 1] keeping its sign.
            cos = Math.Sign(cos) * Math.Min(1.0d, Math.Abs(cos));
            return cos;
        }

        /// <summary>Векторное произведение векторов.</summary>
        [Pure]
        public Vector3D CrossProduct(Vector3D vector)
        {
            return new Vector3D(
                Y * vector.Z - Z * vector.Y,
                Z * vector.X - X * vector.Z,
                X * vector.Y - Y * vector.X);
        }

        /// <summary>Вычисление вектора нормали(нормированного).</summary>
        [Pure]
        public Vector3D GetNormalized()
        {
            double length = Length();
            if (length.EqualsWithEpsilon(0.0D, 0.0D))
            {
                // Callers must rule out the zero vector first; MeshTriangle checks IsZero before
                // calling this.
                throw new DivideByZeroException(nameof(length));
            }

            if (double.IsInfinity(length))
            {
                // Dividing by the largest absolute component puts every component in [-1, 1]
                // before retrying.
                return (this / MaxAbsCoord).GetNormalized();
            }

            double x = X / length;
            double y = Y / length;
            double z = Z / length;
            return new Vector3D(x, y, z);
        }

        /// <summary>Метод поворота вектора вокруг оси на заданный угол.</summary>
        [Pure]
        public Vector3D Rotate(Vector3D axis, Angle angle)
        {
            Guard.ThrowIf.Argument.IsNull(angle);

            // Builds a unit quaternion (axis·sin(θ/2), cos(θ/2)) and applies its rotation matrix.
            // Example: axis Z at 90° gives q22=1 and q23=1, so (1,0,0) becomes (0,1,0), a
            // counterclockwise turn seen from +Z. A zero axis throws in GetNormalized.
            double modifiedAngle = angle.GetValueInRadians().Value * 0.5;
            double m = Math.Sin(modifiedAngle);
            Vector3D direction = axis.GetNormalized();
            double d0 = direction.X * m;
            double d1 = direction.Y * m;
            double d2 = direction.Z * m;
            double d3 = Math.Cos(modifiedAngle);
            double q00 = 2d * d0 * d0;
            double q11 = 2d * d1 * d1;
            double q22 = 2d * d2 * d2;
            double q01 = 2d * d0 * d1;
            double q02 = 2d * d0 * d2;
            double q12 = 2d * d1 * d2;
            double q03 = 2d * d0 * d3;
            double q13 = 2d * d1 * d3;
            double q23 = 2d * d2 * d3;
            return new Vector3D(
                X * (1d - q11 - q22) + Y * (q01 - q23) + Z * (q02 + q13),
                X * (q01 + q23) + Y * (1d - q00 - q22) + Z * (q12 - q03),
                X * (q02 - q13) + Y * (q12 + q03) + Z * (1d - q00 - q11));
        }

        /// <summary>Проекция вектора по нормали.</summary>
        public Vector3D GetProjectionByNormal(Vector3D normal)
        {
            // A vector exactly parallel to the normal, or zero, has nothing left in the plane, so
            // Zero is returned.
            if (CrossProduct(normal).Equals(Zero))
            {
                return Zero;
            }

            // Evaluated as this − (this·normal)·normal, which removes the component along normal
            // only if normal has unit length.
            return this - this * normal * normal;
        }

        /// <summary>Проверяет два вектора на сонаправленность.</summary>
        public bool IsCodirectional(Vector3D vectorTwo)
        {
            if (IsZero || vectorTwo.IsZero)
            {
                return false;
            }

            // A non-zero cross product means the vectors are not parallel; the dot product check
            // below then excludes opposite directions.
            if (!CrossProduct(vectorTwo).IsZero)
            {
                return false;
            }

            return this * vectorTwo > 0;
        }

        [Pure]
        public override bool Equals(object obj)
        {
            if (!(obj is Vector3D item))
            {
                return false;
            }

            return Equals(item);
        }

        [Pure]
        public bool Equals(Vector3D other)
        {
            // Exact comparison, consistent with GetHashCode; use the epsilon overload for tolerant
            // checks.
            return X.Equals(other.X)
                   && Y.Equals(other.Y)
                   && Z.Equals(other.Z);
        }

        /// <summary>Расчет равенства с определенным АДП.</summary>
        [Pure]
        public bool Equals(Vector3D other, double epsilon)
        {
            // Tolerant equality by the distance between the two vectors, not by comparing each
            // component.
            return ((this - other).Length() <= epsilon);
        }

        [Pure]
        public override int GetHashCode()
        {
            unchecked
            {
                int hash = X.GetHashCode();
                hash = (hash * 397) ^ Y.GetHashCode();
                hash = (hash * 397) ^ Z.GetHashCode();

                return hash;
            }
        }

        [Pure]
        public override string ToString()
        {
            return $"X = {X}; Y = {Y}; Z = {Z}";
        }

        public static Vector3D operator -(Vector3D point1, Vector3D point2)
        {
            return new Vector3D(point1.X - point2.X, point1.Y - point2.Y, point1.Z - point2.Z);
        }

        public static Vector3D operator +(Vector3D point1, Vector3D point2)
        {
            return new Vector3D(point1.X + point2.X, point1.Y + point2.Y, point1.Z + point2.Z);
        }

        public static double operator *(Vector3D point1, Vector3D point2)
        {
            return point1.X * point2.X + point1.Y * point2.Y + point1.Z * point2.Z;
        }

        public static Vector3D operator *(double k, Vector3D vector)
        {
            return new Vector3D(vector.X * k, vector.Y * k, vector.Z * k);
        }

        public static Vector3D operator *(Vector3D point, double scale)
        {
            return new Vector3D(point.X * scale, point.Y * scale, point.Z * scale);
        }

        public static Vector3D operator /(Vector3D point, double scale)
        {
            return new Vector3D(point.X / scale, point.Y / scale, point.Z / scale);
        }

        public static Vector3D operator -(Vector3D vector)
        {
            // Negation reuses scalar multiplication by −1.
            return -1.0D * vector;
        }
    }
}
