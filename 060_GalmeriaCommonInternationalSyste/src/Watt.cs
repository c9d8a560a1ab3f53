namespace Galmeria.Common.InternationalSystemOfUnits;

using System.Globalization;
using System.Runtime.CompilerServices;
using Galmeria.Extensions;
using JetBrains.Annotations;

/// <summary>
/// Watt, unit of power.
/// </summary>
[PublicAPI]
public readonly struct Watt : IEquatable<Watt>
{
    /// <summary>
    /// Maximum value.
    /// </summary>
    public static readonly Watt MaxValue = new(InternationalSystemOfUnitsConstants.Watt.MaxValue);

    /// <summary>
    /// Minimum value.
    /// </summary>
    public static readonly Watt MinValue = new(InternationalSystemOfUnitsConstants.Watt.MinValue);

    /// <summary>
    /// Epsilon.
    /// </summary>
    public static readonly Watt Epsilon = new(InternationalSystemOfUnitsConstants.Watt.Epsilon);

    /// <summary>
    /// Zero.
    /// </summary>
    public static readonly Watt Zero = new(0);

    /// <summary>
    /// Internal, like the constructor that Volt's power operators call.
    /// </summary>
    internal readonly double Value;

    internal Watt(double value)
    {
        // Non-finite input throws, but range limits are not checked. Overflowing sums and products
        // therefore throw, as does a scale factor of infinity or NaN.
        Guard.ThrowIf.Argument.IsInfinityOrNaN(value, nameof(value));

        this.Value = value;
    }

    /// <summary>
    /// Adds two объекты Watt.
    /// </summary>
    /// <param name="left">Left watt.</param>
    /// <param name="right">Right watt.</param>
    /// <returns>Watt.</returns>
    public static Watt operator +(Watt left, Watt right)
    {
        return new Watt(left.Value + right.Value);
    }

    /// <summary>
    /// Subtract two объекты Watt.
    /// </summary>
    /// <param name="left">Left watt.</param>
    /// <param name="right">Right watt.</param>
    /// <returns>Watt.</returns>
    public static Watt operator -(Watt left, Watt right)
    {
        return new Watt(left.Value - right.Value);
    }

    /// <summary>
    /// Negative.
    /// </summary>
    /// <param name="watt">Watt.</param>
    /// <returns>Watt.</returns>
    public static Watt operator -(Watt watt)
    {
        return new Watt(-watt.Value);
    }

    /// <summary>
    /// Scale.
    /// </summary>
    /// <param name="watt">Watt.</param>
    /// <param name="scale">Scale.</param>
    /// <returns>Watt.</returns>
    public static Watt operator *(Watt watt, double scale)
    {
        // 10 W * 0.5 = 5 W. Scaling by infinity throws through the guard.
        return new Watt(watt.Value * scale);
    }

    /// <summary>
    /// Scale.
    /// </summary>
    /// <param name="scale">Scale.</param>
    /// <param name="watt">Watt.</param>
    /// <returns>Watt.</returns>
    public static Watt operator *(double scale, Watt watt)
    {
        return new Watt(scale * watt.Value);
    }

    /// <summary>
    /// Unscale.
    /// </summary>
    /// <param name="watt">Watt.</param>
    /// <param name="scale">Scale.</param>
    /// <returns>Watt.</returns>
    public static Watt operator /(Watt watt, double scale)
    {
        // 10 W / 0 is infinity, so the constructor throws.
        return new Watt(watt.Value / scale);
    }

    /// <summary>
    /// Unscale.
    /// </summary>
    /// <param name="left">Left watt.</param>
    /// <param name="right">Right watt.</param>
    /// <returns>Scale.</returns>
    public static double operator /(Watt left, Watt right)
    {
        // Plain ratio, unguarded: 10 W / 4 W = 2.5, and a zero divisor yields infinity or NaN
        // instead of throwing.
        return left.Value / right.Value;
    }

    /// <summary>
    /// Less.
    /// </summary>
    /// <param name="left">Left.</param>
    /// <param name="right">Right.</param>
    /// <returns>Flag.</returns>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool operator <(in Watt left, in Watt right)
    {
        // Strict raw comparison, so values closer together than Epsilon still order.
        return left.Value < right.Value;
    }

    /// <summary>
    /// Greater.
    /// </summary>
    /// <param name="left">Left.</param>
    /// <param name="right">Right.</param>
    /// <returns>Flag.</returns>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool operator >(in Watt left, in Watt right)
    {
        return left.Value > right.Value;
    }

    /// <summary>
    /// Greater.
    /// </summary>
    /// <param name="other">Other.</param>
    /// <param name="epsilon">Epsilon.</param>
    /// <returns>Flag.</returns>
    [Pure]
    public bool GreaterThan(Watt other, Watt epsilon)
    {
        // Tolerance handling comes from the shared extension helpers, as in Volt.
        return this.Value.Greater(other.Value, epsilon.Value);
    }

    /// <summary>
    /// Greater or equal.
    /// </summary>
    /// <param name="other">Other.</param>
    /// <param name="epsilon">Epsilon.</param>
    /// <returns>Flag.</returns>
    [Pure]
    public bool GreaterThanOrEqual(Watt other, Watt epsilon)
    {
        return this.Value.GreaterOrEqual(other.Value, epsilon.Value);
    }

    /// <summary>
    /// Less.
    /// </summary>
    /// <param name="other">Other.</param>
    /// <param name="epsilon">Epsilon.</param>
    /// <returns>Flag.</returns>
    [Pure]
    public bool LessThan(Watt other, Watt epsilon)
    {
        return this.Value.Less(other.Value, epsilon.Value);
    }

    /// <summary>
    /// Less or equal.
    /// </summary>
    /// <param name="other">Other.</param>
    /// <param name="epsilon">Epsilon.</param>
    /// <returns>Flag.</returns>
    [Pure]
    public bool LessThanOrEqual(Watt other, Watt epsilon)
    {
        return this.Value.LessOrEqual(other.Value, epsilon.Value);
    }

    /// <summary>
    /// To string.
    /// </summary>
    /// <returns>String.</returns>
    public override string ToString()
    {
        // Culture-independent text, so the output reads the same on every machine.
        return this.Value.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Equals.
    /// </summary>
    /// <param name="other">Other.</param>
    /// <returns>Flag.</returns>
    public bool Equals(Watt other)
    {
        // Exact double equality keeps Equals and GetHashCode consistent for hashed collections.
        return this.Value.Equals(other.Value);
    }

    /// <summary>
    /// Equals.
    /// </summary>
    /// <param name="obj">Object.</param>
    /// <returns>Flag.</returns>
    public override bool Equals(object obj)
    {
        return obj is Watt value && this.Equals(value);
    }

    /// <summary>
    /// GetHashCode.
    /// </summary>
    /// <returns>Hash code.</returns>
    public override int GetHashCode()
    {
        return this.Value.GetHashCode();
    }

    /// <summary>
    /// Equals.
    /// </summary>
    /// <param name="other">Other.</param>
    /// <param name="epsilon">Epsilon.</param>
    /// <returns>Flag.</returns>
    [Pure]
    public bool Equals(Watt other, Watt epsilon)
    {
        // Tolerant equality has no matching hash code, so do not use it for keys.
        return this.Value.EqualsWithEpsilon(other.Value, epsilon.Value);
    }

    /// <summary>
    /// Abs.
    /// </summary>
    /// <param name="watt">Watt.</param>
    /// <returns>Watt.</returns>
    [Pure]
    public static Watt Abs(Watt watt)
    {
        // The absolute value of a finite value stays finite, so this cannot throw.
        return new Watt(Math.Abs(watt.Value));
    }

    /// <summary>
    /// Max.
    /// </summary>
    /// <param name="left">Left watt.</param>
    /// <param name="right">Right watt.</param>
    /// <returns>Watt.</returns>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Pure]
    public static Watt Max(Watt left, Watt right)
    {
        // Ties return the right operand.
        return left.Value > right.Value ? left : right;
    }

    /// <summary>
    /// Min.
    /// </summary>
    /// <param name="left">Left watt.</param>
    /// <param name="right">Right watt.</param>
    /// <returns>Watt.</returns>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Pure]
    public static Watt Min(Watt left, Watt right)
    {
        // Same tie rule as Max.
        return left.Value < right.Value ? left : right;
    }
}
