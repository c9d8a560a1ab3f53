/*
 * Represents a quantity in square meters per second as a finite double, negative values allowed.
 * Its limits and default tolerance come from
 * InternationalSystemOfUnitsConstants.SquareMeterPerSecond. It combines only with its own type and
 * with plain doubles. Sums, differences, negation and scaling build new values through the guarded
 * constructor, while the ratio of two values is a raw double. Ordering is offered exactly through
 * < and >, and with a tolerance through the epsilon methods, which delegate to the
 * Galmeria.Extensions comparisons.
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
public readonly struct SquareMeterPerSecond : IEquatable<SquareMeterPerSecond>
{
    public static readonly SquareMeterPerSecond MaxValue = new(InternationalSystemOfUnitsConstants.SquareMeterPerSecond.MaxValue);
    public static readonly SquareMeterPerSecond MinValue = new(InternationalSystemOfUnitsConstants.SquareMeterPerSecond.MinValue);
    public static readonly SquareMeterPerSecond Epsilon = new(InternationalSystemOfUnitsConstants.SquareMeterPerSecond.Epsilon);
    public static readonly SquareMeterPerSecond Zero = new(0.0);
    
    internal readonly double Value;

    internal SquareMeterPerSecond(double value)
    {
        ThrowIf.Argument.IsInfinityOrNaN(value, nameof(value));
        Value = value;
    }

    public static SquareMeterPerSecond operator +(SquareMeterPerSecond left, SquareMeterPerSecond right) => new(left.Value + right.Value);
    public static SquareMeterPerSecond operator -(SquareMeterPerSecond left, SquareMeterPerSecond right) => new(left.Value - right.Value);
    public static SquareMeterPerSecond operator -(SquareMeterPerSecond squareMeterPerSecond) => new(-squareMeterPerSecond.Value);
    public static SquareMeterPerSecond operator *(SquareMeterPerSecond squareMeterPerSecond, double scale) => new(squareMeterPerSecond.Value * scale);
    public static SquareMeterPerSecond operator *(double scale, SquareMeterPerSecond squareMeterPerSecond) => new(scale * squareMeterPerSecond.Value);
    /// <summary>
    /// Dividing by zero: 4 / 0 is infinite and 0 / 0 is NaN, and both are handed to the
    /// constructor's guard.
    /// </summary>
    public static SquareMeterPerSecond operator /(SquareMeterPerSecond squareMeterPerSecond, double scale) => new(squareMeterPerSecond.Value / scale);
    /// <summary>
    /// Unitless ratio, e.g. 6 / 3 = 2, returned without any guard, so two zero values give NaN.
    /// </summary>
    public static double operator /(SquareMeterPerSecond left, SquareMeterPerSecond right) => left.Value / right.Value;
    
    /// <summary>
    /// Exact comparisons. The in parameters pass the structs by readonly reference.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool operator <(in SquareMeterPerSecond left, in SquareMeterPerSecond right) => left.Value < right.Value;
    
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool operator >(in SquareMeterPerSecond left, in SquareMeterPerSecond right) => left.Value > right.Value;
    
    /// <summary>
    /// Each tolerance method forwards both raw values and the epsilon's raw value to the matching
    /// extension method, so the result depends on the epsilon the caller supplies.
    /// </summary>
    [Pure]
    public bool GreaterThan(SquareMeterPerSecond other, SquareMeterPerSecond epsilon) => Value.Greater(other.Value, epsilon.Value);

    [Pure]
    public bool GreaterThanOrEqual(SquareMeterPerSecond other, SquareMeterPerSecond epsilon) => Value.GreaterOrEqual(other.Value, epsilon.Value);

    [Pure]
    public bool LessThan(SquareMeterPerSecond other, SquareMeterPerSecond epsilon) => Value.Less(other.Value, epsilon.Value);

    [Pure]
    public bool LessThanOrEqual(SquareMeterPerSecond other, SquareMeterPerSecond epsilon) => Value.LessOrEqual(other.Value, epsilon.Value);

    public override string ToString() => Value.ToString(CultureInfo.InvariantCulture);
    /// <summary>
    /// Exact double equality, consistent with GetHashCode. The epsilon overload below is the
    /// tolerant form.
    /// </summary>
    public bool Equals(SquareMeterPerSecond other) => Value.Equals(other.Value);
    public override bool Equals(object? obj) => obj is SquareMeterPerSecond other && Equals(other);
    public override int GetHashCode() => Value.GetHashCode();
    
    [SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "<Pending>")]
    [Pure]
    public bool Equals(SquareMeterPerSecond other, SquareMeterPerSecond epsilon) => Value.EqualsWithEpsilon(other.Value, epsilon.Value);
    
    /// <summary>
    /// Abs of -2.5 gives 2.5, and the result is built again through the constructor.
    /// </summary>
    [Pure]
    public static SquareMeterPerSecond Abs(SquareMeterPerSecond cubicMeterPerSecond) => new(Math.Abs(cubicMeterPerSecond.Value));
    
    /// <summary>
    /// On equal values, Max and Min both return the right argument.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Pure]
    public static SquareMeterPerSecond Max(SquareMeterPerSecond left, SquareMeterPerSecond right) => left.Value > right.Value ? left : right;
    
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Pure]
    public static SquareMeterPerSecond Min(SquareMeterPerSecond left, SquareMeterPerSecond right) => left.Value < right.Value ? left : right;
}
