/*
 * Wraps a speed in metres per second as an immutable value whose arithmetic always returns new
 * instances. Every result of +, -, * and / is built through FromMPerS and the private constructor,
 * so it meets the infinity-and-NaN guard again; dividing 5 m/s by zero, for example, reaches that
 * guard with an infinite value. Negative speeds are accepted, and Difference and Equals build on
 * subtraction to compare two speeds within a tolerance.
 */
using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Common
{
    // ReSharper disable once UnusedType.Global
    [PublicAPI]
    public sealed class Velocity : ValueInInternationalSystemOfUnits
    {
        /// <summary>
        /// Metres per second are already the SI unit, so ValueInSI returns this field with no
        /// conversion.
        /// </summary>
        private readonly double _valueInMs;

        private Velocity(double valueMetersPerSecond)
        {
            Guard.ThrowIf.Argument.IsInfinityOrNaN(valueMetersPerSecond, nameof(valueMetersPerSecond));
            _valueInMs = valueMetersPerSecond;
        }

        public static Velocity FromMPerS(double valueMetersPerSecond)
        {
            return new Velocity(valueMetersPerSecond);
        }

        protected internal override double ValueInSI => _valueInMs;

        [Pure]
        public Velocity Difference(Velocity other)
        {
            Guard.ThrowIf.Argument.IsNull(other, nameof(other));

            // The ordering comes from the base type's comparison, and the larger value is always
            // subtracted from the smaller one, so the result is never negative: 3 and 5 give 5 - 3
            // = 2 whichever is this.
            return this > other == false ? other - this : this - other;
        }

        public static Velocity operator +(Velocity first, Velocity second)
        {
            Guard.ThrowIf.Argument.IsNull(second, nameof(second));
            Guard.ThrowIf.Argument.IsNull(first, nameof(first));

            return FromMPerS(first._valueInMs + second._valueInMs);
        }

        public static Velocity operator -(Velocity first, Velocity second)
        {
            Guard.ThrowIf.Argument.IsNull(second, nameof(second));
            Guard.ThrowIf.Argument.IsNull(first, nameof(first));

            return FromMPerS(first._valueInMs - second._valueInMs);
        }

        public static Velocity operator *(Velocity first, double coefficient)
        {
            Guard.ThrowIf.Argument.IsNull(first, nameof(first));

            return FromMPerS(first._valueInMs * coefficient);
        }
        
        public static Velocity operator /(Velocity first, double coefficient)
        {
            Guard.ThrowIf.Argument.IsNull(first, nameof(first));

            return FromMPerS(first._valueInMs / coefficient);
        }

        public bool Equals(Velocity velocity, Velocity epsilon)
        {
            Guard.ThrowIf.Argument.IsNull(epsilon, nameof(epsilon));
            Guard.ThrowIf.Argument.IsNull(velocity, nameof(velocity));

            // The casts compare through the base type: 10.0 and 10.3 with epsilon 0.5 give a
            // difference of 0.3, so the result is true; the bound itself counts as equal.
            return (ValueInInternationalSystemOfUnits)Difference(velocity) <= (ValueInInternationalSystemOfUnits)epsilon;
        }

        public Units.MetersPerSecond GetValueInMs()
        {
            return new Units.MetersPerSecond(_valueInMs);
        }
    }
}
