/*
 * Stores a non-negative mass in kilograms, created from grams, kilograms or tonnes and read back
 * in each of these units, and divides by a Distance to give a linear weight in grams per metre.
 * Every factory funnels through FromKg into the constructor, which rejects infinite, NaN and
 * negative values.
 */
using Galmeria.ValueObjects.Units;
using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Common
{
    // ReSharper disable once UnusedType.Global
    [PublicAPI]
    public sealed class Weight : ValueInInternationalSystemOfUnits
    {
        private readonly double _valueInKg;

        private Weight(double valueInKg)
        {
            Guard.ThrowIf.Argument.IsInfinityOrNaN(valueInKg, nameof(valueInKg));
            Guard.ThrowIf.Argument.Negative(valueInKg, nameof(valueInKg));

            _valueInKg = valueInKg;
        }

        protected internal override double ValueInSI => _valueInKg;

        private const int GInKg = 1000;
        private const int KgInT = 1000;

        public static Weight FromKg(double valueFromKg)
        {
            return new Weight(valueFromKg);
        }

        public static Weight FromG(double valueFromG)
        {
            // 2500 g divided by 1000 gives 2.5 kg.
            return FromKg(valueFromG / GInKg);
        }

        public static Weight FromT(double valueFromT)
        {
            // 1.5 t times 1000 gives 1500 kg.
            return FromKg(valueFromT * KgInT);
        }

        public Gram GetValueInG()
        {
            return new Gram(_valueInKg * GInKg);
        }
        
        public KiloGram GetValueInKg()
        {
            return new KiloGram(_valueInKg);
        }

        public Tonne GetValueInT()
        {
            return new Tonne(_valueInKg / KgInT);
        }

        public static LinearWeight operator /(Weight weight, Distance distance)
        {
            Guard.ThrowIf.Argument.IsNull(weight, nameof(weight));
            Guard.ThrowIf.Argument.IsNull(distance, nameof(distance));
            // The distance must be strictly positive, so a zero length fails here before it can
            // become the divisor.
            Guard.ThrowIf.Argument.NegativeOrZero(distance.ValueInSI, nameof(distance));

            // The result is grams over metres: 3 kg over 2 m gives 3000 / 2 = 1500 g/m.
            return LinearWeight.FromGPerM(weight.GetValueInG().Value / distance.GetValueInM().Value);
        }
    }
}
