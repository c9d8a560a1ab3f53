/*
 * Holds a non-negative pressure as a Pascal value. The internal constructor rejects values below
 * zero, and both TryCreate and CreateOrThrow pass through that check. Results that stay
 * non-negative are wrapped back into Pressure, while subtraction, negation and scaling by a plain
 * double return bare Pascal because they can go negative.
 */
using System;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.HVAC;
using Galmeria.Extensions;
using JetBrains.Annotations;

namespace Galmeria.Common.ValueObjects.Common
{
    [PublicAPI]
    public readonly partial struct Pressure : IEquatable<Pressure>
    {
        /// <summary>
        /// MinValue and Default both alias Zero, the lower bound the constructor enforces.
        /// </summary>
        public static readonly Pressure Zero = new(Pascal.Zero);
        public static readonly Pressure Epsilon = new(Pascal.Epsilon);
        public static readonly Pressure MaxValue = new(Pascal.MaxValue);
        public static readonly Pressure MinValue = Zero;
        public static readonly Pressure Default = Zero;

        public readonly Pascal Pascal;

        /// <summary>
        /// Throws ArgumentOutOfRangeException when the value is below zero, reporting the rejected
        /// value; every Pressure built in this struct goes through here.
        /// </summary>
        internal Pressure(Pascal pascal)
        {
            // больше нуля или равного 0 (безусловно неотрицательного)
            if (pascal.LessThan(Pascal.Zero, Pascal.Zero))
                throw new ArgumentOutOfRangeException(paramName: nameof(pascal), pascal, null);

            Pascal = pascal;
        }

        [MustUseReturnValue]
        public static bool TryCreate(Pascal pascal, out Pressure pressure)
        {
            // больше нуля или равного 0 (безусловно неотрицательного)
            if (pascal.LessThan(Pascal.Zero, Pascal.Zero))
            {
                // On failure the out value is MinValue, which is zero, so callers still hold a
                // valid pressure alongside the false result.
                pressure = MinValue;
                return false;
            }

            pressure = new Pressure(pascal);
            return true;
        }

        [MustUseReturnValue]
        public static Pressure CreateOrThrow(Pascal pascal) => new(pascal);

        public static Pressure operator +(Pressure left, Pressure right) =>
            new(left.Pascal + right.Pascal);

        /// <summary>
        /// Returns Pascal rather than Pressure because 2 Pa minus 5 Pa is -3 Pa, which the
        /// constructor would reject.
        /// </summary>
        public static Pascal operator -(Pressure left, Pressure right) =>
            left.Pascal - right.Pascal;

        public static Pascal operator -(Pressure pressure) =>
            -pressure.Pascal;

        public static Pascal operator +(Pressure pressure, Pascal pascal) =>
            pressure.Pascal + pascal;

        public static Pascal operator +(Pascal pascal, Pressure pressure) =>
            pascal + pressure.Pascal;

        public static Pascal operator -(Pressure pressure, Pascal pascal) =>
            pressure.Pascal - pascal;

        public static Pascal operator -(Pascal pascal, Pressure pressure) =>
            pascal - pressure.Pascal;

        public static Pascal operator *(Pressure pressure, double scale) =>
            pressure.Pascal * scale;

        public static Pascal operator *(double scale, Pressure pressure) =>
            scale * pressure.Pascal;

        /// <summary>
        /// Scaling by a NonNegativeScalar cannot flip the sign, so the result is wrapped back into
        /// Pressure.
        /// </summary>
        public static Pressure operator *(Pressure pressure, NonNegativeScalar ratio) =>
            new(pressure.Pascal * (double)ratio);

        public static Pressure operator *(NonNegativeScalar ratio, Pressure pressure) =>
            new((double)ratio * pressure.Pascal);

        /// <summary>
        /// Any scale within 1e-5 of zero throws, so 0.000001 fails even though it is not exactly
        /// zero.
        /// </summary>
        public static Pascal operator /(Pressure pressure, double scale) =>
            scale.IsZero(1e-5)
                ? throw new DivideByZeroException(nameof(scale))
                : pressure.Pascal / scale;

        /// <summary>
        /// The ratio of two non-negative pressures is built with NonNegativeScalar.CreateOrThrow; a
        /// divisor within Epsilon of zero throws first.
        /// </summary>
        public static NonNegativeScalar operator /(Pressure left, Pressure right) =>
            right.Equals(Zero, Epsilon)
                ? throw new DivideByZeroException(nameof(right))
                : ValueObjectsAccess.NonNegativeScalar.CreateOrThrow(left.Pascal / right.Pascal);

        public static PressurePerUnit operator /(Pressure pressure, Length length)
        {
            // Length is checked for null before its Meter is read, and the quotient becomes a
            // PressurePerUnit.
            Guard.ThrowIf.Argument.IsNull(length, nameof(length));
            return new PressurePerUnit(pressure.Pascal / length.Meter);
        }

        /// <inheritdoc />
        public override bool Equals(object? obj) =>
            obj is Pressure pressure && Equals(pressure);

        public static bool operator ==(Pressure left, Pressure right) => left.Equals(right);

        public static bool operator !=(Pressure left, Pressure right) => !(left == right);
    }
}
