/*
 * Holds a finite, non-negative weight per length stored in grams per metre, with kilograms per
 * metre converted in and out by a factor of 1000. Multiplying by a Distance gives a Weight.
 */
using Guard;
using Galmeria.ValueObjects.Units;
using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Common
{
    [PublicAPI]
    public sealed class LinearWeight : ValueInInternationalSystemOfUnits
    {
        private readonly double _valueInGPerM;
        private const int GInKg = 1000;

        private LinearWeight(double valueInGPerM)
        {
            Guard.ThrowIf.Argument.IsInfinityOrNaN(valueInGPerM);
            Guard.ThrowIf.Argument.Negative(valueInGPerM);

            _valueInGPerM = valueInGPerM;
        }

        protected internal override double ValueInSI => _valueInGPerM;

        public static LinearWeight FromGPerM(double valueInGPerM) => new LinearWeight(valueInGPerM);

        /// <summary>
        /// FromKgPerM(1.2) stores 1200 g/m.
        /// </summary>
        public static LinearWeight FromKgPerM(double valueInKgPerM) => FromGPerM(valueInKgPerM * GInKg);

        public GramPerMeter GetValueInGPerM() => new GramPerMeter(_valueInGPerM);

        [PublicAPI]
        public KiloGramPerMeter GetValueInKgPerM() => new KiloGramPerMeter(_valueInGPerM / GInKg);

        public static Weight operator *(LinearWeight linearWeight, Distance distance)
        {
            Guard.ThrowIf.Argument.IsNull(linearWeight);
            Guard.ThrowIf.Argument.IsNull(distance);

            // Converts both sides before multiplying: 500 g/m over 2 m becomes 0.5 kg/m times 2 m,
            // so the result is Weight.FromKg(1).
            return Weight.FromKg(linearWeight.GetValueInKgPerM().Value * distance.GetValueInM().Value);
        }
    }
}
