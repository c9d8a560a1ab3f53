/*
 * Represents an area in square meters as a finite double, negative values allowed, and links it
 * with the length, volume and flow types. Multiplying by a Meter gives a CubicMeter, and
 * multiplying by a MeterPerSecond gives a CubicMeterPerSecond. Dividing by a Meter gives a Meter,
 * and Sqrt turns an area back into a Meter. Same-type results pass through this constructor's
 * guard, and comparison is offered both exactly and with a tolerance.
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
public readonly struct SquareMeter : IEquatable<SquareMeter>
{
    public static readonly SquareMeter MaxValue = new(InternationalSystemOfUnitsConstants.SquareMeter.MaxValue);
    public static readonly SquareMeter MinValue = new(InternationalSystemOfUnitsConstants.SquareMeter.MinValue);
    public static readonly SquareMeter Epsilon = new(InternationalSystemOfUnitsConstants.SquareMeter.Epsilon);
    public static readonly SquareMeter Zero = new(0.0);
    
    internal readonly double Value;

    internal SquareMeter(double value)
    {
        ThrowIf.Argument.IsInfinityOrNaN(value, nameof(value));
        Value = value;
    }

    public static SquareMeter operator +(SquareMeter left, SquareMeter right) => new(left.Value + right.Value);
    public static SquareMeter operator -(SquareMeter left, SquareMeter right) => new(left.Value - right.Value);
    public static SquareMeter operator -(SquareMeter squareMeter) => new(-squareMeter.Value);
    public static SquareMeter operator *(SquareMeter squareMeter, double scale) => new(squareMeter.Value * scale);
    public static SquareMeter operator *(double scale, SquareMeter squareMeter) => new(scale * squareMeter.Value);
    public static CubicMeter operator *(SquareMeter squareMeter, Meter meter) => new(squareMeter.Value * meter.Value);
    /// <summary>
    /// Both orders multiply the same two raw values, so they give the same double: 2 m² * 3 m = 6
    /// m³.
    /// </summary>
    public static CubicMeter operator *(Meter meter, SquareMeter squareMeter) => new(squareMeter.Value * meter.Value);
    /// <summary>
    /// Area times velocity gives volume flow: 2 m² * 3 m/s = 6 m³/s.
    /// </summary>
    public static CubicMeterPerSecond operator *(SquareMeter squareMeter, MeterPerSecond meterPerSecond) => new(squareMeter.Value * meterPerSecond.Value);
    public static CubicMeterPerSecond operator *(MeterPerSecond meterPerSecond, SquareMeter squareMeter) => new(meterPerSecond.Value * squareMeter.Value);
    public static SquareMeter operator /(SquareMeter squareMeter, double scale) => new(squareMeter.Value / scale);
    /// <summary>
    /// The area ratio has no unit and is returned as a raw double, without passing through a
    /// constructor.
    /// </summary>
    public static double operator /(SquareMeter left, SquareMeter right) => left.Value / right.Value;
    /// <summary>
    /// Area divided by length leaves a length: 6 m² / 2 m = 3 m.
    /// </summary>
    public static Meter operator /(SquareMeter squareMeter, Meter meter) => new(squareMeter.Value / meter.Value);
    
    /// <summary>
    /// Strict comparisons with no tolerance, so two values that differ only by rounding still order
    /// one way.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool operator <(in SquareMeter left, in SquareMeter right) => left.Value < right.Value;
    
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool operator >(in SquareMeter left, in SquareMeter right) => left.Value > right.Value;
    
    [Pure]
    public bool GreaterThan(SquareMeter other, SquareMeter epsilon) => Value.Greater(other.Value, epsilon.Value);

    [Pure]
    public bool GreaterThanOrEqual(SquareMeter other, SquareMeter epsilon) => Value.GreaterOrEqual(other.Value, epsilon.Value);

    [Pure]
    public bool LessThan(SquareMeter other, SquareMeter epsilon) => Value.Less(other.Value, epsilon.Value);

    [Pure]
    public bool LessThanOrEqual(SquareMeter other, SquareMeter epsilon) => Value.LessOrEqual(other.Value, epsilon.Value);
    
    /// <summary>
    /// Exact equality and the hash agree. Tolerant equality is the epsilon overload below.
    /// </summary>
    public bool Equals(SquareMeter other) => Value.Equals(other.Value);
    public override bool Equals(object? obj) => obj is SquareMeter other && Equals(other);
    public override int GetHashCode() => Value.GetHashCode();
    public override string ToString() => Value.ToString(CultureInfo.InvariantCulture);

    [SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "<Pending>")]
    [Pure]
    public bool Equals(SquareMeter other, SquareMeter epsilon) => Value.EqualsWithEpsilon(other.Value, epsilon.Value);
    
    /// <summary>
    /// Math.Sqrt gives 3 for an area of 9, but NaN for a negative area, which this type permits.
    /// Apply Abs first to take the root of the magnitude.
    /// </summary>
    [Pure]
    public static Meter Sqrt(SquareMeter squareMeter) => new(Math.Sqrt(squareMeter.Value));
    
    [Pure]
    public static SquareMeter Abs(SquareMeter squareMeter) => new(Math.Abs(squareMeter.Value));
    
    /// <summary>
    /// On equal values both Max and Min return the right argument.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Pure]
    public static SquareMeter Max(SquareMeter left, SquareMeter right) => left.Value > right.Value ? left : right;
    
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Pure]
    public static SquareMeter Min(SquareMeter left, SquareMeter right) => left.Value < right.Value ? left : right;
}
