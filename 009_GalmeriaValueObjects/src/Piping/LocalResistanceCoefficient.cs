/*
 * Wraps a dimensionless local resistance coefficient that must satisfy PositiveOrZero.
 * FromCoefficient is the only way to create it, and GetValue returns a plain double rather than a
 * unit struct.
 */
using System;
using Galmeria.Extensions;
using Galmeria.ValueObjects.Common;
using Galmeria.ValueObjects.Units;
using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Piping
{
    [PublicAPI]
    public sealed class LocalResistanceCoefficient : ValueInInternationalSystemOfUnits
    {
        /// <summary>
        /// коэффциент местного сопротивления
        /// </summary>
        private readonly double _coefficientValue;

        /// <summary>
        /// Throws ArgumentException when PositiveOrZero is false; accepted values are stored
        /// exactly as given.
        /// </summary>
        private LocalResistanceCoefficient(double coefficient)
        {
            if (!coefficient.PositiveOrZero())
                throw new ArgumentException("Local resistance coefficient value must be positive");

            _coefficientValue = coefficient;
        }
        
        public static LocalResistanceCoefficient FromCoefficient(double valueInParts) =>
            new LocalResistanceCoefficient(valueInParts);

        /// <inheritdoc />
        protected internal override double ValueInSI => _coefficientValue;

        public double GetValue() =>
            _coefficientValue;
    }
}
