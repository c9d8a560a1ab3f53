/*
 * Models a volume flow rate in cubic meters per second as one double, with the usual arithmetic,
 * comparisons and Abs, Max and Min. It also connects to MeterPerSecond and SquareMeter through two
 * division operators. Results within the unit go through the internal constructor and its
 * infinity/NaN guard call. The two cross-unit divisions hand their quotient to the other types'
 * constructors instead. The epsilon-taking methods delegate to Galmeria.Extensions helpers, while
 * < and > compare exactly.
 */
using System.Globalization;
using System.Runtime;
using Galmeria.Extensions;
using JetBrains.Annotations;

namespace Galmeria.Common.InternationalSystemOfUnits;

[PublicAPI]
public readonly struct CubicMeterPerSecond : IEquatable<CubicMeterPerSecond>
{
    /// <summary>
    /// The bounds come from InternationalSystemOfUnitsConstants.CubicMeterPerSecond and are not
    /// enforced by the constructor or the operators.
    /// </summary>
    public static readonly CubicMeterPerSecond MaxValue = new(InternationalSystemOfUnitsConstants.CubicMeterPerSecond.MaxValue);
    public static readonly CubicMeterPerSecond MinValue = new(InternationalSystemOfUnitsConstants.CubicMeterPerSecond.MinValue);

    /// <summary>
    /// The default tolerance, also from the constants class, for use as the epsilon argument below.
    /// </summary>
    public static readonly CubicMeterPerSecond Epsilon = new(InternationalSystemOfUnitsConstants.CubicMeterPerSecond.Epsilon);
    public static readonly CubicMeterPerSecond Zero = new(default(double));


    #region Instance Fields

    internal readonly double Value;

    #endregion

    #region Constructors

    internal CubicMeterPerSecond(double value)
    {
        // The only check on stored values; any finite number, including a negative flow, is kept.
        Guard.ThrowIf.Argument.IsInfinityOrNaN(value, nameof(value));

        this.Value = value;
    }

    #endregion

    #region Static Methods

    public static CubicMeterPerSecond operator +(CubicMeterPerSecond left, CubicMeterPerSecond right)
    {
        return new(left.Value + right.Value);
    }

    public static CubicMeterPerSecond operator -(CubicMeterPerSecond left, CubicMeterPerSecond right)
    {
        return new(left.Value - right.Value);
    }

    public static CubicMeterPerSecond operator -(CubicMeterPerSecond cubicMeterPerSecond)
    {
        return new(-cubicMeterPerSecond.Value);
    }

    public static CubicMeterPerSecond operator *(CubicMeterPerSecond cubicMeterPerSecond, double scale)
    {
        return new(cubicMeterPerSecond.Value * scale);
    }

    public static CubicMeterPerSecond operator *(double scale, CubicMeterPerSecond cubicMeterPerSecond)
    {
        return new(scale * cubicMeterPerSecond.Value);
    }

    public static CubicMeterPerSecond operator /(CubicMeterPerSecond cubicMeterPerSecond, double scale)
    {
        // A 0.0 scale produces infinity, which then meets the guard call.
        return new(cubicMeterPerSecond.Value / scale);
    }

    public static double operator /(CubicMeterPerSecond left, CubicMeterPerSecond right)
    {
        // A dimensionless ratio, e.g. 9 / 3 = 3, returned without the guard, so a Zero divisor
        // gives infinity or NaN.
        return left.Value / right.Value;
    }

    /// <summary>
    /// For dV/dt = A * U, where the unit of V is cubic meters, of t is time, and of A is square meters,
    /// It return U.
    /// </summary>
    public static MeterPerSecond operator /(CubicMeterPerSecond left, SquareMeter right)
    {
        // Worked case: a flow of 6 m³/s through an area of 2 m² yields 3 m/s.
        return new(left.Value / right.Value);
    }

    /// <summary>
    /// For dV/dt = A * U, where the unit of V is cubic meters, of t is time, and of U is meter/sec,
    /// It return A.
    /// </summary>
    public static SquareMeter operator /(CubicMeterPerSecond left, MeterPerSecond right)
    {
        // Worked case: a flow of 6 m³/s at 3 m/s yields an area of 2 m².
        return new(left.Value / right.Value);
    }

    #endregion

    #region Instance Methods

    public bool Equals(CubicMeterPerSecond other)
    {
        // Exact match. Zero and its negation are equal; otherwise any rounding difference makes
        // the values unequal.
        return this.Value.Equals(other.Value);
    }

    public override bool Equals(object? obj)
    {
        return obj is CubicMeterPerSecond cubicMeterPerSecond && this.Equals(cubicMeterPerSecond);
    }

    public override int GetHashCode()
    {
        return this.Value.GetHashCode();
    }

    [Pure]
    public bool Equals(CubicMeterPerSecond other, CubicMeterPerSecond epsilon)
    {
        // Passes the raw tolerance along with both values; a caller can supply Epsilon or a larger
        // flow.
        return Galmeria.Extensions.DoubleExtensions.EqualsWithEpsilon(this.Value, other.Value, epsilon.Value);
    }

    #region GreaterThan

    [Pure]
    public bool GreaterThan(CubicMeterPerSecond other, CubicMeterPerSecond epsilon)
    {
        return this.Value.Greater(other.Value, epsilon.Value);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public static bool operator <(in CubicMeterPerSecond left, in CubicMeterPerSecond right)
    {
        // C# requires < and > to be declared together. Neither applies a tolerance.
        return left.Value < right.Value;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public static bool operator >(in CubicMeterPerSecond left, in CubicMeterPerSecond right)
    {
        return left.Value > right.Value;
    }

    #endregion

    #region GreaterThanOrEqual

    [Pure]
    public bool GreaterThanOrEqual(CubicMeterPerSecond other, CubicMeterPerSecond epsilon)
    {
        return this.Value.GreaterOrEqual(other.Value, epsilon.Value);
    }

    #endregion

    #region LessThan

    [Pure]
    public bool LessThan(CubicMeterPerSecond other, CubicMeterPerSecond epsilon)
    {
        return this.Value.Less(other.Value, epsilon.Value);
    }

    #endregion

    #region LessThanOrEqual

    [Pure]
    public bool LessThanOrEqual(CubicMeterPerSecond other, CubicMeterPerSecond epsilon)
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
    public static CubicMeterPerSecond Abs(CubicMeterPerSecond cubicMeterPerSecond)
    {
        // Turns a reversed flow into its magnitude, e.g. -4 becomes 4.
        return new(Math.Abs(cubicMeterPerSecond.Value));
    }

    #region Max

    [Pure]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public static CubicMeterPerSecond Max(CubicMeterPerSecond left, CubicMeterPerSecond right)
    {
        // Equal inputs return right.
        return left.Value > right.Value ? left : right;
    }

    #endregion

    #region Min

    [Pure]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public static CubicMeterPerSecond Min(CubicMeterPerSecond left, CubicMeterPerSecond right)
    {
        // Equal inputs return right, as in Max.
        return left.Value < right.Value ? left : right;
    }

    #endregion

    #endregion
}
