/*
 * Keeps a CandelaPerSquareMeter amount as a luminance that cannot be negative. The internal
 * constructor is the only place that check lives, and TryCreate and CreateOrThrow wrap it for
 * callers. Results that are sure to stay non-negative, such as sums and NonNegativeScalar
 * products, come back as Luminance. Results that might turn negative come back as bare
 * CandelaPerSquareMeter. Dividing one Luminance by another gives a NonNegativeScalar.
 */
using System;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Extensions;
using JetBrains.Annotations;

namespace Galmeria.Common.ValueObjects.Lighting
{
    [PublicAPI]
    public readonly partial struct Luminance : IEquatable<Luminance>
    {
        /// <summary>
        /// MinValue and Default read this field while static fields initialize in order, so it has
        /// to come before them.
        /// </summary>
        public static readonly Luminance Zero = new(CandelaPerSquareMeter.Zero);

        /// <summary>
        /// Passed with Zero to Equals when deciding whether a divisor is too close to zero.
        /// </summary>
        public static readonly Luminance Epsilon = new(CandelaPerSquareMeter.Epsilon);

        public static readonly Luminance MaxValue = new(CandelaPerSquareMeter.MaxValue);
        public static readonly Luminance MinValue = Zero;

        public static readonly Luminance Default = Zero;

        public readonly CandelaPerSquareMeter CandelaPerSquareMeter;

        /// <summary>
        /// Any amount the LessThan test puts below zero throws ArgumentOutOfRangeException with the
        /// offending value attached.
        /// </summary>
        internal Luminance(CandelaPerSquareMeter candelaPerSquareMeter)
        {
            if (candelaPerSquareMeter.LessThan(CandelaPerSquareMeter.Zero, CandelaPerSquareMeter.Zero))
            {
                throw new ArgumentOutOfRangeException(nameof(candelaPerSquareMeter), candelaPerSquareMeter, null);
            }

            CandelaPerSquareMeter = candelaPerSquareMeter;
        }

        [MustUseReturnValue]
        public static bool TryCreate(CandelaPerSquareMeter candelaPerSquareMeter, out Luminance luminance)
        {
            // The same test as the constructor, run first so a negative amount returns false.
            if (candelaPerSquareMeter.LessThan(CandelaPerSquareMeter.Zero, CandelaPerSquareMeter.Zero))
            {
                // Callers receive Zero alongside false.
                luminance = MinValue;
                return false;
            }

            luminance = new Luminance(candelaPerSquareMeter);
            return true;
        }

        [MustUseReturnValue]
        public static Luminance CreateOrThrow(CandelaPerSquareMeter candelaPerSquareMeter)
        {
            return new Luminance(candelaPerSquareMeter);
        }

        #region Operators

        public static Luminance operator +(Luminance left, Luminance right)
        {
            // Both sides are non-negative; the constructor still rechecks the sum.
            return new Luminance(left.CandelaPerSquareMeter + right.CandelaPerSquareMeter);
        }

        public static CandelaPerSquareMeter operator -(Luminance left, Luminance right)
        {
            // A difference of luminances can be negative, such as 100 minus 250 cd/m² giving -150,
            // so it is not rewrapped.
            return left.CandelaPerSquareMeter - right.CandelaPerSquareMeter;
        }

        public static CandelaPerSquareMeter operator -(Luminance luminance)
        {
            return -luminance.CandelaPerSquareMeter;
        }

        public static CandelaPerSquareMeter operator +(Luminance luminance, CandelaPerSquareMeter candelaPerSquareMeter)
        {
            return luminance.CandelaPerSquareMeter + candelaPerSquareMeter;
        }

        public static CandelaPerSquareMeter operator +(CandelaPerSquareMeter candelaPerSquareMeter, Luminance luminance)
        {
            return candelaPerSquareMeter + luminance.CandelaPerSquareMeter;
        }

        public static CandelaPerSquareMeter operator -(Luminance luminance, CandelaPerSquareMeter candelaPerSquareMeter)
        {
            return luminance.CandelaPerSquareMeter - candelaPerSquareMeter;
        }

        public static CandelaPerSquareMeter operator -(CandelaPerSquareMeter candelaPerSquareMeter, Luminance luminance)
        {
            return candelaPerSquareMeter - luminance.CandelaPerSquareMeter;
        }

        /// <summary>
        /// A double factor may carry a minus sign, so the raw unit is returned.
        /// </summary>
        public static CandelaPerSquareMeter operator *(Luminance luminance, double scale)
        {
            return luminance.CandelaPerSquareMeter * scale;
        }

        public static CandelaPerSquareMeter operator *(double scale, Luminance luminance)
        {
            return scale * luminance.CandelaPerSquareMeter;
        }

        public static Luminance operator *(Luminance luminance, NonNegativeScalar ratio)
        {
            // The ratio, cast to double, cannot change the sign; 200 cd/m² times 0.5 becomes a
            // Luminance of 100.
            return new Luminance(luminance.CandelaPerSquareMeter * (double)ratio);
        }

        public static Luminance operator *(NonNegativeScalar ratio, Luminance luminance)
        {
            return new Luminance((double)ratio * luminance.CandelaPerSquareMeter);
        }

        public static CandelaPerSquareMeter operator /(Luminance luminance, double scale)
        {
            // Zero as a scale raises DivideByZeroException.
            if (scale.IsZero())
                throw new DivideByZeroException(nameof(scale));

            return luminance.CandelaPerSquareMeter / scale;
        }

        public static NonNegativeScalar operator /(Luminance left, Luminance right)
        {
            // Throws DivideByZeroException when Equals, given Epsilon, matches the divisor to
            // Zero.
            if (right.Equals(Zero, Epsilon))
                throw new DivideByZeroException(nameof(right));

            // Produces a dimensionless ratio, for example 300 over 150 cd/m² gives 2.
            return ValueObjectsAccess.NonNegativeScalar.CreateOrThrow(left.CandelaPerSquareMeter /
                                                                      right.CandelaPerSquareMeter);
        }

        #endregion

        /// <summary>
        /// Unboxes only an actual Luminance; null and other types are unequal.
        /// </summary>
        public override bool Equals(object? obj)
        {
            if (obj is Luminance d)
                return Equals(d);

            return false;
        }
    }
}
