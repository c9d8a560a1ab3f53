/*
 * Holds a non-negative speed as a MeterPerSecond value. The internal constructor rejects
 * negatives, TryCreate reports them with false instead, and CreateOrThrow lets the exception
 * through. Results that stay non-negative, such as a sum of speeds or scaling by
 * NonNegativeScalar, are wrapped back into Speed, while subtraction, negation and scaling by a
 * double return bare MeterPerSecond because they can turn negative.
 */
using System;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Extensions;
using JetBrains.Annotations;

namespace Galmeria.Common.ValueObjects.Common
{
    [PublicAPI]
    public readonly partial struct Speed : IEquatable<Speed>
    {
        /// <summary>
        /// MinValue and Default alias Zero, the lowest value the constructor accepts.
        /// </summary>
        public static readonly Speed Zero = new(MeterPerSecond.Zero);
        public static readonly Speed MaxValue = new(MeterPerSecond.MaxValue);
        public static readonly Speed MinValue = Zero;
        public static readonly Speed Default = Zero;
        public static readonly Speed Epsilon = new(MeterPerSecond.Epsilon);

        public readonly MeterPerSecond MeterPerSecond;

        /// <summary>
        /// Throws ArgumentOutOfRangeException for a value below zero, reporting the rejected value;
        /// every Speed built in this struct goes through here.
        /// </summary>
        internal Speed(MeterPerSecond meterPerSecond)
        {
            // больше 0 или равного 0
            if (meterPerSecond.LessThan(MeterPerSecond.Zero, MeterPerSecond.Zero))
                throw new ArgumentOutOfRangeException(paramName: nameof(meterPerSecond), meterPerSecond, null);

            MeterPerSecond = meterPerSecond;
        }

        [MustUseReturnValue]
        public static bool TryCreate(MeterPerSecond meterPerSecond, out Speed speed)
        {
            // больше 0 или равного 0
            if (meterPerSecond.LessThan(MeterPerSecond.Zero, MeterPerSecond.Zero))
            {
                // On failure the out value is zero and the method returns false.
                speed = MinValue;
                return false;
            }

            speed = new Speed(meterPerSecond);
            return true;
        }

        [MustUseReturnValue]
        public static Speed CreateOrThrow(MeterPerSecond meterPerSecond) => new(meterPerSecond);

        public static Speed operator +(Speed left, Speed right) =>
            new(left.MeterPerSecond + right.MeterPerSecond);

        /// <summary>
        /// Returns MeterPerSecond because 2 m/s minus 5 m/s is -3 m/s, outside the range a Speed
        /// allows.
        /// </summary>
        public static MeterPerSecond operator -(Speed left, Speed right) =>
            left.MeterPerSecond - right.MeterPerSecond;

        public static MeterPerSecond operator -(Speed speed) =>
            -speed.MeterPerSecond;

        public static MeterPerSecond operator +(Speed speed, MeterPerSecond meterPerSecond) =>
            speed.MeterPerSecond + meterPerSecond;

        public static MeterPerSecond operator +(MeterPerSecond meterPerSecond, Speed speed) =>
            meterPerSecond + speed.MeterPerSecond;

        public static MeterPerSecond operator -(Speed speed, MeterPerSecond meterPerSecond) =>
            speed.MeterPerSecond - meterPerSecond;

        public static MeterPerSecond operator -(MeterPerSecond meterPerSecond, Speed speed) =>
            meterPerSecond - speed.MeterPerSecond;

        /// <summary>
        /// A double scale may be negative, so the product stays an unrestricted MeterPerSecond.
        /// </summary>
        public static MeterPerSecond operator *(Speed speed, double scale) =>
            speed.MeterPerSecond * scale;

        public static MeterPerSecond operator *(double scale, Speed speed) =>
            scale * speed.MeterPerSecond;

        public static Speed operator *(Speed speed, NonNegativeScalar ratio) =>
            new(speed.MeterPerSecond * (double)ratio);

        public static Speed operator *(NonNegativeScalar ratio, Speed speed) =>
            new((double)ratio * speed.MeterPerSecond);

        /// <summary>
        /// Multiplies meters per second by the time in seconds and wraps the meters in Distance, so
        /// 3 m/s over 4 s gives 12 m.
        /// </summary>
        public static Distance operator *(Speed speed, Time time)
        {
            var meter = speed.MeterPerSecond * time.Second;
            return new Distance(meter);
        }

        public static Distance operator *(Time time, Speed speed)
        {
            var meter = time.Second * speed.MeterPerSecond;
            return new Distance(meter);
        }

        /// <summary>
        /// A scale within 1e-5 of zero, such as 0.000001, throws before any division happens.
        /// </summary>
        public static MeterPerSecond operator /(Speed speed, double scale) =>
            scale.IsZero(1e-5)
                ? throw new DivideByZeroException(nameof(scale))
                : speed.MeterPerSecond / scale;

        /// <summary>
        /// The ratio of two non-negative speeds is built with NonNegativeScalar.CreateOrThrow, so 6
        /// m/s over 2 m/s gives 2; a divisor within Epsilon of zero throws first.
        /// </summary>
        public static NonNegativeScalar operator /(Speed left, Speed right) =>
            right.Equals(Zero, Epsilon)
                ? throw new DivideByZeroException(nameof(right))
                : ValueObjectsAccess.NonNegativeScalar.CreateOrThrow(left.MeterPerSecond / right.MeterPerSecond);

        /// <inheritdoc />
        public override bool Equals(object? obj) =>
            obj is Speed speed && Equals(speed);
    }
}
