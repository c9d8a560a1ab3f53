/*
 * Holds a pressure gradient in pascals per metre, which Validate checks against PositiveOrZero in
 * the constructor. Sums and differences are rebuilt through FromPaPerM, so they are validated
 * again. Multiplying by a Distance returns the Pressure over that length. Difference and Equals
 * rely on comparison operators inherited from the base class.
 */
using System;
using Guard;
using Galmeria.Extensions;
using Galmeria.ValueObjects.Common;
using Galmeria.ValueObjects.Units;
using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Piping
{
    [PublicAPI]
    public sealed class PressurePerUnit : ValueInInternationalSystemOfUnits
    {
        /// <summary>
        /// значение давления на единицу длины
        /// </summary>
        private readonly double _valueInPaPerM;

        private PressurePerUnit(double valueInPaPerMPerM)
        {
            Validate(valueInPaPerMPerM);
            _valueInPaPerM = valueInPaPerMPerM;
        }

        public static PressurePerUnit FromPaPerM(double valueInPaPerMeter) =>
            new PressurePerUnit(valueInPaPerMeter);

        /// <inheritdoc />
        protected internal override double ValueInSI => _valueInPaPerM;

        /// <summary>
        /// Throws ArgumentException, with the rejected value included in the message.
        /// </summary>
        private static void Validate(double value)
        {
            if (!value.PositiveOrZero())
                throw new ArgumentException($"invalid pressure per unit value {value}"); ;
        }
        
        /// <summary>
        /// Subtracts the smaller value from the larger so that the minus operator always gets a
        /// result it accepts. For 40 and 25 Pa/m this returns 15 Pa/m, never −15.
        /// </summary>
        [Pure]
        public PressurePerUnit Difference(PressurePerUnit other)
        {
            Guard.ThrowIf.Argument.IsNull(other);
            return (this > other) ? (this - other) : (other - this);
        }

        public static PressurePerUnit operator +(PressurePerUnit first, PressurePerUnit second)
        {
            Guard.ThrowIf.Argument.IsNull(second);
            Guard.ThrowIf.Argument.IsNull(first);

            return FromPaPerM(first._valueInPaPerM + second._valueInPaPerM);
        }

        /// <summary>
        /// If the first operand is smaller, the result is negative and Validate rejects it; for
        /// example, 10 − 30 Pa/m throws. Difference gives the magnitude instead.
        /// </summary>
        public static PressurePerUnit operator -(PressurePerUnit first, PressurePerUnit second)
        {
            Guard.ThrowIf.Argument.IsNull(second);
            Guard.ThrowIf.Argument.IsNull(first);

            return FromPaPerM(first._valueInPaPerM - second._valueInPaPerM);
        }

        /// <summary>
        /// Uses the metre reading of the Distance: 120 Pa/m over 2.5 m gives 300 Pa.
        /// </summary>
        public static Pressure operator *(PressurePerUnit pressurePerUnit, Distance length)
        {
            Guard.ThrowIf.Argument.IsNull(length);
            Guard.ThrowIf.Argument.IsNull(pressurePerUnit);

            return Pressure.FromPa(pressurePerUnit._valueInPaPerM * length.GetValueInM().Value);
        }

        /// <summary>
        /// Compares the absolute gap from Difference with epsilon, using an inclusive bound.
        /// </summary>
        public bool Equals(PressurePerUnit pressure, PressurePerUnit epsilon)
        {
            Guard.ThrowIf.Argument.IsNull(epsilon);
            Guard.ThrowIf.Argument.IsNull(pressure);

            return Difference(pressure) <= epsilon;
        }

        public PascalPerMeter GetValueInPaPerM() =>
            new PascalPerMeter(_valueInPaPerM);
    }
}
