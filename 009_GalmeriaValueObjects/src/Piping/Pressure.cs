/*
 * Represents a finite pressure in pascals; negative values are allowed. Kilopascals are converted
 * with the factor of 1000. Each operator builds a new instance through FromPa or the constructor,
 * so every result is checked again for NaN and infinity. Dividing by a Distance yields a
 * PressurePerUnit, and Difference and the tolerance Equals rely on comparison operators inherited
 * from the base class.
 */
using System;
using Guard;
using Galmeria.ValueObjects.Common;
using Galmeria.ValueObjects.Units;
using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Piping
{
    [PublicAPI]
    public sealed class Pressure : ValueInInternationalSystemOfUnits
    {
        /// <summary>
        /// Pa в одном kPa
        /// </summary>
        private const int PaInkPa = 1000;

        /// <summary>
        /// значение давления жидкости в Па
        /// </summary>
        private readonly double _valueInPa;

        /// <summary>
        /// Rejects only NaN and infinities, so subtracting a larger pressure from a smaller one
        /// still succeeds.
        /// </summary>
        private Pressure(double valueInPa)
        {
            Guard.ThrowIf.Argument.IsInfinityOrNaN(valueInPa);
            _valueInPa = valueInPa;
        }

        public static Pressure FromPa(double valueInPa) =>
            new Pressure(valueInPa);

        /// <summary>
        /// Scales to pascals before storing: 2.5 kPa is stored as 2500 Pa.
        /// </summary>
        public static Pressure FromkPa(double valueInkPa) =>
            FromPa(valueInkPa * PaInkPa);

        /// <inheritdoc />
        protected internal override double ValueInSI => _valueInPa;

        /// <summary>
        /// Subtracts the smaller value from the larger: for 300 and 500 Pa, 300 &gt; 500 is false,
        /// so the result is 500 − 300 = 200 Pa.
        /// </summary>
        [Pure]
        public Pressure Difference(Pressure other) =>
            (this > other) ? (this - other) : (other - this);

        public static Pressure operator +(Pressure first, Pressure second)
        {
            Guard.ThrowIf.Argument.IsNull(second);
            Guard.ThrowIf.Argument.IsNull(first);

            return FromPa(first._valueInPa + second._valueInPa);
        }

        public static Pressure operator -(Pressure first, Pressure second)
        {
            Guard.ThrowIf.Argument.IsNull(second);
            Guard.ThrowIf.Argument.IsNull(first);
            return FromPa(first._valueInPa - second._valueInPa);
        }

        public static Pressure operator *(Pressure first, double second)
        {
            Guard.ThrowIf.Argument.IsNull(first);
            return new Pressure(first._valueInPa * second);
        }

        /// <summary>
        /// Dividing by a zero factor produces an infinity or NaN, which the guard in FromPa
        /// rejects.
        /// </summary>
        public static Pressure operator /(Pressure pressure, double factor)
        {
            Guard.ThrowIf.Argument.IsNull(pressure);
            return FromPa(pressure._valueInPa / factor);
        }

        /// <summary>
        /// Returns a plain ratio with no guard, so a zero divisor gives infinity or NaN.
        /// </summary>
        public static Double operator /(Pressure first, Pressure second)
        {
            Guard.ThrowIf.Argument.IsNull(second);
            Guard.ThrowIf.Argument.IsNull(first);

            return first.ValueInSI / second.ValueInSI;
        }

        public static PressurePerUnit operator /(Pressure pressure, Distance length)
        {
            Guard.ThrowIf.Argument.IsNull(length);
            Guard.ThrowIf.Argument.IsNull(pressure);

            return PressurePerUnit.FromPaPerM(pressure.ValueInSI/ length.ValueInSI);
        }

        /// <summary>
        /// Example: 1000 Pa against 1003 Pa with epsilon 5 Pa gives a Difference of 3 Pa, and 3 ≤
        /// 5, so the result is true.
        /// </summary>
        public bool Equals(Pressure pressure, Pressure epsilon)
        {
            Guard.ThrowIf.Argument.IsNull(epsilon);
            Guard.ThrowIf.Argument.IsNull(pressure);

            return Difference(pressure) <= epsilon;
        }

        public Pascal GetValueInPa() => 
            new Pascal(_valueInPa);

        /// <summary>
        /// Divides by 1000 when reading back, so 2500 Pa becomes 2.5 kPa.
        /// </summary>
        public KiloPascal GetValueInkPa() =>
            new KiloPascal(_valueInPa / PaInkPa);
    }
}
