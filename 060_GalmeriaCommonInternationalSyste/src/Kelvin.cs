/*
 * Holds a temperature in kelvin as a single double, with arithmetic, exact and epsilon-based
 * comparison, and Abs, Max and Min. Each Kelvin-valued result is rebuilt through the internal
 * constructor, whose infinity/NaN guard call is its only check. Negative values are therefore
 * stored like any other. Kelvin / Kelvin returns a raw double and skips the guard.
 */
using System.Globalization;
using System.Runtime;
using Galmeria.Extensions;
using JetBrains.Annotations;

namespace Galmeria.Common.InternationalSystemOfUnits;

[PublicAPI]
public readonly struct Kelvin : IEquatable<Kelvin>
{
    public static readonly Kelvin MaxValue = new(Galmeria.Extensions.DoubleExtensions.DoubleMaxSafeInteger);
    public static readonly Kelvin MinValue = new(Galmeria.Extensions.DoubleExtensions.DoubleMinSafeInteger);

    /// <summary>
    /// A stock tolerance of 0.000001 K for the epsilon-taking methods.
    /// </summary>
    public static readonly Kelvin Epsilon = new(0.000001);
    public static readonly Kelvin Zero = new(default(double));

    #region Instance Fields

    /// <summary>
    /// Internal so operators and other types in the assembly can read the raw number directly.
    /// </summary>
    internal readonly double Value;

    #endregion

    #region Constructors

    internal Kelvin(double value)
    {
        // No lower limit is applied here: the only call is the guard, so −5 is stored as given.
        Guard.ThrowIf.Argument.IsInfinityOrNaN(value, nameof(value));

        this.Value = value;
    }

    #endregion

    #region Static Methods

    public static Kelvin operator +(Kelvin left, Kelvin right)
    {
        return new(left.Value + right.Value);
    }

    public static Kelvin operator -(Kelvin left, Kelvin right)
    {
        return new(left.Value - right.Value);
    }

    public static Kelvin operator -(Kelvin kelvin)
    {
        // Negation can turn any positive temperature into a negative one, e.g. 300 becomes −300,
        // because nothing rejects values below zero.
        return new(-kelvin.Value);
    }

    public static Kelvin operator *(Kelvin kelvin, double scale)
    {
        return new(kelvin.Value * scale);
    }

    public static Kelvin operator *(double scale, Kelvin kelvin)
    {
        return new(scale * kelvin.Value);
    }

    public static Kelvin operator /(Kelvin kelvin, double scale)
    {
        // A scale of 0.0 yields ±infinity, or NaN for Zero, which reaches the guard call.
        return new(kelvin.Value / scale);
    }

    public static double operator /(Kelvin left, Kelvin right)
    {
        // A plain ratio, e.g. 600 K / 300 K = 2. A Zero divisor gives infinity or NaN, since the
        // constructor is not used.
        return left.Value / right.Value;
    }

    #endregion

    #region Instance Methods

    #region GreaterThan

    [Pure]
    public bool GreaterThan(Kelvin other, Kelvin epsilon)
    {
        // Forwards both raw values and epsilon's raw value to the Greater extension; the operators
        // below take no tolerance.
        return this.Value.Greater(other.Value, epsilon.Value);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public static bool operator <(in Kelvin left, in Kelvin right)
    {
        // The comparison is exact; both operands are passed by in reference.
        return left.Value < right.Value;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public static bool operator >(in Kelvin left, in Kelvin right)
    {
        return left.Value > right.Value;
    }

    #endregion

    #region GreaterThanOrEqual

    [Pure]
    public bool GreaterThanOrEqual(Kelvin other, Kelvin epsilon)
    {
        return this.Value.GreaterOrEqual(other.Value, epsilon.Value);
    }

    #endregion

    #region LessThan

    [Pure]
    public bool LessThan(Kelvin other, Kelvin epsilon)
    {
        return this.Value.Less(other.Value, epsilon.Value);
    }

    #endregion

    #region LessThanOrEqual

    [Pure]
    public bool LessThanOrEqual(Kelvin other, Kelvin epsilon)
    {
        return this.Value.LessOrEqual(other.Value, epsilon.Value);
    }

    #endregion

    public bool Equals(Kelvin other)
    {
        // Exact equality through double.Equals. Kelvin declares no == operator, so callers must
        // use this or the epsilon overload.
        return this.Value.Equals(other.Value);
    }

    public override bool Equals(object? obj)
    {
        return obj is Kelvin kelvin && this.Equals(kelvin);
    }

    public override int GetHashCode()
    {
        // Follows double hashing, so values equal under Equals, including 0.0 and −0.0, share a
        // hash code.
        return this.Value.GetHashCode();
    }

    public override string ToString()
    {
        // Always prints with the invariant culture, so 273.15 is written with '.' regardless of
        // the thread's culture.
        return this.Value.ToString(CultureInfo.InvariantCulture);
    }

    [Pure]
    public bool Equals(Kelvin other, Kelvin epsilon)
    {
        return Galmeria.Extensions.DoubleExtensions.EqualsWithEpsilon(this.Value, other.Value, epsilon.Value);
    }

    #endregion

    #region Static Methods

    [Pure]
    public static Kelvin Abs(Kelvin kelvin)
    {
        // The sign is dropped, e.g. −12 becomes 12, and the result passes the guard again.
        return new(Math.Abs(kelvin.Value));
    }

    #region Max

    [Pure]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public static Kelvin Max(Kelvin left, Kelvin right)
    {
        // On a tie the right operand is returned.
        return left.Value > right.Value ? left : right;
    }

    #endregion

    #region Min

    [Pure]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public static Kelvin Min(Kelvin left, Kelvin right)
    {
        // On a tie the right operand is returned, as in Max.
        return left.Value < right.Value ? left : right;
    }

    #endregion

    #endregion
}
