/*
 * Keeps a finite, non-negative sound pressure in pascals and converts it to and from decibels
 * against a reference of 0.00002 Pa, which is 20 µPa. Both decibel overloads end up in the
 * constructor guards.
 */
using System;
using Galmeria.ValueObjects.Common;
using Galmeria.ValueObjects.Units;
using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Sound
{
    [PublicAPI]
    public sealed class SoundPressure : ValueInInternationalSystemOfUnits
    {
        /// <summary>
        ///   значение звукового давления в Па
        /// </summary>
        private readonly double _valueInPa;

        private const double ReferenceSoundPressureInPa = 0.00002;

        private SoundPressure(double valueInPa)
        {
            Guard.ThrowIf.Argument.IsInfinityOrNaN(valueInPa);
            Guard.ThrowIf.Argument.Negative(valueInPa);

            _valueInPa = valueInPa;
        }

        /// <inheritdoc />
        protected internal override double ValueInSI => _valueInPa;

        public static SoundPressure FromPa(double valueInPa) =>
            new SoundPressure(valueInPa);

        /// <summary>
        /// Inverts the level formula: 94 dB gives 0.00002 × 10^(94/20), which is about 1.0 Pa.
        /// </summary>
        [PublicAPI]
        public static SoundPressure FromDecibel(double valueInDeciBel) =>
            new SoundPressure(ReferenceSoundPressureInPa * Math.Pow(10, valueInDeciBel / 20));

        public static SoundPressure FromDecibel(Decibel valueInDeciBel) =>
            FromDecibel(valueInDeciBel.Value);

        public Pascal GetValueInPa() =>
            new Pascal(_valueInPa);

        /// <summary>
        /// Computes 20·log10(p/p0). A stored value of 0 Pa gives negative infinity dB, because
        /// Log10(0) is −∞.
        /// </summary>
        public Decibel GetValueInDecibel() =>
            new Decibel(20 * Math.Log10(_valueInPa / ReferenceSoundPressureInPa));
    }
}
