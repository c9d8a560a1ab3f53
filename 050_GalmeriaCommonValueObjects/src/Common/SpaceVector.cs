/*
 * Represents a displacement in space as three Meter components, apart from the Position3D points
 * it connects. Vector arithmetic keeps the Meter unit, the product of two vectors gives a
 * SquareMeter dot product, and dividing by a Meter or normalizing strips the unit into a
 * dimensionless Vector3. Length and Normalize read components as raw meter doubles through
 * ValueObjectsAccess, and Normalize and IsZero both build on Length.
 */
using System;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Extensions;
using JetBrains.Annotations;

namespace Galmeria.Common.ValueObjects.Common
{
    [PublicAPI]
    public readonly partial struct SpaceVector : IEquatable<SpaceVector>
    {
        /// <summary>
        /// The axis constants use this one-meter length, so XAxis, YAxis and ZAxis are each one
        /// meter long along their axis.
        /// </summary>
        private static readonly Meter OneMeter = ValueObjectsAccess.Meter.FromMeter(1d);

        public static readonly SpaceVector Zero = new(Meter.Zero, Meter.Zero, Meter.Zero);
        public static readonly SpaceVector XAxis = new(OneMeter, Meter.Zero, Meter.Zero);
        public static readonly SpaceVector YAxis = new(Meter.Zero, OneMeter, Meter.Zero);
        public static readonly SpaceVector ZAxis = new(Meter.Zero, Meter.Zero, OneMeter);

        public readonly Meter X;
        public readonly Meter Y;
        public readonly Meter Z;

        public SpaceVector(Meter x, Meter y, Meter z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public static SpaceVector operator -(in SpaceVector left, in SpaceVector right) =>
            new(left.X - right.X, left.Y - right.Y, left.Z - right.Z);

        public static SpaceVector operator +(in SpaceVector left, in SpaceVector right) =>
            new(left.X + right.X, left.Y + right.Y, left.Z + right.Z);

        public static SpaceVector operator -(in SpaceVector vector) =>
            new(-vector.X, -vector.Y, -vector.Z);

        public static SpaceVector operator *(in SpaceVector vector, double scalar) =>
            new(vector.X * scalar, vector.Y * scalar, vector.Z * scalar);

        /// <summary>
        /// Gives the same result as the vector-first form, multiplying each component by the
        /// scalar.
        /// </summary>
        public static SpaceVector operator *(double scalar, in SpaceVector vector) =>
            new(vector.X * scalar, vector.Y * scalar, vector.Z * scalar);

        public static SpaceVector operator /(in SpaceVector vector, double scalar) =>
            new(vector.X / scalar, vector.Y / scalar, vector.Z / scalar);

        /// <summary>
        /// Dividing meters by meters cancels the unit, so the result is a plain Vector3.
        /// </summary>
        public static Vector3 operator /(in SpaceVector vector, Meter meter) =>
            new(vector.X / meter, vector.Y / meter, vector.Z / meter);

        /// <summary>
        /// The product of two vectors is their dot product, so (1, 2, 0) m times (3, 4, 5) m gives
        /// 3 + 8 + 0 = 11 m².
        /// </summary>
        public static SquareMeter operator *(in SpaceVector left, in SpaceVector right) =>
            left.X * right.X + left.Y * right.Y + left.Z * right.Z;

        [Pure]
        public Distance Length()
        {
            var xMeter = ValueObjectsAccess.Meter.ValueInMeter(X);
            var yMeter = ValueObjectsAccess.Meter.ValueInMeter(Y);
            var zMeter = ValueObjectsAccess.Meter.ValueInMeter(Z);

            // Euclidean norm in meters: components (3, 4, 0) give a Distance of 5 m.
            var length = ValueObjectsAccess.Meter.FromMeter(Math.Sqrt(xMeter * xMeter + yMeter * yMeter + zMeter * zMeter));

            return new Distance(in length);
        }

        [Pure]
        public Vector3 Normalize(ZeroVectorStrategy strategy = ZeroVectorStrategy.Throw)
        {
            var xMeter = ValueObjectsAccess.Meter.ValueInMeter(X);
            var yMeter = ValueObjectsAccess.Meter.ValueInMeter(Y);
            var zMeter = ValueObjectsAccess.Meter.ValueInMeter(Z);
            var lengthMeter = ValueObjectsAccess.Meter.ValueInMeter(Length().Meter);

            // A length within Meter.Epsilon of zero is handed to ZeroVectorHandler with the chosen
            // strategy instead of being divided by; otherwise (3, 4, 0) becomes (0.6, 0.8, 0).
            return lengthMeter.EqualsWithEpsilon(0d, ValueObjectsAccess.Meter.ValueInMeter(Meter.Epsilon))
                ? ZeroVectorHandler.Handle(strategy)
                : new Vector3(xMeter / lengthMeter, yMeter / lengthMeter, zMeter / lengthMeter);
        }

        /// <summary>
        /// Повернуть вектор вокруг заданного вектора на определенный угол
        /// </summary>
        /// <param name="axis">Вектор вокруг которого поворачиваем - по правилу буравчика</param>
        /// <param name="angle">Угол на который поворачиваем</param>
        [Pure]
        public SpaceVector Rotate(in Vector3 axis, Angle angle)
        {
            // Builds the rotation from a unit quaternion whose scalar part is cos(angle/2) and
            // whose vector part is the axis times sin(angle/2); the axis is normalized first, and
            // a zero axis within 1e-5 throws.
            var halfAngle = angle * 0.5;

            var sin = Angle.Sin(halfAngle);
            var cos = Angle.Cos(halfAngle);

            var normalized = axis.Normalize(ZeroVectorStrategy.Throw, 1e-5);

            var ax = normalized.X * sin;
            var ay = normalized.Y * sin;
            var az = normalized.Z * sin;

            // Each line is one row of the rotation matrix expanded from that quaternion: a quarter
            // turn of XAxis about the Z axis gives sin = cos ≈ 0.7071 and az ≈ 0.7071, so x = 1 −
            // 2·0.5 = 0 and y = 2·0.7071·0.7071 = 1, producing YAxis.
            var x = X * (1.0 - ay * ay * 2.0 - az * az * 2.0) + Y * (ax * ay * 2.0 - cos * az * 2.0) + Z * (ax * az * 2.0 + cos * ay * 2.0);
            var y = X * (ax * ay * 2.0 + cos * az * 2.0) + Y * (1.0 - ax * ax * 2.0 - az * az * 2.0) + Z * (ay * az * 2.0 - cos * ax * 2.0);
            var z = X * (ax * az * 2.0 - cos * ay * 2.0) + Y * (ay * az * 2.0 + cos * ax * 2.0) + Z * (1.0 - ax * ax * 2.0 - ay * ay * 2.0);

            return new SpaceVector(x, y, z);
        }

        /// <summary>
        /// Скалярное произведение на вектор
        /// </summary>
        [Pure]
        public Meter DotProduct(in Vector3 vector) => X * vector.X + Y * vector.Y + Z * vector.Z;

        /// <summary>
        /// Угол между векторами
        /// </summary>
        [Pure]
        public Angle AngleTo(in SpaceVector other) => Angle.Acos(CosAngleTo(other));

        /// <summary>
        /// Проверка, что вектор нулевой
        /// </summary>
        [Pure]
        public bool IsZero() => Length().Equals(Distance.Zero, Distance.Epsilon);

        /// <inheritdoc />
        public override bool Equals(object? obj) =>
            obj is SpaceVector other && Equals(other);

        /// <inheritdoc />
        public override string ToString() =>
            $"X: {X}; Y: {Y}; Z: {Z}";
    }
}
