/*
 * A 2D point with X and Y in meters that offers componentwise arithmetic, an equality test within
 * a tolerance and the Euclidean distance to another point.
 */
using System;
using JetBrains.Annotations;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;

namespace Galmeria.Common.ValueObjects.Common
{
    [PublicAPI]
    public readonly partial struct Position2D : IEquatable<Position2D>
    {
        public static Position2D Zero = new(Meter.Zero, Meter.Zero);

        public readonly Meter X;
        public readonly Meter Y;

        public Position2D(Meter x, Meter y)
        {
            X = x;
            Y = y;
        }

        public static Position2D operator +(in Position2D left, in Position2D right)
        {
            return new Position2D(left.X + right.X, left.Y + right.Y);
        }

        public static Position2D operator -(in Position2D position)
        {
            return new Position2D(-position.X, -position.Y);
        }

        /// <summary>
        /// Scaling applies to both coordinates, so the position is scaled about Zero.
        /// </summary>
        public static Position2D operator *(in Position2D position, double scale)
        {
            return new Position2D(position.X * scale, position.Y * scale);
        }

        public static Position2D operator *(double scale, in Position2D position)
        {
            return new Position2D(scale * position.X, scale * position.Y);
        }

        public static Position2D operator /(in Position2D position, double scale)
        {
            return new Position2D(position.X / scale, position.Y / scale);
        }

        public override bool Equals(object? obj)
        {
            return obj is Position2D other && Equals(other);
        }

        [Pure]
        public bool Equals(in Position2D other, Meter epsilon)
        {
            // Works in plain meters and compares squared lengths, which avoids a square root. The
            // bound is inclusive: dx = 3 mm, dy = 4 mm and an epsilon of 5 mm give 25 ≤ 25, which
            // is true.
            double epsilonMeter = ValueObjectsAccess.Meter.ValueInMeter(epsilon);
            double dx = ValueObjectsAccess.Meter.ValueInMeter(X) - ValueObjectsAccess.Meter.ValueInMeter(other.X);
            double dy = ValueObjectsAccess.Meter.ValueInMeter(Y) - ValueObjectsAccess.Meter.ValueInMeter(other.Y);

            return dx * dx + dy * dy <= epsilonMeter * epsilonMeter;
        }

        [Pure]
        public Distance DistanceTo(in Position2D other)
        {
            Meter x = X - other.X;
            Meter y = Y - other.Y;
            // Meter times Meter gives SquareMeter, whose Sqrt returns to meters; example: from (0,
            // 0) to (3, 4) gives a Distance of 5 m.
            var distance = SquareMeter.Sqrt(x * x + y * y);
            return new Distance(in distance);
        }
    }
}
