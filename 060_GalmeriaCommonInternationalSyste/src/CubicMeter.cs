/*
 * Represents a volume in cubic meters as a double and links it to the length and area types by
 * division. Dividing by a Meter gives a SquareMeter, and dividing by a SquareMeter gives a Meter.
 * Each result is created through an internal constructor, and CubicMeter's own constructor runs
 * the infinity/NaN guard call. Unlike the other double-backed types here, it declares == and !=
 * that route to exact Equals. Its bounds and epsilon come from the constants class rather than
 * being written inline.
 */
using System.Runtime;
using Galmeria.Extensions;
using JetBrains.Annotations;

namespace Galmeria.Common.InternationalSystemOfUnits;

[PublicAPI]
public readonly struct CubicMeter : IEquatable<CubicMeter>
{
    public static readonly CubicMeter MaxValue = new(InternationalSystemOfUnitsConstants.CubicMeter.MaxValue);
    public static readonly CubicMeter MinValue = new(InternationalSystemOfUnitsConstants.CubicMeter.MinValue);

    public static readonly CubicMeter Epsilon = new(InternationalSystemOfUnitsConstants.CubicMeter.Epsilon);
    public static readonly CubicMeter Zero = new(default(double));

    internal readonly double Value;

    /// <summary>
    /// Every operator result that is a CubicMeter passes through here, so a division by 0.0 reaches
    /// the guard as infinity or NaN.
    /// </summary>
    internal CubicMeter(double value)
    {
        Guard.ThrowIf.Argument.IsInfinityOrNaN(value, nameof(value));

        this.Value = value;
    }

    #region Operators

    [Pure]
    public static CubicMeter operator +(CubicMeter left, CubicMeter right)
    {
        return new(left.Value + right.Value);
    }

    [Pure]
    public static CubicMeter operator -(CubicMeter left, CubicMeter right)
    {
        return new(left.Value - right.Value);
    }

    [Pure]
    public static CubicMeter operator -(CubicMeter cubicMeter)
    {
        return new(-cubicMeter.Value);
    }

    [Pure]
    public static CubicMeter operator *(CubicMeter cubicMeter, double scalar)
    {
        return new(cubicMeter.Value * scalar);
    }

    [Pure]
    public static CubicMeter operator *(double scalar, CubicMeter cubicMeter)
    {
        // The operand order inside is swapped relative to the signature, which does not change the
        // result because double multiplication is commutative.
        return new(cubicMeter.Value * scalar);
    }

    [Pure]
    public static CubicMeter operator /(CubicMeter cubicMeter, double scalar)
    {
        return new(cubicMeter.Value / scalar);
    }

    [Pure]
    public static double operator /(CubicMeter left, CubicMeter right)
    {
        // Returns a bare ratio without validation; a Zero divisor gives infinity or NaN.
        return left.Value / right.Value;
    }

    [Pure]
    public static SquareMeter operator /(CubicMeter cubicMeter, Meter meter)
    {
        // For example, 6 m³ / 2 m yields a SquareMeter of 3. The quotient is passed to
        // SquareMeter's own constructor.
        return new(cubicMeter.Value / meter.Value);
    }

    [Pure]
    public static Meter operator /(CubicMeter cubicMeter, SquareMeter squareMeter)
    {
        // For example, 6 m³ / 3 m² yields a Meter of 2.
        return new(cubicMeter.Value / squareMeter.Value);
    }

    public static bool operator <(CubicMeter left, CubicMeter right)
    {
        return left.Value < right.Value;
    }

    [Pure]
    public static bool operator >(CubicMeter left, CubicMeter right)
    {
        return left.Value > right.Value;
    }

    #endregion

    public bool Equals(CubicMeter other, CubicMeter epsilon)
    {
        // Calls the same helper as the other types' epsilon Equals, written here in
        // extension-method form.
        return this.Value.EqualsWithEpsilon(other.Value, epsilon.Value);
    }

    public bool Equals(CubicMeter other)
    {
        return this.Value.Equals(other.Value);
    }

    public override bool Equals(object? obj)
    {
        return obj is CubicMeter cubicMeter && this.Equals(cubicMeter);
    }

    public override int GetHashCode()
    {
        return this.Value.GetHashCode();
    }

    public static bool operator ==(CubicMeter left, CubicMeter right)
    {
        // Exact equality with no tolerance, so 0.1 + 0.2 does not equal 0.3 through this operator.
        return left.Equals(right);
    }

    public static bool operator !=(CubicMeter left, CubicMeter right)
    {
        return !left.Equals(right);
    }
}
