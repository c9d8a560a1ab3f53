/*
 * Holds a luminance in candela per square meter as one double, with the same surface as the other
 * double-backed unit structs here: scaling and adding, exact and tolerance-based comparison, and
 * Abs, Max and Min. All results that stay in the unit are rebuilt through the internal
 * constructor, so the infinity/NaN guard call runs after every operation. Dividing two luminances
 * drops the unit and returns a raw double. Values below zero are accepted, and MinValue is
 * negative.
 */
using System.Globalization;
using System.Runtime;
using Galmeria.Extensions;
using JetBrains.Annotations;

namespace Galmeria.Common.InternationalSystemOfUnits;

[PublicAPI]
public readonly struct CandelaPerSquareMeter : IEquatable<CandelaPerSquareMeter>
{
    /// <summary>
    /// MaxValue and MinValue read DoubleExtensions fields, so they follow whatever those fields
    /// hold. The constructor does not enforce them.
    /// </summary>
    public static readonly CandelaPerSquareMeter MaxValue = new(Galmeria.Extensions.DoubleExtensions.DoubleMaxSafeInteger);
    public static readonly CandelaPerSquareMeter MinValue = new(Galmeria.Extensions.DoubleExtensions.DoubleMinSafeInteger);
    #region Static Fields

    /// <summary>
    /// A tolerance of 0.000001 cd/m² meant for the epsilon parameter of Equals, GreaterThan and the
    /// related methods.
    /// </summary>
    public static readonly CandelaPerSquareMeter Epsilon = new(0.000001);
    public static readonly CandelaPerSquareMeter Zero = new(default(double));

    #endregion

    #region Instance Fields

    /// <summary>
    /// Internal, so other types in the assembly can read the raw number, as the operators do.
    /// </summary>
    internal readonly double Value;

    #endregion

    #region Constructors

    internal CandelaPerSquareMeter(double value)
    {
        // The only validation. Finite negatives and values beyond MaxValue are stored unchanged.
        Guard.ThrowIf.Argument.IsInfinityOrNaN(value, nameof(value));

        this.Value = value;
    }

    #endregion

    #region Static Methods

    public static CandelaPerSquareMeter operator +(CandelaPerSquareMeter left, CandelaPerSquareMeter right)
    {
        return new(left.Value + right.Value);
    }

    public static CandelaPerSquareMeter operator -(CandelaPerSquareMeter left, CandelaPerSquareMeter right)
    {
        return new(left.Value - right.Value);
    }

    public static CandelaPerSquareMeter operator -(CandelaPerSquareMeter candelaPerSquareMeter)
    {
        // Negating Zero yields -0.0, which still equals Zero under Equals and hashes the same.
        return new(-candelaPerSquareMeter.Value);
    }

    public static CandelaPerSquareMeter operator *(CandelaPerSquareMeter candelaPerSquareMeter, double scale)
    {
        return new(candelaPerSquareMeter.Value * scale);
    }

    public static CandelaPerSquareMeter operator *(double scale, CandelaPerSquareMeter candelaPerSquareMeter)
    {
        return new(scale * candelaPerSquareMeter.Value);
    }

    public static CandelaPerSquareMeter operator /(CandelaPerSquareMeter candelaPerSquareMeter, double scale)
    {
        // Goes through the constructor, so dividing by 0.0 produces infinity that reaches the
        // guard call.
        return new(candelaPerSquareMeter.Value / scale);
    }

    public static double operator /(CandelaPerSquareMeter left, CandelaPerSquareMeter right)
    {
        // The quotient bypasses the constructor; e.g. 10 / 4 gives 2.5, and 0 / 0 gives NaN
        // without any check.
        return left.Value / right.Value;
    }

    #endregion

    #region Instance Methods

    public bool Equals(CandelaPerSquareMeter other)
    {
        // Compares exactly; use the epsilon overload to absorb rounding, e.g. after summing many
        // small values.
        return this.Value.Equals(other.Value);
    }

    public override bool Equals(object? obj)
    {
        return obj is CandelaPerSquareMeter candelaPerSquareMeter && this.Equals(candelaPerSquareMeter);
    }

    public override int GetHashCode()
    {
        return this.Value.GetHashCode();
    }

    [Pure]
    public bool Equals(CandelaPerSquareMeter other, CandelaPerSquareMeter epsilon)
    {
        // Uses the static call form of the same helper that CubicMeter calls as an extension
        // method.
        return Galmeria.Extensions.DoubleExtensions.EqualsWithEpsilon(this.Value, other.Value, epsilon.Value);
    }

    #region GreaterThan

    [Pure]
    public bool GreaterThan(CandelaPerSquareMeter other, CandelaPerSquareMeter epsilon)
    {
        return this.Value.Greater(other.Value, epsilon.Value);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public static bool operator <(in CandelaPerSquareMeter left, in CandelaPerSquareMeter right)
    {
        // These operators take their operands by in reference and compare without tolerance.
        return left.Value < right.Value;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public static bool operator >(in CandelaPerSquareMeter left, in CandelaPerSquareMeter right)
    {
        return left.Value > right.Value;
    }

    #endregion

    #region GreaterThanOrEqual

    [Pure]
    public bool GreaterThanOrEqual(CandelaPerSquareMeter other, CandelaPerSquareMeter epsilon)
    {
        return this.Value.GreaterOrEqual(other.Value, epsilon.Value);
    }

    #endregion

    #region LessThan

    [Pure]
    public bool LessThan(CandelaPerSquareMeter other, CandelaPerSquareMeter epsilon)
    {
        return this.Value.Less(other.Value, epsilon.Value);
    }

    #endregion

    #region LessThanOrEqual

    [Pure]
    public bool LessThanOrEqual(CandelaPerSquareMeter other, CandelaPerSquareMeter epsilon)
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
    public static CandelaPerSquareMeter Abs(CandelaPerSquareMeter candelaPerSquareMeter)
    {
        // Math.Abs(-0.0) is 0.0, so the result is never negative.
        return new(Math.Abs(candelaPerSquareMeter.Value));
    }

    #region Max

    [Pure]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public static CandelaPerSquareMeter Max(CandelaPerSquareMeter left, CandelaPerSquareMeter right)
    {
        return left.Value > right.Value ? left : right;
    }

    #endregion

    #region Min

    [Pure]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public static CandelaPerSquareMeter Min(CandelaPerSquareMeter left, CandelaPerSquareMeter right)
    {
        // With equal values the right argument wins, matching Max.
        return left.Value < right.Value ? left : right;
    }

    #endregion

    #endregion
}
