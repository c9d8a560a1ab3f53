/*
 * Wraps a PascalSecond amount as a dynamic viscosity that is never below zero. The internal
 * constructor enforces that rule. TryCreate and CreateOrThrow are the public ways in: the first
 * reports failure with false, the second throws. Operators whose result must stay non-negative
 * return a new DynamicViscosity, while those that may go negative return the raw PascalSecond.
 * Dividing by a Density yields a KinematicViscosity.
 */
using System;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.Extensions;
using JetBrains.Annotations;

namespace Galmeria.Common.ValueObjects.HVAC
{
    [PublicAPI]
    public readonly partial struct DynamicViscosity : IEquatable<DynamicViscosity>
    {
        /// <summary>
        /// Static fields initialize in textual order, so Zero must stay above MinValue and Default,
        /// which copy it.
        /// </summary>
        public static readonly DynamicViscosity Zero = new(PascalSecond.Zero);

        public static readonly DynamicViscosity MaxValue = new(PascalSecond.MaxValue);
        public static readonly DynamicViscosity MinValue = Zero;

        public static readonly DynamicViscosity Default = Zero;

        /// <summary>
        /// Used with Zero in the division guard, so divisors that Equals treats as zero are
        /// refused.
        /// </summary>
        public static readonly DynamicViscosity Epsilon = new(PascalSecond.Epsilon);

        public readonly PascalSecond PascalSecond;

        /// <summary>
        /// Every wrapped value passes through here; anything the LessThan check finds below zero
        /// throws ArgumentOutOfRangeException carrying the rejected value.
        /// </summary>
        internal DynamicViscosity(PascalSecond pascalSecond)
        {
            if (pascalSecond.LessThan(PascalSecond.Zero, PascalSecond.Zero))
            {
                throw new ArgumentOutOfRangeException(nameof(pascalSecond), pascalSecond, null);
            }

            PascalSecond = pascalSecond;
        }

        [MustUseReturnValue]
        public static bool TryCreate(PascalSecond pascalSecond, out DynamicViscosity dynamicViscosity)
        {
            // Repeats the constructor's test so that negative input returns false instead of
            // throwing.
            if (pascalSecond.LessThan(PascalSecond.Zero, PascalSecond.Zero))
            {
                // On failure the out value is MinValue, which is Zero.
                dynamicViscosity = MinValue;
                return false;
            }

            dynamicViscosity = new DynamicViscosity(pascalSecond);
            return true;
        }

        [MustUseReturnValue]
        public static DynamicViscosity CreateOrThrow(PascalSecond pascalSecond)
        {
            return new DynamicViscosity(pascalSecond);
        }

        #region Operators

        public static DynamicViscosity operator +(DynamicViscosity left, DynamicViscosity right)
        {
            return new DynamicViscosity(left.PascalSecond + right.PascalSecond);
        }

        /// <summary>
        /// Returns the raw unit because a difference may be negative: 0.002 minus 0.003 Pa·s gives
        /// -0.001, which the constructor would reject.
        /// </summary>
        public static PascalSecond operator -(DynamicViscosity left, DynamicViscosity right)
        {
            return left.PascalSecond - right.PascalSecond;
        }

        public static PascalSecond operator -(DynamicViscosity dynamicViscosity)
        {
            return -dynamicViscosity.PascalSecond;
        }

        public static PascalSecond operator +(DynamicViscosity dynamicViscosity, PascalSecond pascalSecond)
        {
            return dynamicViscosity.PascalSecond + pascalSecond;
        }

        public static PascalSecond operator +(PascalSecond pascalSecond, DynamicViscosity dynamicViscosity)
        {
            return pascalSecond + dynamicViscosity.PascalSecond;
        }

        public static PascalSecond operator -(DynamicViscosity dynamicViscosity, PascalSecond pascalSecond)
        {
            return dynamicViscosity.PascalSecond - pascalSecond;
        }

        public static PascalSecond operator -(PascalSecond pascalSecond, DynamicViscosity dynamicViscosity)
        {
            return pascalSecond - dynamicViscosity.PascalSecond;
        }

        /// <summary>
        /// The scale may be negative, so the product is left as a PascalSecond rather than wrapped.
        /// </summary>
        public static PascalSecond operator *(DynamicViscosity dynamicViscosity, double scale)
        {
            return dynamicViscosity.PascalSecond * scale;
        }

        public static PascalSecond operator *(double scale, DynamicViscosity dynamicViscosity)
        {
            return scale * dynamicViscosity.PascalSecond;
        }

        /// <summary>
        /// A NonNegativeScalar cannot flip the sign, so the product is wrapped again; 0.002 Pa·s
        /// times 1.5 gives 0.003.
        /// </summary>
        public static DynamicViscosity operator *(DynamicViscosity dynamicViscosity, NonNegativeScalar ratio)
        {
            return new DynamicViscosity(dynamicViscosity.PascalSecond * (double)ratio);
        }

        public static DynamicViscosity operator *(NonNegativeScalar ratio, DynamicViscosity dynamicViscosity)
        {
            return new DynamicViscosity((double)ratio * dynamicViscosity.PascalSecond);
        }

        public static PascalSecond operator /(DynamicViscosity dynamicViscosity, double scale)
        {
            if (scale.IsZero())
                throw new DivideByZeroException(nameof(scale));

            return dynamicViscosity.PascalSecond / scale;
        }

        public static NonNegativeScalar operator /(DynamicViscosity left, DynamicViscosity right)
        {
            // A right operand that Equals finds equal to Zero, with Epsilon passed in, throws
            // DivideByZeroException instead of producing an unbounded ratio.
            if (right.Equals(Zero, Epsilon))
                throw new DivideByZeroException(nameof(right));

            // Two non-negative values give a non-negative ratio; 0.004 over 0.002 gives 2.
            return ValueObjectsAccess.NonNegativeScalar.CreateOrThrow(left.PascalSecond / right.PascalSecond);
        }

        public static KinematicViscosity operator /(DynamicViscosity dynamicViscosity, Density density)
        {
            // Kinematic viscosity is dynamic viscosity divided by density: 0.001 Pa·s over 1000
            // kg/m³ gives 0.000001 m²/s.
            return new KinematicViscosity(dynamicViscosity.PascalSecond / density.KilogramPerCubicMeter);
        }

        #endregion

        /// <summary>
        /// Null or any other type yields false; a boxed KinematicViscosity with equal digits still
        /// differs because the type test fails.
        /// </summary>
        public override bool Equals(object? obj)
        {
            if (obj is DynamicViscosity d)
                return Equals(d);

            return false;
        }
    }
}
