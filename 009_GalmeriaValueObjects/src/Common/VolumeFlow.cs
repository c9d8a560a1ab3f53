/*
 * Holds a volume flow rate normalised to cubic metres per second, building instances from m³/s,
 * m³/h or L/s and converting back on request. Factories multiply by a conversion constant before
 * the private constructor's infinity-and-NaN guard runs, and getters divide by the same constant,
 * so a round trip gives back the input up to floating-point rounding. Arithmetic and Difference
 * create results through FromM3PerS, so they pass the same guard, and negative flows are not
 * rejected.
 */
using System;
using Galmeria.Extensions;
using Galmeria.ValueObjects.Units;
using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Common
{
    // ReSharper disable once UnusedType.Global
    [PublicAPI]
    public sealed class VolumeFlow : ValueInInternationalSystemOfUnits
    {
        /// <summary>
        /// One litre is 0.001 m³, so 5 L/s is stored as 0.005 m³/s.
        /// </summary>
        private const double FromLPerSecondToSi = 0.001;
        /// <summary>
        /// This is 1/3600, one hour being 3600 seconds: 36 m³/h times this gives 0.01 m³/s.
        /// </summary>
        private const double FromM3PerHourToSi = 0.0002777777777777778;
        private readonly double _valueInM3PerSecond;
        
        private VolumeFlow(double valueInM3PerSecond)
        {
            Guard.ThrowIf.Argument.IsInfinityOrNaN(valueInM3PerSecond, nameof(valueInM3PerSecond));
            
            _valueInM3PerSecond = valueInM3PerSecond;
        }

        public static VolumeFlow FromM3PerS(double valueInM3PerSecond)
        {
            return new VolumeFlow(valueInM3PerSecond);
        }

        public static VolumeFlow FromM3PerHour(double valueInM3PerHour)
        {
            return new VolumeFlow(valueInM3PerHour * FromM3PerHourToSi);
        }

        public static VolumeFlow FromLPerSecond(double valueInLPerSecond)
        {
            return new VolumeFlow(valueInLPerSecond * FromLPerSecondToSi);
        }
        
        /// <summary>
        /// The stored value is already in m³/s, so it is exposed unchanged as the SI value.
        /// </summary>
        protected internal override double ValueInSI => _valueInM3PerSecond;

        [Pure]
        public VolumeFlow Difference(VolumeFlow other)
        {
            Guard.ThrowIf.Argument.IsNull(other, nameof(other));
            
            // Math.Abs keeps the result non-negative: 0.002 and 0.005 give 0.003 in either order.
            return FromM3PerS(Math.Abs(_valueInM3PerSecond - other._valueInM3PerSecond));
        }

        public static VolumeFlow operator +(VolumeFlow first, VolumeFlow second)
        {
            Guard.ThrowIf.Argument.IsNull(second, nameof(second));
            Guard.ThrowIf.Argument.IsNull(first, nameof(first));
            
            return FromM3PerS(first._valueInM3PerSecond + second._valueInM3PerSecond);
        }
        
        public static VolumeFlow operator -(VolumeFlow first, VolumeFlow second)
        {
            Guard.ThrowIf.Argument.IsNull(second, nameof(second));
            Guard.ThrowIf.Argument.IsNull(first, nameof(first));
            
            // A larger second operand yields a negative flow, which the constructor allows.
            return FromM3PerS(first._valueInM3PerSecond - second._valueInM3PerSecond);
        }

        public static VolumeFlow operator *(VolumeFlow first, double coefficient)
        {
            Guard.ThrowIf.Argument.IsNull(first, nameof(first));
            
            return FromM3PerS(first._valueInM3PerSecond * coefficient);
        }

        public bool Equals(VolumeFlow volumeFlow, VolumeFlow epsilon)
        {
            Guard.ThrowIf.Argument.IsNull(epsilon, nameof(epsilon));
            Guard.ThrowIf.Argument.IsNull(volumeFlow, nameof(volumeFlow));

            // True when the absolute difference is at most epsilon, compared through the base
            // type.
            return (ValueInInternationalSystemOfUnits)Difference(volumeFlow) <= (ValueInInternationalSystemOfUnits)epsilon;
        }

        /// <summary>
        /// The 1e-05 tolerance applies to the m³/s value, which is 0.036 m³/h or 0.01 L/s.
        /// </summary>
        public bool IzZero => _valueInM3PerSecond.IsZero(1e-05);

        public CubicMeterPerSecond GetValueInM3PerSecond()
        {
            return new CubicMeterPerSecond(_valueInM3PerSecond);
        }

        public CubicMeterPerHour GetValueInM3PerHour()
        {
            // Dividing by 1/3600 multiplies by 3600: 0.01 m³/s gives 36 m³/h.
            return new CubicMeterPerHour(_valueInM3PerSecond / FromM3PerHourToSi);
        }

        public LitersPerSecond GetValueInLPerSecond()
        {
            // 0.005 m³/s divided by 0.001 gives 5 L/s.
            return new LitersPerSecond(_valueInM3PerSecond / FromLPerSecondToSi);
        }
    }
}
