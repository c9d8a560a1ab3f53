/*
 * Holds an Ohm that must not be negative, and links resistance to the other electrical and length
 * value objects. The same-type arithmetic mirrors the other structs: sums and NonNegativeScalar
 * products stay Resistance, while other results fall back to raw Ohm. Dividing by a Distance gives
 * a WireResistivity, and dividing by a WireResistivity gives back a Distance. Multiplying by a
 * Current gives a Voltage.
 */
using System;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.Common;
using JetBrains.Annotations;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Extensions;

namespace Galmeria.Common.ValueObjects.Electricity
{
    [PublicAPI]
    public readonly partial struct Resistance : IEquatable<Resistance>
    {
        #region Definition

        public readonly Ohm Ohm;

        #endregion
        // ========================================================================================================= //
        #region Constructors

        internal Resistance(Ohm ohm)
        {
            // Any value LessThan places below zero throws ArgumentOutOfRangeException. Every
            // Resistance-returning operator goes through here.
            if (ohm.LessThan(Ohm.Zero, Ohm.Zero))
                throw new ArgumentOutOfRangeException(nameof(ohm), ohm, message: null);
            Ohm = ohm;
        }

        [MustUseReturnValue]
        public static bool TryCreate(Ohm ohm, out Resistance resistance)
        {
            // A negative input yields false, with the out value set to MinValue, which is Zero.
            if (ohm.LessThan(Ohm.Zero, Ohm.Zero)) {
                resistance = MinValue;
                return false;
            }

            resistance = new Resistance(ohm);
            return true;
        }

        [MustUseReturnValue]
        public static Resistance CreateOrThrow(Ohm ohm) => new(ohm);

        #endregion
        // ========================================================================================================= //
        #region Operators

        public static Resistance operator +(Resistance left, Resistance right) =>
            new(left.Ohm + right.Ohm);

        public static Ohm operator -(Resistance left, Resistance right) =>
            left.Ohm - right.Ohm;

        public static Ohm operator -(Resistance resistance) =>
            -resistance.Ohm;

        public static Ohm operator +(Resistance resistance, Ohm ohm) =>
            resistance.Ohm + ohm;

        public static Ohm operator +(Ohm ohm, Resistance resistance) =>
            ohm + resistance.Ohm;

        public static Ohm operator -(Resistance resistance, Ohm ohm) =>
            resistance.Ohm - ohm;

        public static Ohm operator -(Ohm ohm, Resistance resistance) =>
            ohm - resistance.Ohm;

        public static Ohm operator *(Resistance resistance, double scale) =>
            resistance.Ohm * scale;

        public static Ohm operator *(double scale, Resistance resistance) =>
            scale * resistance.Ohm;

        /// <summary>
        /// A NonNegativeScalar cannot flip the sign, so the product stays a Resistance. The
        /// constructor still rechecks it.
        /// </summary>
        public static Resistance operator *(Resistance resistance, NonNegativeScalar ratio) =>
            new(resistance.Ohm * (double) ratio);

        public static Resistance operator *(NonNegativeScalar ratio, Resistance resistance) =>
            new((double) ratio * resistance.Ohm);

        public static Ohm operator /(Resistance resistance, double scale) =>
            scale.IsZero()
                ? throw new DivideByZeroException(nameof(scale))
                : resistance.Ohm / scale;

        public static NonNegativeScalar operator /(Resistance left, Resistance right) =>
            right.Equals(Zero, Epsilon)
                ? throw new DivideByZeroException(nameof(right))
                : ValueObjectsAccess.NonNegativeScalar.CreateOrThrow(left.Ohm / right.Ohm);

        /// <summary>
        /// Resistance per unit length: 10 Ω over 2 m gives 5 Ω/m. A distance that
        /// Equals(Distance.Zero, Distance.Epsilon) accepts throws DivideByZeroException.
        /// </summary>
        public static WireResistivity operator /(Resistance resistance, Distance distance) =>
            distance.Equals(Common.Distance.Zero, Common.Distance.Epsilon)
                ? throw new DivideByZeroException(nameof(distance))
                : new WireResistivity(resistance.Ohm / distance.Meter);

        /// <summary>
        /// Inverse of the division by Distance: 10 Ω / 5 Ω/m gives 2 m. A resistivity matched by
        /// Equals(Zero, Epsilon) throws before dividing.
        /// </summary>
        public static Distance operator /(Resistance resistance, WireResistivity wireResistivity) =>
            wireResistivity.Equals(WireResistivity.Zero, WireResistivity.Epsilon)
                ? throw new DivideByZeroException(nameof(wireResistivity))
                : new Distance(resistance.Ohm / wireResistivity.OhmPerMeter);

        /// <summary>
        /// Ohm's law, V = I × R: 2 A times 5 Ω gives a 10 V Voltage. The mirrored overload below
        /// accepts the operands in either order.
        /// </summary>
        public static Voltage operator *(Current current, Resistance resistance) =>
            new(current.Ampere * resistance.Ohm);

        public static Voltage operator *(Resistance resistance, Current current) =>
            new(resistance.Ohm * current.Ampere);

        #endregion
        // ========================================================================================================= //
        #region Boilerplate code

        public static readonly Resistance Zero = new(Ohm.Zero);
        public static readonly Resistance Epsilon = new(Ohm.Epsilon);
        public static readonly Resistance MaxValue = new(Ohm.MaxValue);
        /// <summary>
        /// MinValue and Default copy Zero, so they must follow it in declaration order to pick up
        /// its initialized value.
        /// </summary>
        public static readonly Resistance MinValue = Zero;
        public static readonly Resistance Default = Zero;
        public override bool Equals(object? obj) => obj is Resistance resistance && Equals(resistance);

        #endregion Boilerplate code
    }
}
