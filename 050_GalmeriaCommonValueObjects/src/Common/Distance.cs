/*
 * Represents a non-negative distance in meters as a readonly struct; zero is allowed, unlike
 * Length, which is a class with a positive floor. Construction, TryCreate and CreateOrThrow reject
 * values below zero, so Zero, MinValue and Default all coincide. Operators return Distance only
 * where the result cannot turn negative: sums, scaling by NonNegativeScalar, and Area divided by
 * Distance. The others return raw Meter, SquareMeter, Speed or Time. Divisions by a Distance,
 * Speed or Time that equals zero within its Epsilon throw DivideByZeroException.
 */
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Extensions;

using JetBrains.Annotations;


namespace Galmeria.Common.ValueObjects.Common
{
    /// <summary>
    /// Represents a distance measured in <see cref="Meter"/>.
    /// </summary>
    /// <remarks>As the value is measured in <see cref="Meter"/> the value is allowed to have tiny <see cref="Epsilon"/> values that result only in unreal tiny physical objects.</remarks>
    [PublicAPI]
    public readonly partial struct Distance : IEquatable<Distance>
    {
        public static readonly Distance Zero = new(Meter.Zero);

        public static readonly Distance MaxValue = new(Meter.MaxValue);

        public static readonly Distance MinValue = Zero;

        public static readonly Distance Default = Zero;

        /// <summary>
        /// Smallest positive distance, used as the tolerance when the division operators test a
        /// divisor against Zero.
        /// </summary>
        public static readonly Distance Epsilon = new(Meter.Epsilon);


        public readonly Meter Meter;


        /// <summary>
        /// Takes the Meter by readonly reference; a negative value is rejected via ThrowOutOfRange.
        /// </summary>
        internal Distance(in Meter meter)
        {
            if (meter.LessThanZero())
                ThrowOutOfRange(meter, nameof(meter));

            Meter = meter;
        }


        /// <summary>
        /// Raises ArgumentOutOfRangeException carrying the parameter name and the rejected value.
        /// </summary>
        private static void ThrowOutOfRange(Meter value, string name)
        {
            throw new ArgumentOutOfRangeException(name, value, null);
        }


        /// <summary>
        /// Tries to create a new <see cref="Distance"/> with the given <paramref name="meter"/> value.
        /// </summary>
        /// <param name="meter">The meter value.</param>
        /// <param name="distance">Contains the created <see cref="Distance"/> value if successful; otherwise an invalid value.</param>
        /// <returns>True if successful; otherwise false.</returns>
        [MustUseReturnValue]
        public static bool TryCreate(Meter meter, out Distance distance)
        {
            if (meter.LessThan(in Meter.Zero, in Meter.Zero))
            {
                // On failure the out value is MinValue, i.e. zero, which is itself valid, so only
                // the bool reveals the rejection.
                distance = MinValue;
                return false;
            }

            distance = new Distance(meter);
            return true;
        }


        [MustUseReturnValue]
        public static Distance CreateOrThrow(Meter meter) => new(meter);


        #region Operators

        public static Distance operator +(Distance left, Distance right)
        {
            Meter meter = left.Meter + right.Meter;
            return new Distance(meter);
        }

        /// <summary>
        /// The difference returns Meter, since e.g. 2 m - 5 m = -3 m cannot be a Distance.
        /// </summary>
        public static Meter operator -(Distance left, Distance right) => left.Meter - right.Meter;

        public static Meter operator -(Distance distance) => -distance.Meter;

        public static Meter operator +(Distance distance, Meter meter) => distance.Meter + meter;

        public static Meter operator +(Meter meter, Distance distance) => meter + distance.Meter;

        public static Meter operator -(Distance distance, Meter meter) => distance.Meter - meter;

        public static Meter operator -(Meter meter, Distance distance) => meter - distance.Meter;


        public static SquareMeter operator *(Distance left, Distance right) => left.Meter * right.Meter;


        /// <summary>
        /// A divisor within Epsilon of zero throws. Otherwise the quotient, e.g. 6 m² / 2 m = 3 m,
        /// goes through the constructor's non-negative check.
        /// </summary>
        public static Distance operator /(Area left, Distance right)
        {
            if (right.Equals(Zero, Epsilon))
                throw new DivideByZeroException(nameof(right));

            Meter length = left.SquareMeter / right.Meter;
            return new Distance(length);
        }

        public static Speed operator /(Distance distance, Time time)
        {
            if (time.Equals(Time.Zero, Time.Epsilon))
                throw new DivideByZeroException(nameof(time));

            return new Speed(distance.Meter / time.Second);
        }

        public static Time operator /(Distance distance, Speed speed)
        {
            if (speed.Equals(Speed.Zero, Speed.Epsilon))
                throw new DivideByZeroException(nameof(speed));

            return new Time(distance.Meter / speed.MeterPerSecond);
        }

        /// <summary>
        /// Plain double factors may be negative, so the product is raw Meter; the NonNegativeScalar
        /// overloads below keep the sign and return a Distance.
        /// </summary>
        public static Meter operator *(Distance distance, double scale) => distance.Meter * scale;

        public static Meter operator *(double scale, Distance distance) => scale * distance.Meter;

        public static Distance operator *(Distance distance, NonNegativeScalar ratio)
        {
            Meter meter = distance.Meter * ratio;
            return new Distance(meter);
        }

        public static Distance operator *(NonNegativeScalar ratio, Distance distance)
        {
            Meter meter = ratio * distance.Meter;
            return new Distance(meter);
        }

        public static Meter operator /(Distance distance, double scale)
        {
            if (scale.IsZero())
                throw new DivideByZeroException(nameof(scale));

            return distance.Meter / scale;
        }

        /// <summary>
        /// Ratio of two distances, e.g. 6 m / 3 m = 2, computed after rejecting a divisor within
        /// Epsilon of zero.
        /// </summary>
        public static NonNegativeScalar operator /(Distance left, Distance right)
        {
            if (right.Equals(Zero, Epsilon))
                throw new DivideByZeroException(nameof(right));

            return ValueObjectsAccess.NonNegativeScalar.CreateOrThrow(left.Meter / right.Meter);
        }

        #endregion


        #region Equals/GetHashCode/ToString

        /// <summary>
        /// Only a boxed Distance can be equal; it is compared through the typed Equals overload.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is Distance meter)
                return Equals(meter);

            return false;
        }

        #endregion
    }
}
