/*
 * Holds a Volt that must not be negative, and ties Voltage to Current, Resistance and Power
 * through Ohm's law and P = V × I. The same-type operators follow the shared pattern: sums and
 * NonNegativeScalar products stay Voltage, while differences, negation and double scaling return a
 * raw Volt. Cross-type results go through the constructors of Current, Resistance and Power, so
 * each is rechecked for sign.
 */
using System;
using Galmeria.Common.InternationalSystemOfUnits;
using JetBrains.Annotations;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Extensions;

namespace Galmeria.Common.ValueObjects.Electricity
{
    [PublicAPI]
    public readonly partial struct Voltage : IEquatable<Voltage>
    {
        #region Definition

        public readonly Volt Volt;

        #endregion
        // ========================================================================================================= //
        #region Constructors

        internal Voltage(Volt volt)
        {
            // Throws ArgumentOutOfRangeException for anything LessThan reports as below zero.
            if (volt.LessThan(Volt.Zero, Volt.Zero))
                throw new ArgumentOutOfRangeException(nameof(volt), volt, message: null);
            Volt = volt;
        }

        [MustUseReturnValue]
        public static bool TryCreate(Volt volt, out Voltage voltage)
        {
            // Fails softly on a negative input: returns false and sets the out value to MinValue
            // (Zero).
            if (volt.LessThan(Volt.Zero, Volt.Zero)) {
                voltage = MinValue;
                return false;
            }

            voltage = new Voltage(volt);
            return true;

        }

        [MustUseReturnValue]
        public static Voltage CreateOrThrow(Volt volt) => new(volt);

        #endregion
        // ========================================================================================================= //
        #region Operators

        public static Voltage operator +(Voltage left, Voltage right) =>
            new(left.Volt + right.Volt);

        public static Volt operator -(Voltage left, Voltage right) =>
            left.Volt - right.Volt;

        public static Volt operator -(Voltage voltage) =>
            -voltage.Volt;

        public static Volt operator +(Voltage voltage, Volt volt) =>
            voltage.Volt + volt;

        public static Volt operator +(Volt volt, Voltage voltage) =>
            volt + voltage.Volt;

        public static Volt operator -(Voltage voltage, Volt volt) =>
            voltage.Volt - volt;

        public static Volt operator -(Volt volt, Voltage voltage) =>
            volt - voltage.Volt;

        public static Volt operator *(Voltage voltage, double scale) =>
            voltage.Volt * scale;

        public static Volt operator *(double scale, Voltage voltage) =>
            scale * voltage.Volt;

        public static Voltage operator *(Voltage voltage, NonNegativeScalar ratio) =>
            new(voltage.Volt * (double) ratio);

        public static Voltage operator *(NonNegativeScalar ratio, Voltage voltage) =>
            new((double) ratio * voltage.Volt);

        /// <summary>
        /// A scale that IsZero reports as zero throws DivideByZeroException. Otherwise the quotient
        /// is a raw Volt because the scale may be negative.
        /// </summary>
        public static Volt operator /(Voltage voltage, double scale) =>
            scale.IsZero()
                ? throw new DivideByZeroException(nameof(scale))
                : voltage.Volt / scale;

        public static NonNegativeScalar operator /(Voltage left, Voltage right) =>
            right.Equals(Zero, Epsilon)
                ? throw new DivideByZeroException(nameof(right))
                : ValueObjectsAccess.NonNegativeScalar.CreateOrThrow(left.Volt / right.Volt);

        /// <summary>
        /// I = V / R: 12 V across 4 Ω gives 3 A. The Current constructor rechecks the quotient.
        /// </summary>
        public static Current operator /(Voltage voltage, Resistance resistance) =>
            new(voltage.Volt / resistance.Ohm);

        /// <summary>
        /// R = V / I: 12 V at 3 A gives 4 Ω, wrapped as a Resistance.
        /// </summary>
        public static Resistance operator /(Voltage voltage, Current current) =>
            new(voltage.Volt / current.Ampere);

        /// <summary>
        /// P = V × I: 12 V at 3 A gives 36 W. The mirrored overload below takes the operands in
        /// either order.
        /// </summary>
        public static Power operator *(Voltage voltage, Current current) =>
            new(voltage.Volt * current.Ampere);

        public static Power operator *(Current current, Voltage voltage) =>
            new(current.Ampere * voltage.Volt);

        #endregion
        // ========================================================================================================= //
        #region Boilerplate code

        public static readonly Voltage Zero = new(Volt.Zero);
        public static readonly Voltage Epsilon = new(Volt.Epsilon);
        public static readonly Voltage MaxValue = new(Volt.MaxValue);
        /// <summary>
        /// MinValue and Default copy Zero, so they must stay below it, because static fields
        /// initialize in declaration order.
        /// </summary>
        public static readonly Voltage MinValue = Zero;
        public static readonly Voltage Default = Zero;
        public override bool Equals(object? obj) => obj is Voltage voltage && Equals(voltage);

        #endregion Boilerplate code
    }
}
