/*
 * Wraps a dimensionless Reynolds number and rejects values that fail PositiveOrZero. The
 * constructor is public, so no factory method is needed, and GetValue returns the plain double.
 */
using System;
using Galmeria.Extensions;
using Galmeria.ValueObjects.Common;
using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Piping
{
    [PublicAPI]
    public sealed class ReynoldsNumber : ValueInInternationalSystemOfUnits
    {
        private readonly double _value;

        /// <summary>
        /// Throws ArgumentException for any value that is rejected.
        /// </summary>
        public ReynoldsNumber(double value)
        {
            if (!value.PositiveOrZero())
                throw new ArgumentException("Reynolds number value must be positive");

            _value = value;
        }
        
        /// <inheritdoc />
        protected internal override double ValueInSI => _value;

        public double GetValue() =>
            _value;
    }
}
