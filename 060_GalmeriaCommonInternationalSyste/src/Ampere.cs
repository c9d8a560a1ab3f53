/*
 * Wraps a current in amperes as a single double and gives it arithmetic, exact and epsilon-based
 * comparisons, and Abs, Max and Min. Every operator that yields an Ampere builds it through the
 * internal constructor, so each result passes the same infinity/NaN guard call as direct
 * construction. Only Ampere / Ampere returns a bare double. The < and > operators compare exactly,
 * while the methods taking an epsilon pass both raw values and the epsilon's raw value to
 * Galmeria.Extensions helpers.
 */
using System.Globalization;
using System.Runtime;
using Galmeria.Extensions;
using JetBrains.Annotations;

namespace Galmeria.Common.InternationalSystemOfUnits;

[PublicAPI]
public readonly struct Ampere : IEquatable<Ampere>
{
    /// <summary>
    /// The bounds are built from the DoubleExtensions safe-integer fields. No operator clamps its
    /// result to them.
    /// </summary>
    public static readonly Ampere MaxValue = new(Galmeria.Extensions.DoubleExtensions.DoubleMaxSafeInteger);
    public static readonly Ampere MinValue = new(Galmeria.Extensions.DoubleExtensions.DoubleMinSafeInteger);
    #region Static Fields

    /// <summary>
    /// A stock value of 0.000001 A to pass as the epsilon argument of the comparison methods below.
    /// </summary>
    public static readonly Ampere Epsilon = new(0.000001);
    public static readonly Ampere Zero = new(default(double));

    #endregion

    #region Instance Fields

    /// <summary>
    /// The only state. default(Ampere) leaves it at 0 without running the constructor.
    /// </summary>
    internal readonly double Value;

    #endregion

    #region Constructors

    internal Ampere(double value)
    {
        // Operator results come through here too, so an overflowing product such as MaxValue *
        // 1e300 (about 9e315, past the double range) arrives as infinity.
        Guard.ThrowIf.Argument.IsInfinityOrNaN(value, nameof(value));

        this.Value = value;
    }

    #endregion

    #region Static Methods

    public static Ampere operator +(Ampere left, Ampere right)
    {
        return new(left.Value + right.Value);
    }

    public static Ampere operator -(Ampere left, Ampere right)
    {
        return new(left.Value - right.Value);
    }

    public static Ampere operator -(Ampere ampere)
    {
        return new(-ampere.Value);
    }

    public static Ampere operator *(Ampere ampere, double scale)
    {
        return new(ampere.Value * scale);
    }

    public static Ampere operator *(double scale, Ampere ampere)
    {
        return new(scale * ampere.Value);
    }

    public static Ampere operator /(Ampere ampere, double scale)
    {
        // Dividing by 0.0 gives ±infinity, or NaN for a zero current, and that result then reaches
        // the constructor guard.
        return new(ampere.Value / scale);
    }

    public static double operator /(Ampere left, Ampere right)
    {
        // Returns a plain ratio, e.g. 6 A / 2 A = 3. It skips the constructor, so a Zero divisor
        // yields infinity or NaN with no guard.
        return left.Value / right.Value;
    }

    #endregion

    #region Instance Methods

    public bool Equals(Ampere other)
    {
        // Exact match through double.Equals, so 0.1 + 0.2 and 0.3 differ; Zero and -Zero compare
        // equal. Ampere defines no == operator, so callers use this method.
        return this.Value.Equals(other.Value);
    }

    public override bool Equals(object? obj)
    {
        return obj is Ampere ampere && this.Equals(ampere);
    }

    public override int GetHashCode()
    {
        return this.Value.GetHashCode();
    }

    [Pure]
    public bool Equals(Ampere other, Ampere epsilon)
    {
        return Galmeria.Extensions.DoubleExtensions.EqualsWithEpsilon(this.Value, other.Value, epsilon.Value);
    }

    #region GreaterThan

    [Pure]
    public bool GreaterThan(Ampere other, Ampere epsilon)
    {
        return this.Value.Greater(other.Value, epsilon.Value);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public static bool operator <(in Ampere left, in Ampere right)
    {
        // Strict comparison with no tolerance, unlike the epsilon-taking methods in this region.
        // C# requires < and > to be declared as a pair.
        return left.Value < right.Value;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public static bool operator >(in Ampere left, in Ampere right)
    {
        return left.Value > right.Value;
    }

    #endregion

    #region GreaterThanOrEqual

    [Pure]
    public bool GreaterThanOrEqual(Ampere other, Ampere epsilon)
    {
        return this.Value.GreaterOrEqual(other.Value, epsilon.Value);
    }

    #endregion

    #region LessThan

    [Pure]
    public bool LessThan(Ampere other, Ampere epsilon)
    {
        return this.Value.Less(other.Value, epsilon.Value);
    }

    #endregion

    #region LessThanOrEqual

    [Pure]
    public bool LessThanOrEqual(Ampere other, Ampere epsilon)
    {
        return this.Value.LessOrEqual(other.Value, epsilon.Value);
    }

    #endregion

    public override string ToString()
    {
        return this.Value.ToString(CultureInfo.InvariantCulture);
    }

    #endregion

    #region Static Methods

    [Pure]
    public static Ampere Abs(Ampere ampere)
    {
        return new(Math.Abs(ampere.Value));
    }

    #region Max

    [Pure]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public static Ampere Max(Ampere left, Ampere right)
    {
        // On a tie the right argument is returned; for Max(Zero, -Zero), 0 > -0 is false, so the
        // negated zero comes back.
        return left.Value > right.Value ? left : right;
    }

    #endregion

    #region Min

    [Pure]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public static Ampere Min(Ampere left, Ampere right)
    {
        return left.Value < right.Value ? left : right;
    }

    #endregion

    #endregion
}
