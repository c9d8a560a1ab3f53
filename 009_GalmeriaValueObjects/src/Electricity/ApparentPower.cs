/*
 * Wraps a finite, non-negative apparent power stored in volt-amperes. Callers create it only
 * through FromVoltAmperes, can compare two values within a tolerance, and read the value back as a
 * VoltAmper.
 */
using System;
using Guard;
using Galmeria.ValueObjects.Common;
using Galmeria.ValueObjects.Units;
using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Electricity
{
    [PublicAPI]
    public sealed class ApparentPower : ValueInInternationalSystemOfUnits
    {
        private readonly double _valueInVoltAmperes;

        /// <summary>
        /// The constructor is private, so every instance passes the guards. NaN, infinities and
        /// negative values are rejected before the field is assigned.
        /// </summary>
        private ApparentPower(double valueInVoltAmperes)
        {
            Guard.ThrowIf.Argument.IsInfinityOrNaN(valueInVoltAmperes);
            Guard.ThrowIf.Argument.Negative(valueInVoltAmperes);

            _valueInVoltAmperes = valueInVoltAmperes;
        }

        [PublicAPI]
        public static ApparentPower FromVoltAmperes(double valueInVoltAmperes) =>
            new ApparentPower(valueInVoltAmperes);

        /// <inheritdoc />
        protected internal override double ValueInSI => _valueInVoltAmperes;

        /// <summary>
        /// Compares within a tolerance: 100 VA against 100.4 VA with epsilon 0.5 VA gives |−0.4| ≤
        /// 0.5, so the result is true.
        /// </summary>
        [PublicAPI]
        public bool Equals(ApparentPower other, ApparentPower epsilon)
        {
            Guard.ThrowIf.Argument.IsNull(epsilon);
            Guard.ThrowIf.Argument.IsNull(other);
            return Math.Abs(ValueInSI - other.ValueInSI) <= epsilon.ValueInSI;
        }
        
        [PublicAPI]
        public VoltAmper GetValueInVoltAmperes() => 
            new VoltAmper(_valueInVoltAmperes);
    }
}
