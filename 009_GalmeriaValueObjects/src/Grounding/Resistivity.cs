/*
 * Models a finite, non-negative electrical resistivity in ohm-metres. The scaling operators
 * multiply the stored value by a coefficient and pass the product back through FromOhmMeters, so
 * the constructor guards check every product as well. Tolerance comparison and conversion to
 * OhmMeter complete the type.
 */
using System;
using JetBrains.Annotations;
using Guard;
using Galmeria.ValueObjects.Common;
using Galmeria.ValueObjects.Units;

namespace Galmeria.ValueObjects.Grounding
{
    [PublicAPI]
    public sealed class Resistivity: ValueInInternationalSystemOfUnits
    {
        private readonly double _valueInOhmMeters;

        private Resistivity(double valueInOhmMeters)
        {
            Guard.ThrowIf.Argument.IsInfinityOrNaN(valueInOhmMeters);
            Guard.ThrowIf.Argument.Negative(valueInOhmMeters);
            _valueInOhmMeters = valueInOhmMeters;
        }

        [PublicAPI]
        public static Resistivity FromOhmMeters(double valueInOhmMeters) =>
            new Resistivity(valueInOhmMeters);

        /// <summary>
        /// Takes the coefficient on the left. The product goes through the same negativity guard,
        /// so a result such as −2 × 50 = −100 Ω·m is not accepted.
        /// </summary>
        public static Resistivity operator *(double coefficient, Resistivity second)
        {
            Guard.ThrowIf.Argument.IsNull(second);

            return FromOhmMeters(coefficient * second.ValueInSI);
        }

        /// <summary>
        /// Does the same scaling with an int coefficient, which is widened to double: 10 Ω·m * 3
        /// gives 30 Ω·m.
        /// </summary>
        public static Resistivity operator *(Resistivity first, int coefficient)
        {
            Guard.ThrowIf.Argument.IsNull(first);
            
            return FromOhmMeters(first.ValueInSI * coefficient);
        }

        public static Resistivity operator *(Resistivity first, double coefficient)
        {
            Guard.ThrowIf.Argument.IsNull(first);
            
            return FromOhmMeters(first.ValueInSI * coefficient);
        }

        /// <inheritdoc />
        protected internal override double ValueInSI => _valueInOhmMeters;

        /// <summary>
        /// Tests the absolute difference of the stored values against epsilon, with an inclusive
        /// bound.
        /// </summary>
        public bool Equals(Resistivity other, Resistivity epsilon)
        {
            Guard.ThrowIf.Argument.IsNull(epsilon);
            Guard.ThrowIf.Argument.IsNull(other);
            return Math.Abs(ValueInSI - other.ValueInSI) <= epsilon.ValueInSI;
        }

        public OhmMeter GetValueInOhmMeters() =>
            new OhmMeter(_valueInOhmMeters);
    }
}
