/*
 * Represents an immutable point in space as three Meter coordinates and supplies its arithmetic.
 * Adding another point or a SpaceVector moves it coordinate by coordinate, while subtracting two
 * points yields the SpaceVector between them. Equality within a tolerance measures straight-line
 * distance, and the box check tests each axis on its own.
 */
using System;
using JetBrains.Annotations;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;

namespace Galmeria.Common.ValueObjects.Common
{
    [PublicAPI]
    public readonly partial struct Position3D : IEquatable<Position3D>
    {
        public readonly Meter X;
        public readonly Meter Y;
        public readonly Meter Z;

        public Position3D(Meter x, Meter y, Meter z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public static Position3D operator +(in Position3D left, in Position3D right) =>
            new(left.X + right.X, left.Y + right.Y, left.Z + right.Z);

        public static Position3D operator +(in Position3D position, in SpaceVector spaceVector) =>
            new(position.X + spaceVector.X, position.Y + spaceVector.Y, position.Z + spaceVector.Z);

        public static SpaceVector operator -(in Position3D left, in Position3D right)
        {
            // Works on raw meter doubles and wraps each difference back with FromMeter, so (3, 4,
            // 0) m minus (1, 1, 0) m gives the vector (2, 3, 0) m.
            var xDif = ValueObjectsAccess.Meter.ValueInMeter(left.X) - ValueObjectsAccess.Meter.ValueInMeter(right.X);
            var yDif = ValueObjectsAccess.Meter.ValueInMeter(left.Y) - ValueObjectsAccess.Meter.ValueInMeter(right.Y);
            var zDif = ValueObjectsAccess.Meter.ValueInMeter(left.Z) - ValueObjectsAccess.Meter.ValueInMeter(right.Z);
            return new SpaceVector(ValueObjectsAccess.Meter.FromMeter(xDif), ValueObjectsAccess.Meter.FromMeter(yDif), ValueObjectsAccess.Meter.FromMeter(zDif));
        }

        public static Position3D operator -(in Position3D position) =>
            new(-position.X, -position.Y, -position.Z);

        public static Position3D operator *(in Position3D position, double scale) =>
            new(position.X * scale, position.Y * scale, position.Z * scale);

        public static Position3D operator *(double scale, Position3D position) =>
            new(scale * position.X, scale * position.Y, scale * position.Z);

        public static Position3D operator /(in Position3D position, double scale) =>
            new(position.X / scale, position.Y / scale, position.Z / scale);

        public static Position3D Zero = new(Meter.Zero, Meter.Zero, Meter.Zero);

        /// <inheritdoc />
        public override bool Equals(object? obj) =>
            obj is Position3D other && Equals(other);

        /// <summary>
        /// Сравнение двух объектов с точность epsilon
        /// </summary>
        /// <param name="other">Объект с которым после сравниваться</param>
        /// <param name="epsilon">Погрешность, при которой мы считаем объекты эквивалентными</param>
        [Pure]
        public bool Equals(in Position3D other, Meter epsilon)
        {
            // Compares the squared distance with the squared epsilon, which avoids a square root
            // and keeps the bound inclusive: a gap of (3, 4, 0) m with epsilon 5 m gives 9 + 16 =
            // 25 <= 25, so the points count as equal.
            var eps = ValueObjectsAccess.Meter.ValueInMeter(epsilon);
            var (xDif, yDif, zDif) = (ValueObjectsAccess.Meter.ValueInMeter(X) - ValueObjectsAccess.Meter.ValueInMeter(other.X),
                ValueObjectsAccess.Meter.ValueInMeter(Y) - ValueObjectsAccess.Meter.ValueInMeter(other.Y),
                ValueObjectsAccess.Meter.ValueInMeter(Z) - ValueObjectsAccess.Meter.ValueInMeter(other.Z));
            return xDif * xDif + yDif * yDif + zDif * zDif <= eps * eps;
        }

        /// <summary>
        /// Проверка, что точка лежит внутри AABox с размерами, переданными в параметрах
        /// </summary>
        [Pure]
        public bool InInterval(in Position3D left, in Position3D right) =>
            InInterval(left.X, right.X, X) && InInterval(left.Y, right.Y, Y) && InInterval(left.Z, right.Z, Z);

        /// <summary>
        /// Corners may come in either order because Min and Max sort them first, and Meter.Epsilon
        /// is passed to both comparisons; with corners 5 and 2 the interval is [2, 5], and a value
        /// of exactly 2 is inside.
        /// </summary>
        [MustUseReturnValue]
        private static bool InInterval(Meter left, Meter right, Meter value)
        {
            var min = Meter.Min(left, right);
            var max = Meter.Max(left, right);
            return value.GreaterThanOrEqual(min, Meter.Epsilon) && value.LessThanOrEqual(max, Meter.Epsilon);
        }
    }
}
