/*
 * Holds a finite, non-negative electric current in amperes. It is created only through FromAmperes
 * and is either read out as an Amper or compared against another current within a tolerance.
 */
using System;
using JetBrains.Annotations;
using Guard;
using Galmeria.ValueObjects.Common;
using Galmeria.ValueObjects.Units;

namespace Galmeria.ValueObjects.Electricity
{
    [PublicAPI]
    public sealed class Current : ValueInInternationalSystemOfUnits
    {
        private readonly double _valueInAmperes;

        /// <summary>
        /// The constructor is private, so the guards cannot be skipped.
        /// </summary>
        private Current(double valueInAmperes)
        {
            Guard.ThrowIf.Argument.IsInfinityOrNaN(valueInAmperes);
            Guard.ThrowIf.Argument.Negative(valueInAmperes);
            _valueInAmperes = valueInAmperes;
        }
        
        public static Current FromAmperes(double valueInAmperes) =>
            new Current(valueInAmperes);

        /// <inheritdoc />
        protected internal override double ValueInSI => _valueInAmperes;

        /// <summary>
        /// Checks the absolute difference against epsilon, and the bound is inclusive. For example,
        /// 5 A against 5.2 A with epsilon 0.1 A is false, because 0.2 &gt; 0.1.
        /// </summary>
        [PublicAPI]
        public bool Equals(Current other, Current epsilon)
        {
            Guard.ThrowIf.Argument.IsNull(epsilon);
            Guard.ThrowIf.Argument.IsNull(other);
            return Math.Abs(ValueInSI - other.ValueInSI) <= epsilon.ValueInSI;
        }
        
        [PublicAPI]
        public Amper GetValueInAmperes() => 
            new Amper(_valueInAmperes);
    }
}
