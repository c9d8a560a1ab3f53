/*
 * Holds a finite, non-negative density in kilograms per cubic metre. Every result of its operators
 * is rebuilt through the same factory, so the guards apply to sums and differences alike.
 */
using Galmeria.Extensions;
using Guard;
using Galmeria.ValueObjects.Units;
using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Common
{
    [PublicAPI]
    public sealed class Density : ValueInInternationalSystemOfUnits
    {
        private readonly double _valueInKgPerCubicMeter;

        private Density(double valueInKgPerCubicMeter)
        {
            Guard.ThrowIf.Argument.IsInfinityOrNaN(valueInKgPerCubicMeter);
            Guard.ThrowIf.Argument.Negative(valueInKgPerCubicMeter);

            _valueInKgPerCubicMeter = valueInKgPerCubicMeter;
        }

        public static Density FromKgPerCubicMeter(double valueInKgPerCubicMeter) =>
            new Density(valueInKgPerCubicMeter);

        protected internal override double ValueInSI => _valueInKgPerCubicMeter;

        [Pure]
        public Density Difference(Density other)
        {
            Guard.ThrowIf.Argument.IsNull(other);

            // Ordering the operands keeps the subtraction non-negative, so the result clears the
            // constructor's Negative guard; 800 and 1000 give 200 either way.
            return this > other ? this - other : other - this;
        }

        public static Density operator +(Density first, Density second)
        {
            Guard.ThrowIf.Argument.IsNull(second);
            Guard.ThrowIf.Argument.IsNull(first);

            return FromKgPerCubicMeter(first._valueInKgPerCubicMeter + second._valueInKgPerCubicMeter);
        }

        public static Density operator -(Density first, Density second)
        {
            Guard.ThrowIf.Argument.IsNull(second);
            Guard.ThrowIf.Argument.IsNull(first);

            // A larger second operand gives a negative value, which the constructor's Negative
            // guard turns away; Difference avoids this by ordering first.
            return FromKgPerCubicMeter(first._valueInKgPerCubicMeter - second._valueInKgPerCubicMeter);
        }

        /// <summary>
        /// A null density is caught by the guard inside Difference.
        /// </summary>
        public bool Equals(Density density, Density epsilon) => Difference(density) <= epsilon;

        public KiloPerCubicMeter GetValueInKgPerCubicMeter() => new KiloPerCubicMeter(_valueInKgPerCubicMeter);
    }
}
