/*
 * Represents an angle in radians as any finite double and never wraps it into a fixed range, so 3π
 * stays 3π until % TwoPi is applied. Arithmetic and the Atan, Asin and Acos helpers build their
 * results through the constructor, whose guard sees every new value. Ratios and the Sin, Cos and
 * Tan helpers return plain doubles. Ordering is offered both as exact < and > and as tolerance
 * methods that take an epsilon Radian.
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
public readonly struct Radian : IEquatable<Radian>
{
    public static readonly Radian MaxValue = new(9007199254740991.0);
    public static readonly Radian MinValue = new(-9007199254740991.0);
    /// <summary>
    /// A Radian of the same type, which the tolerance methods accept as their epsilon argument.
    /// </summary>
    public static readonly Radian Epsilon = new(1e-6);
    
    public static readonly Radian Zero = new(0.0);
    public static readonly Radian HalfPi = new(Math.PI / 2.0);
    public static readonly Radian QuarterPi = new(Math.PI / 4.0);
    public static readonly Radian Pi = new(Math.PI);
    public static readonly Radian PiAndHalf = new(Math.PI * 1.5);
    public static readonly Radian TwoPi = new(Math.Tau);
    
    internal readonly double Value;

    internal Radian(double value)
    {
        ThrowIf.Argument.IsInfinityOrNaN(value, nameof(value));
        Value = value;
    }


    public static Radian operator +(Radian left, Radian right) => new(left.Value + right.Value);
    public static Radian operator -(Radian left, Radian right) => new(left.Value - right.Value);
    public static Radian operator -(Radian radian) => new(-radian.Value);
    public static Radian operator *(Radian radian, double scalar) => new(radian.Value * scalar);
    public static Radian operator *(double scalar, Radian radian) => new(scalar * radian.Value);
    /// <summary>
    /// Dividing by zero gives an infinite double, and 0 / 0 gives NaN; either one reaches the
    /// constructor's guard.
    /// </summary>
    public static Radian operator /(Radian radian, double scalar) => new(radian.Value / scalar);
    public static double operator /(Radian left, Radian right) => left.Value / right.Value;
    /// <summary>
    /// Uses the C# remainder, whose sign follows the dividend. For example, 2.5π % TwoPi gives
    /// 0.5π, but -0.5π % TwoPi stays -0.5π rather than becoming 1.5π.
    /// </summary>
    public static Radian operator %(Radian left, Radian right) => new(left.Value % right.Value);
    
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool operator <(in Radian left, in Radian right) => left.Value < right.Value;
    
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool operator >(in Radian left, in Radian right) => left.Value > right.Value;
    
    [Pure]
    public bool GreaterThan(Radian other, Radian epsilon) => Value.Greater(other.Value, epsilon.Value);

    [Pure]
    public bool GreaterThanOrEqual(Radian other, Radian epsilon) => Value.GreaterOrEqual(other.Value, epsilon.Value);

    [Pure]
    public bool LessThan(Radian other, Radian epsilon) => Value.Less(other.Value, epsilon.Value);

    [Pure]
    public bool LessThanOrEqual(Radian other, Radian epsilon) => Value.LessOrEqual(other.Value, epsilon.Value);
    
    public bool Equals(Radian other) => Value.Equals(other.Value);
    public override bool Equals(object? obj) => obj is Radian other && Equals(other);
    public override int GetHashCode() => Value.GetHashCode();
    /// <summary>
    /// Invariant culture keeps '.' as the decimal separator, e.g. 1.5, whatever the current culture
    /// is.
    /// </summary>
    public override string ToString() => Value.ToString(CultureInfo.InvariantCulture);
    
    [SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "<Pending>")]
    [Pure]
    public bool Equals(Radian other, Radian epsilon) => Value.EqualsWithEpsilon(other.Value, epsilon.Value);
    
    [Pure]
    public static Radian Abs(Radian radian) => new(Math.Abs(radian.Value));
    
    /// <summary>
    /// On a tie neither strict test holds, so Max here and Min below both return the right
    /// argument.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Pure]
    public static Radian Max(Radian left, Radian right) => left.Value > right.Value ? left : right;
    
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Pure]
    public static Radian Min(Radian left, Radian right) => left.Value < right.Value ? left : right;
    
    [Pure]
    public static double Tan(Radian radian) => Math.Tan(radian.Value);
    
    [Pure]
    public static Radian Atan(double d) => new(Math.Atan(d));
    
    [Pure]
    public static Radian Atan2(double y, double x) => new(Math.Atan2(y, x));

    [Pure]
    public static double Sin(Radian radian) => Math.Sin(radian.Value);

    /// <summary>
    /// Math.Asin and Math.Acos return NaN for inputs outside -1 to 1, and that NaN reaches the
    /// constructor's guard. Asin(1) gives the same value as HalfPi.
    /// </summary>
    [Pure]
    public static Radian Asin(double d) => new(Math.Asin(d));
    
    [Pure]
    public static double Cos(Radian radian) => Math.Cos(radian.Value);

    [Pure]
    public static Radian Acos(double d) => new(Math.Acos(d));
}
