/*
 * Holds an absolute temperature stored in kelvins, non-negative and finite, entered and read in
 * kelvins or Celsius.
 */
using System;
using Guard;
using Galmeria.ValueObjects.Units;
using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Common
{
    [PublicAPI]
    public sealed class Temperature : ValueInInternationalSystemOfUnits
    {
        private const int KelvinCelsiusDiff = 273;
        private readonly double _valueInK;

        private Temperature(double valueInK)
        {
            Guard.ThrowIf.Argument.IsInfinityOrNaN(valueInK);
            Guard.ThrowIf.Argument.Negative(valueInK);

            _valueInK = valueInK;
        }

        /// <summary>
        /// Both directions use the same 273 offset, so FromC(20) stores 293 K and reads back 20 °C.
        /// FromC(-300) gives -27 K and fails the Negative guard.
        /// </summary>
        public static Temperature FromC(double valueInC) => new Temperature(valueInC + KelvinCelsiusDiff);
        public static Temperature FromK(double valueInK) => new Temperature(valueInK);

        protected internal override double ValueInSI => _valueInK;

        public bool Equals(Temperature other, double epsilon)
        {
            Guard.ThrowIf.Argument.IsNull(other);

            // The tolerance is a plain number in kelvins.
            return Math.Abs(other.ValueInSI - ValueInSI) <= epsilon;
        }

        public Kelvin GetValueInK() => new Kelvin(_valueInK);

        public Celsius GetValueInC() => new Celsius(_valueInK - KelvinCelsiusDiff);
    }
}
