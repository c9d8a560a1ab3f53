/*
 * Represents a quantity per meter as a finite double whose limits and default tolerance come from
 * InternationalSystemOfUnitsConstants.ScalarPerMeter. Besides same-type arithmetic, it can be
 * multiplied by an area, which yields a Meter. Multiplying it by a Meter cancels the unit and
 * leaves a plain double. Unlike the other quantity types here, it defines no < or > operators, so
 * ordering goes through the epsilon methods or Max and Min.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.CompilerServices;
using Galmeria.Extensions;
using Guard;
using JetBrains.Annotations;

namespace Galmeria.Common.InternationalSystemOfUnits;

[PublicAPI]
public readonly struct ScalarPerMeter : IEquatable<ScalarPerMeter>
{
    public static readonly ScalarPerMeter MaxValue = new(InternationalSystemOfUnitsConstants.ScalarPerMeter.MaxValue);
    public static readonly ScalarPerMeter MinValue = new(InternationalSystemOfUnitsConstants.ScalarPerMeter.MinValue);
    public static readonly ScalarPerMeter Epsilon = new(InternationalSystemOfUnitsConstants.ScalarPerMeter.Epsilon);
    public static readonly ScalarPerMeter Zero = new(0.0);
    
    /// <summary>
    /// Internal like the constructor. The operators and helpers read it directly, including the
    /// cross-type products with Meter and SquareMeter.
    /// </summary>
    internal readonly double Value;

    internal ScalarPerMeter(double value)
    {
        ThrowIf.Argument.IsInfinityOrNaN(value, nameof(value));
        Value = value;
    }

    public static ScalarPerMeter operator +(ScalarPerMeter left, ScalarPerMeter right) => new(left.Value + right.Value);
    public static ScalarPerMeter operator -(ScalarPerMeter left, ScalarPerMeter right) => new(left.Value - right.Value);
    public static ScalarPerMeter operator -(ScalarPerMeter scalarPerMeter) => new(-scalarPerMeter.Value);
    public static ScalarPerMeter operator *(ScalarPerMeter scalarPerMeter, double scalar) => new(scalarPerMeter.Value * scalar);
    public static ScalarPerMeter operator *(double scalar, ScalarPerMeter scalarPerMeter) => new(scalar * scalarPerMeter.Value);
    /// <summary>
    /// Per meter times square meters leaves meters: 0.5 * 4 m² gives a Meter of 2. The mirrored
    /// overload gives the same product.
    /// </summary>
    public static Meter operator *(ScalarPerMeter scalarPerMeter, SquareMeter squareMeter) => new(scalarPerMeter.Value * squareMeter.Value);
    public static Meter operator *(SquareMeter squareMeter, ScalarPerMeter scalarPerMeter) => new(squareMeter.Value * scalarPerMeter.Value);
    /// <summary>
    /// Per meter times meters leaves no unit, so the result is returned as a raw double without
    /// passing through any constructor: 0.5 * 3 m gives 1.5.
    /// </summary>
    public static double operator *(ScalarPerMeter scalarPerMeter, Meter meter) => scalarPerMeter.Value * meter.Value;
    public static double operator *(Meter meter, ScalarPerMeter scalarPerMeter) => meter.Value * scalarPerMeter.Value;
    /// <summary>
    /// A zero divisor produces an infinite or NaN value, which the constructor's guard receives.
    /// </summary>
    public static ScalarPerMeter operator /(ScalarPerMeter scalarPerMeter, double scalar) => new(scalarPerMeter.Value / scalar);
    /// <summary>
    /// The ratio of two like quantities has no unit and is returned directly, so 0 / 0 yields NaN
    /// here with no guard.
    /// </summary>
    public static double operator /(ScalarPerMeter left, ScalarPerMeter right) => left.Value / right.Value;
    
    [Pure]
    public bool GreaterThan(ScalarPerMeter other, ScalarPerMeter epsilon) => Value.Greater(other.Value, epsilon.Value);

    [Pure]
    public bool GreaterThanOrEqual(ScalarPerMeter other, ScalarPerMeter epsilon) => Value.GreaterOrEqual(other.Value, epsilon.Value);

    [Pure]
    public bool LessThan(ScalarPerMeter other, ScalarPerMeter epsilon) => Value.Less(other.Value, epsilon.Value);

    [Pure]
    public bool LessThanOrEqual(ScalarPerMeter other, ScalarPerMeter epsilon) => Value.LessOrEqual(other.Value, epsilon.Value);

    public override string ToString() => Value.ToString(CultureInfo.InvariantCulture);
    public override int GetHashCode() => Value.GetHashCode();
    /// <summary>
    /// Exact double equality, which matches GetHashCode above. The epsilon overload below is the
    /// tolerant form.
    /// </summary>
    public bool Equals(ScalarPerMeter other) => Value.Equals(other.Value);
    public override bool Equals(object? obj) => obj is ScalarPerMeter other && Equals(other);

    [SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "<Pending>")]
    [Pure]
    public bool Equals(ScalarPerMeter other, ScalarPerMeter epsilon) => Value.EqualsWithEpsilon(other.Value, epsilon.Value);
    
    [Pure]
    public static ScalarPerMeter Abs(ScalarPerMeter scalarPerMeter) => new(Math.Abs(scalarPerMeter.Value));
    
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Pure]
    public static ScalarPerMeter Max(ScalarPerMeter left, ScalarPerMeter right) => left.Value > right.Value ? left : right;
    
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Pure]
    public static ScalarPerMeter Min(ScalarPerMeter left, ScalarPerMeter right) => left.Value < right.Value ? left : right;
}
