/*
 * Models luminous flux as a Lumen amount that is never below zero, enforced in the internal
 * constructor. TryCreate returns false and CreateOrThrow throws when given a negative amount. Sums
 * and NonNegativeScalar products return LuminousFlux again, while differences, negation and double
 * scaling return bare Lumen because they may be negative.
 */
using System;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Extensions;
using JetBrains.Annotations;

namespace Galmeria.Common.ValueObjects.Lighting
{
    [PublicAPI]
    public readonly partial struct LuminousFlux : IEquatable<LuminousFlux>
    {
        /// <summary>
        /// Declared before MinValue and Default, which copy it during ordered static
        /// initialization.
        /// </summary>
        public static readonly LuminousFlux Zero = new(Lumen.Zero);

        /// <summary>
        /// Tolerance companion to Zero in the zero-divisor test of the ratio operator.
        /// </summary>
        public static readonly LuminousFlux Epsilon = new(Lumen.Epsilon);

        public static readonly LuminousFlux MaxValue = new(Lumen.MaxValue);
        public static readonly LuminousFlux MinValue = Zero;

        public static readonly LuminousFlux Default = Zero;

        public readonly Lumen Lumen;

        /// <summary>
        /// Throws ArgumentOutOfRangeException for an amount the LessThan check finds below zero.
        /// </summary>
        internal LuminousFlux(Lumen lumen)
        {
            if (lumen.LessThan(Lumen.Zero, Lumen.Zero))
            {
                throw new ArgumentOutOfRangeException(nameof(lumen), lumen, null);
            }

            Lumen = lumen;
        }

        [MustUseReturnValue]
        public static bool TryCreate(Lumen lumen, out LuminousFlux luminousFlux)
        {
            // Checked up front so a negative amount returns false instead of reaching the throwing
            // constructor.
            if (lumen.LessThan(Lumen.Zero, Lumen.Zero))
            {
                // Zero is handed back on failure.
                luminousFlux = MinValue;
                return false;
            }

            luminousFlux = new LuminousFlux(lumen);
            return true;
        }

        [MustUseReturnValue]
        public static LuminousFlux CreateOrThrow(Lumen lumen)
        {
            return new LuminousFlux(lumen);
        }

        #region Operators

        public static LuminousFlux operator +(LuminousFlux left, LuminousFlux right)
        {
            // The sum passes through the constructor's check again.
            return new LuminousFlux(left.Lumen + right.Lumen);
        }

        public static Lumen operator -(LuminousFlux left, LuminousFlux right)
        {
            // May be negative, such as 800 minus 1200 lm giving -400, so it stays a Lumen.
            return left.Lumen - right.Lumen;
        }

        public static Lumen operator -(LuminousFlux luminousFlux)
        {
            return -luminousFlux.Lumen;
        }

        public static Lumen operator +(LuminousFlux luminousFlux, Lumen lumen)
        {
            return luminousFlux.Lumen + lumen;
        }

        public static Lumen operator +(Lumen lumen, LuminousFlux luminousFlux)
        {
            return lumen + luminousFlux.Lumen;
        }

        public static Lumen operator -(LuminousFlux luminousFlux, Lumen lumen)
        {
            return luminousFlux.Lumen - lumen;
        }

        public static Lumen operator -(Lumen lumen, LuminousFlux luminousFlux)
        {
            return lumen - luminousFlux.Lumen;
        }

        public static Lumen operator *(LuminousFlux luminousFlux, double scale)
        {
            return luminousFlux.Lumen * scale;
        }

        public static Lumen operator *(double scale, LuminousFlux luminousFlux)
        {
            return scale * luminousFlux.Lumen;
        }

        public static LuminousFlux operator *(LuminousFlux luminousFlux, NonNegativeScalar ratio)
        {
            // 1000 lm times a ratio of 0.8 gives 800 lm, rewrapped after the constructor's check.
            return new LuminousFlux(luminousFlux.Lumen * (double)ratio);
        }

        public static LuminousFlux operator *(NonNegativeScalar ratio, LuminousFlux luminousFlux)
        {
            return new LuminousFlux((double)ratio * luminousFlux.Lumen);
        }

        public static Lumen operator /(LuminousFlux luminousFlux, double scale)
        {
            // Refuses a zero scale with DivideByZeroException.
            if (scale.IsZero())
                throw new DivideByZeroException(nameof(scale));

            return luminousFlux.Lumen / scale;
        }

        public static NonNegativeScalar operator /(LuminousFlux left, LuminousFlux right)
        {
            // A divisor matching Zero under Equals with Epsilon throws DivideByZeroException.
            if (right.Equals(Zero, Epsilon))
                throw new DivideByZeroException(nameof(right));

            // 1500 lm over 500 lm gives a NonNegativeScalar of 3.
            return ValueObjectsAccess.NonNegativeScalar.CreateOrThrow(left.Lumen / right.Lumen);
        }

        #endregion

        /// <summary>
        /// Anything other than a LuminousFlux, null included, compares false.
        /// </summary>
        public override bool Equals(object? obj)
        {
            if (obj is LuminousFlux d)
                return Equals(d);

            return false;
        }
    }
}
