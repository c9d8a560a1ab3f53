/*
 * Represents a duration in seconds as a finite double, negative durations included, and shifts
 * DateTime values by it. Same-type arithmetic and scaling send their results back through the
 * constructor, while ratios return plain doubles. Ordering is offered both exactly, through < and
 * >, and with a tolerance, through the epsilon methods.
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
public readonly struct Second : IEquatable<Second>
{
    public static readonly Second MaxValue = new(InternationalSystemOfUnitsConstants.Seconds.MaxValue);
    public static readonly Second MinValue = new(InternationalSystemOfUnitsConstants.Seconds.MinValue);
    public static readonly Second Epsilon = new(InternationalSystemOfUnitsConstants.Seconds.Epsilon);
    public static readonly Second Zero = new(0.0);
    
    internal readonly double Value;

    internal Second(double value)
    {
        ThrowIf.Argument.IsInfinityOrNaN(value, nameof(value));
        Value = value;
    }

    public static Second operator +(Second left, Second right) => new(left.Value + right.Value);
    public static Second operator -(Second left, Second right) => new(left.Value - right.Value);
    public static Second operator -(Second second) => new(-second.Value);
    public static Second operator *(Second second, double scale) => new(second.Value * scale);
    public static Second operator *(double scale, Second second) => new(scale * second.Value);
    /// <summary>
    /// A zero scale gives an infinite or NaN result, which the guard in the constructor receives.
    /// </summary>
    public static Second operator /(Second second, double scale) => new(second.Value / scale);
    /// <summary>
    /// Returns the unitless ratio without a guard, e.g. 30 s / 60 s = 0.5.
    /// </summary>
    public static double operator /(Second left, Second right) => left.Value / right.Value;
    /// <summary>
    /// Both addition orders call DateTime.AddSeconds, so adding 90 seconds to 10:00:00 gives
    /// 10:01:30. AddSeconds throws ArgumentOutOfRangeException if the result falls outside
    /// DateTime's range.
    /// </summary>
    public static DateTime operator +(Second second, DateTime dateTime) => dateTime.AddSeconds(second.Value);
    public static DateTime operator +(DateTime dateTime, Second second) => dateTime.AddSeconds(second.Value);
    /// <summary>
    /// Subtraction negates the seconds before calling AddSeconds, so subtracting a negative Second
    /// moves the time forward.
    /// </summary>
    public static DateTime operator -(DateTime dateTime, Second second) => dateTime.AddSeconds(-second.Value);
    
    /// <summary>
    /// Exact comparisons with no tolerance. The in modifier passes each struct by readonly
    /// reference.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool operator <(in Second left, in Second right) => left.Value < right.Value;
    
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool operator >(in Second left, in Second right) => left.Value > right.Value;
    
    [Pure]
    public bool GreaterThan(Second other, Second epsilon) => Value.Greater(other.Value, epsilon.Value);

    [Pure]
    public bool GreaterThanOrEqual(Second other, Second epsilon) => Value.GreaterOrEqual(other.Value, epsilon.Value);

    [Pure]
    public bool LessThan(Second other, Second epsilon) => Value.Less(other.Value, epsilon.Value);

    [Pure]
    public bool LessThanOrEqual(Second other, Second epsilon) => Value.LessOrEqual(other.Value, epsilon.Value);

    public override string ToString() => Value.ToString(CultureInfo.InvariantCulture);
    /// <summary>
    /// Exact equality, consistent with GetHashCode. Two Seconds that differ only by rounding error
    /// are unequal here but may match through the epsilon overload.
    /// </summary>
    public bool Equals(Second other) => Value.Equals(other.Value);
    public override bool Equals(object? obj) => obj is Second other && Equals(other);
    public override int GetHashCode() => Value.GetHashCode();

    [SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "<Pending>")]
    [Pure]
    public bool Equals(Second other, Second epsilon) => Value.EqualsWithEpsilon(other.Value, epsilon.Value);
    
    [Pure]
    public static Second Abs(Second second) => new(Math.Abs(second.Value));
    
    /// <summary>
    /// A tie fails the strict test in both Max and Min, so the right argument is returned.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Pure]
    public static Second Max(Second left, Second right) => left.Value > right.Value ? left : right;
    
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Pure]
    public static Second Min(Second left, Second right) => left.Value < right.Value ? left : right;
}
