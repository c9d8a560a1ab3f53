/*
 * Wraps an Ampere in a value that may not be negative. Every route to a Current passes through the
 * internal constructor, which enforces that rule: TryCreate, CreateOrThrow, the Current-returning
 * operators and the static fields. Operators whose result can turn negative return a raw Ampere
 * instead: subtraction, negation and scaling or dividing by a plain double. Only sums and
 * NonNegativeScalar products stay Current.
 */
using System;
using Galmeria.Common.InternationalSystemOfUnits;
using JetBrains.Annotations;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Extensions;

namespace Galmeria.Common.ValueObjects.Electricity
{
    [PublicAPI]
    public readonly partial struct Current : IEquatable<Current>
    {
        #region Definition

        public readonly Ampere Ampere;

        #endregion
        // ========================================================================================================= //
        #region Constructors

        internal Current(Ampere ampere)
        {
            // Rejects any value that LessThan reports as below zero. Because the check sits here,
            // operator results such as + and the NonNegativeScalar products are validated too.
            if (ampere.LessThan(Ampere.Zero, Ampere.Zero))
                throw new ArgumentOutOfRangeException(nameof(ampere), ampere, message: null);
            Ampere = ampere;
        }

        [MustUseReturnValue]
        public static bool TryCreate(Ampere ampere, out Current current)
        {
            // Reports failure without throwing, and still fills the out value with MinValue, which
            // is Zero.
            if (ampere.LessThan(Ampere.Zero, Ampere.Zero)) {
                current = MinValue;
                return false;
            }

            current = new Current(ampere);
            return true;

        }

        /// <summary>
        /// Goes straight to the constructor, so a negative input throws ArgumentOutOfRangeException
        /// rather than returning false.
        /// </summary>
        [MustUseReturnValue]
        public static Current CreateOrThrow(Ampere ampere) => new(ampere);

        #endregion
        // ========================================================================================================= //
        #region Operators

        public static Current operator +(Current left, Current right) =>
            new(left.Ampere + right.Ampere);

        /// <summary>
        /// Returns Ampere because the difference can be negative: 2 A - 3 A gives -1 A, which no
        /// Current can hold.
        /// </summary>
        public static Ampere operator -(Current left, Current right) =>
            left.Ampere - right.Ampere;

        public static Ampere operator -(Current current) =>
            -current.Ampere;

        public static Ampere operator +(Current current, Ampere ampere) =>
            current.Ampere + ampere;

        public static Ampere operator +(Ampere ampere, Current current) =>
            ampere + current.Ampere;

        public static Ampere operator -(Current current, Ampere ampere) =>
            current.Ampere - ampere;

        public static Ampere operator -(Ampere ampere, Current current) =>
            ampere - current.Ampere;

        public static Ampere operator *(Current current, double scale) =>
            current.Ampere * scale;

        public static Ampere operator *(double scale, Current current) =>
            scale * current.Ampere;

        public static Current operator *(Current current, NonNegativeScalar ratio) =>
            new(current.Ampere * (double) ratio);

        public static Current operator *(NonNegativeScalar ratio, Current current) =>
            new((double) ratio * current.Ampere);

        public static Ampere operator /(Current current, double scale) =>
            scale.IsZero()
                ? throw new DivideByZeroException(nameof(scale))
                : current.Ampere / scale;

        /// <summary>
        /// Gives the ratio of two currents, so 3 A / 1.5 A is 2. A divisor that Equals(Zero,
        /// Epsilon) accepts throws DivideByZeroException before the division runs.
        /// </summary>
        public static NonNegativeScalar operator /(Current left, Current right) =>
            right.Equals(Zero, Epsilon)
                ? throw new DivideByZeroException(nameof(right))
                : ValueObjectsAccess.NonNegativeScalar.CreateOrThrow(left.Ampere / right.Ampere);

        #endregion
        // ========================================================================================================= //
        #region Boilerplate code

        public static readonly Current Zero = new(Ampere.Zero);
        public static readonly Current Epsilon = new(Ampere.Epsilon);
        public static readonly Current MaxValue = new(Ampere.MaxValue);
        /// <summary>
        /// MinValue and Default copy Zero, so Zero must stay declared above them. Static
        /// initializers run in textual order, and moving them higher would copy the default struct
        /// instead.
        /// </summary>
        public static readonly Current MinValue = Zero;
        public static readonly Current Default = Zero;
        public override bool Equals(object? obj) => obj is Current current && Equals(current);

        #endregion Boilerplate code
    }
}
