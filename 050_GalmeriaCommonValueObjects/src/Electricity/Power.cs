/*
 * Holds a Watt that must not be negative, with the same construction and arithmetic pattern as the
 * other electrical value objects. Results that stay non-negative by construction are returned as
 * Power and rechecked by the internal constructor: sums and NonNegativeScalar products.
 * Differences, negation and plain double scaling can leave that range, so they yield a bare Watt.
 */
using System;
using Galmeria.Common.InternationalSystemOfUnits;
using JetBrains.Annotations;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Extensions;

namespace Galmeria.Common.ValueObjects.Electricity
{
    [PublicAPI]
    public readonly partial struct Power : IEquatable<Power>
    {
        // ========================================================================================================= //
        #region Definition

        public readonly Watt Watt;

        #endregion
        // ========================================================================================================= //
        #region Constructors

        internal Power(Watt watt)
        {
            // Throws when LessThan reports the input as below zero. Operator results built with
            // new are checked here as well.
            if (watt.LessThan(Watt.Zero, Watt.Zero))
                throw new ArgumentOutOfRangeException(nameof(watt), watt, message: null);
            Watt = watt;
        }

        [MustUseReturnValue]
        public static bool TryCreate(Watt watt, out Power power)
        {
            // On a negative input, sets the out value to MinValue (Zero) and returns false instead
            // of throwing.
            if (watt.LessThan(Watt.Zero, Watt.Zero)) {
                power = MinValue;
                return false;
            }

            power = new Power(watt);
            return true;

        }

        [MustUseReturnValue]
        public static Power CreateOrThrow(Watt watt) => new(watt);

        #endregion
        // ========================================================================================================= //
        #region Operators

        public static Power operator +(Power left, Power right) =>
            new(left.Watt + right.Watt);

        /// <summary>
        /// The difference of two powers may be negative, for example 5 W - 8 W = -3 W, so it comes
        /// back as Watt.
        /// </summary>
        public static Watt operator -(Power left, Power right) =>
            left.Watt - right.Watt;

        public static Watt operator -(Power power) =>
            -power.Watt;

        public static Watt operator +(Power power, Watt watt) =>
            power.Watt + watt;

        public static Watt operator +(Watt watt, Power power) =>
            watt + power.Watt;

        public static Watt operator -(Power power, Watt watt) =>
            power.Watt - watt;

        public static Watt operator -(Watt watt, Power power) =>
            watt - power.Watt;

        /// <summary>
        /// A double scale may be negative (10 W * -2 = -20 W), so the product is a Watt. Use the
        /// NonNegativeScalar overload to keep a Power.
        /// </summary>
        public static Watt operator *(Power power, double scale) =>
            power.Watt * scale;

        public static Watt operator *(double scale, Power power) =>
            scale * power.Watt;

        public static Power operator *(Power power, NonNegativeScalar ratio) =>
            new(power.Watt * (double) ratio);

        public static Power operator *(NonNegativeScalar ratio, Power power) =>
            new((double) ratio * power.Watt);

        public static Watt operator /(Power power, double scale) =>
            scale.IsZero()
                ? throw new DivideByZeroException(nameof(scale))
                : power.Watt / scale;

        /// <summary>
        /// Yields a dimensionless ratio, so 9 W / 3 W is 3. A divisor matched by Equals(Zero,
        /// Epsilon) throws DivideByZeroException.
        /// </summary>
        public static NonNegativeScalar operator /(Power left, Power right) =>
            right.Equals(Zero, Epsilon)
                ? throw new DivideByZeroException(nameof(right))
                : ValueObjectsAccess.NonNegativeScalar.CreateOrThrow(left.Watt / right.Watt);

        #endregion
        // ========================================================================================================= //
        #region Boilerplate code

        public static readonly Power Zero = new(Watt.Zero);
        public static readonly Power Epsilon = new(Watt.Epsilon);
        public static readonly Power MaxValue = new(Watt.MaxValue);
        /// <summary>
        /// MinValue and Default reuse Zero. This relies on Zero being initialized first, since
        /// static fields initialize in declaration order.
        /// </summary>
        public static readonly Power MinValue = Zero;
        public static readonly Power Default = Zero;
        public override bool Equals(object? obj) => obj is Power power && Equals(power);

        #endregion Boilerplate code
    }
}
