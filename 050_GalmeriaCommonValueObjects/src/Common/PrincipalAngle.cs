/*
 * Holds an angle in radians limited to the closed range from zero to two pi and exposes
 * trigonometry over it. The internal constructor enforces the range, and TryCreate, CreateOrThrow
 * and the inverse trigonometric functions all pass through it. Arithmetic returns the unrestricted
 * Angle type because sums, differences, negations and scalings can leave the range, and an
 * implicit conversion lets a PrincipalAngle stand wherever an Angle is expected.
 */
using System;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Extensions;
using JetBrains.Annotations;

namespace Galmeria.Common.ValueObjects.Common
{
    [PublicAPI]
    public readonly partial struct PrincipalAngle : IEquatable<PrincipalAngle>
    {
        public static readonly PrincipalAngle Epsilon = new(Radian.Epsilon);
        public static readonly PrincipalAngle Zero = new(Radian.Zero);
        public static readonly PrincipalAngle HalfPi = new(Radian.HalfPi);
        public static readonly PrincipalAngle QuarterPi = new(Radian.QuarterPi);
        public static readonly PrincipalAngle Pi = new(Radian.Pi);
        public static readonly PrincipalAngle PiAndHalf = new(Radian.PiAndHalf);
        public static readonly PrincipalAngle TwoPi = new(Radian.TwoPi);
        /// <summary>
        /// Both ends are valid values: MinValue is Zero, MaxValue is TwoPi, and Default aliases
        /// Zero.
        /// </summary>
        public static readonly PrincipalAngle MinValue = Zero;
        public static readonly PrincipalAngle MaxValue = TwoPi;
        public static readonly PrincipalAngle Default = Zero;

        public readonly Radian Radian;

        /// <summary>
        /// Throws ArgumentOutOfRangeException below zero or above TwoPi; values equal to either end
        /// are kept.
        /// </summary>
        internal PrincipalAngle(Radian radian)
        {
            // больше 0 или равного 0
            // меньше 2Pi или равного 2Pi
            if (radian.LessThan(Radian.Zero, Radian.Zero) || radian.GreaterThan(Radian.TwoPi, Radian.Zero))
                throw new ArgumentOutOfRangeException(paramName: nameof(radian), radian, null);

            Radian = radian;
        }

        [MustUseReturnValue]
        public static bool TryCreate(Radian radian, out PrincipalAngle principalAngle)
        {
            // больше 0 или равного 0
            // меньше 2Pi или равного 2Pi
            if (radian.LessThan(Radian.Zero, Radian.Zero) || radian.GreaterThan(Radian.TwoPi, Radian.Zero))
            {
                // A rejected radian yields Zero in the out value alongside false.
                principalAngle = Zero;
                return false;
            }

            principalAngle = new PrincipalAngle(radian);
            return true;
        }

        [MustUseReturnValue]
        public static PrincipalAngle CreateOrThrow(Radian radian) => new(radian);

        /// <summary>
        /// Returns Angle because, for instance, PiAndHalf plus PiAndHalf is three pi, beyond the
        /// upper bound.
        /// </summary>
        public static Angle operator +(PrincipalAngle left, PrincipalAngle right) =>
            new(left.Radian + right.Radian);

        public static Angle operator -(PrincipalAngle left, PrincipalAngle right) =>
            new(left.Radian - right.Radian);

        public static Angle operator -(PrincipalAngle right) =>
            new(-right.Radian);

        public static Angle operator *(PrincipalAngle angle, double scale) =>
            new(angle.Radian * scale);

        public static Angle operator *(double scale, PrincipalAngle angle) =>
            new(scale * angle.Radian);

        /// <summary>
        /// Scales within 1e-5 of zero throw DivideByZeroException before any division happens.
        /// </summary>
        public static Angle operator /(PrincipalAngle angle, double scale) =>
            scale.IsZero(1e-5)
                ? throw new DivideByZeroException(nameof(scale))
                : new Angle(angle.Radian / scale);

        /// <summary>
        /// Yields a plain ratio of radian values, so 3 rad over 1.5 rad gives 2; a divisor within
        /// Epsilon of zero throws.
        /// </summary>
        public static double operator /(PrincipalAngle left, PrincipalAngle right) =>
            right.Equals(Zero, Epsilon)
                ? throw new DivideByZeroException(nameof(right))
                : left.Radian / right.Radian;

        public static implicit operator Angle(PrincipalAngle angle) => new(angle.Radian);

        /// <inheritdoc />
        public override bool Equals(object? obj) =>
            obj is PrincipalAngle angle && Equals(angle);

        [Pure]
        public static double Sin(PrincipalAngle angle) => Radian.Sin(angle.Radian);

        /// <summary>
        /// Results of the inverse functions go through the range-checking constructor, so any value
        /// Radian returns below zero or above TwoPi makes the call throw.
        /// </summary>
        [Pure]
        public static PrincipalAngle Asin(double d) => new(Radian.Asin(d));

        [Pure]
        public static double Cos(PrincipalAngle angle) => Radian.Cos(angle.Radian);

        [Pure]
        public static PrincipalAngle Acos(double d) => new(Radian.Acos(d));

        [Pure]
        public static double Tan(PrincipalAngle angle) => Radian.Tan(angle.Radian);

        [Pure]
        public static PrincipalAngle Atan(double d) => new(Radian.Atan(d));

        [Pure]
        public static PrincipalAngle Atan2(double y, double x) => new(Radian.Atan2(y, x));
    }
}
