/*
 * Holds a multiplier of at least 1, entered as parts or percents and read back either way; Square
 * multiplies an area by its parts value.
 */
using System;
using Galmeria.Extensions;
using Galmeria.ValueObjects.Units;
using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Common
{
    [PublicAPI]
    public sealed class SafetyFactor : ValueInInternationalSystemOfUnits
    {
        private readonly double _valueInParts;
        private readonly double _valueInPercents;

        private SafetyFactor(double valueInParts)
        {
            // Validation runs before any field is set, so no instance exists with a value below 1.
            Validate(valueInParts);

            _valueInParts = valueInParts;
            _valueInPercents = valueInParts * 100;
        }

        [PublicAPI]
        public static SafetyFactor FromParts(double valueInParts) => new SafetyFactor(valueInParts);
        [PublicAPI]
        public static SafetyFactor FromPercents(double valueInPercents) => new SafetyFactor(valueInPercents / 100);
        protected internal override double ValueInSI => _valueInParts;

        private static void Validate(double valueInParts)
        {
            // Accepts only values of at least 1 that IsValidPositiveMeasure also accepts.
            // FromPercents(150) gives 1.5 and passes, while FromPercents(90) gives 0.9 and throws.
            if (valueInParts >= 1 && valueInParts.IsValidPositiveMeasure()) return;
            throw new ArgumentException("Invalid factor, value must be >= 1");
        }

        public Part GetValueInParts() => new Part(_valueInParts);

        [PublicAPI]
        public Percent GetValueInPercents() => new Percent(_valueInPercents);
    }
}
