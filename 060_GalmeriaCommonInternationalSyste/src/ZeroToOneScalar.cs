namespace Galmeria.Common.InternationalSystemOfUnits;

using Galmeria.Extensions;
using JetBrains.Annotations;

/// <summary>
/// Zero to one scalar.
/// </summary>
[PublicAPI]
public readonly struct ZeroToOneScalar : IEquatable<ZeroToOneScalar>
{
    /// <summary>
    /// Maximum value.
    /// </summary>
    public static readonly ZeroToOneScalar MaxValue =
        new(1);

    /// <summary>
    /// Minimum value.
    /// </summary>
    public static readonly ZeroToOneScalar MinValue =
        new(InternationalSystemOfUnitsConstants.ZeroToOneScalar.MinValue);

    /// <summary>
    /// Epsilon.
    /// </summary>
    public static readonly ZeroToOneScalar Epsilon =
        new(InternationalSystemOfUnitsConstants.ZeroToOneScalar.Epsilon);

    /// <summary>
    /// Zero.
    /// </summary>
    public static readonly ZeroToOneScalar Zero = new(0);

    /// <summary>
    /// default(ZeroToOneScalar) leaves this at 0, which is inside the range, so even an
    /// unconstructed value keeps the 0..1 rule.
    /// </summary>
    private readonly double _value;

    /// <summary>
    /// Zero to one scalar.
    /// </summary>
    /// <param name="value">Value.</param>
    internal ZeroToOneScalar(double value)
    {
        // The bounds come from the constants table, 0 and 1, and both are accepted since MaxValue
        // and Zero are built through here.
        if (!value.InInterval(
                InternationalSystemOfUnitsConstants.ZeroToOneScalar.MinValue,
                InternationalSystemOfUnitsConstants.ZeroToOneScalar.MaxValue,
                0))
        {
            // The exception carries the rejected value for diagnosis.
            throw new ArgumentOutOfRangeException(nameof(value), value, null);
        }

        this._value = value;
    }

    /// <summary>
    /// Implicit conversion.
    /// </summary>
    /// <param name="scalar">Scalar.</param>
    public static implicit operator double(ZeroToOneScalar scalar)
    {
        // Widening never fails. Converting back needs the internal constructor, which checks the
        // range again.
        return scalar._value;
    }

    /// <summary>
    /// Multiply.
    /// </summary>
    /// <param name="left">Left.</param>
    /// <param name="right">Right.</param>
    public static ZeroToOneScalar operator *(
               ZeroToOneScalar left,
               ZeroToOneScalar right
               )
    {
        // The product of two values in 0..1 stays in 0..1, e.g. 0.5 * 0.4 = 0.2, so valid operands
        // never make this throw.
        return new ZeroToOneScalar(left._value * right._value);
    }

    /// <summary>
    /// Greater.
    /// </summary>
    /// <param name="other">Other.</param>
    /// <param name="epsilon">Epsilon.</param>
    [Pure]
    public bool GreaterThan(ZeroToOneScalar other, ZeroToOneScalar epsilon)
    {
        return this._value.Greater(other._value, epsilon._value);
    }

    /// <summary>
    /// Greater or equal.
    /// </summary>
    /// <param name="other">Other.</param>
    /// <param name="epsilon">Epsilon.</param>
    [Pure]
    public bool GreaterThanOrEqual(ZeroToOneScalar other, ZeroToOneScalar epsilon)
    {
        return this._value.GreaterOrEqual(other._value, epsilon._value);
    }

    /// <summary>
    /// Less.
    /// </summary>
    /// <param name="other">Other.</param>
    /// <param name="epsilon">Epsilon.</param>
    [Pure]
    public bool LessThan(ZeroToOneScalar other, ZeroToOneScalar epsilon)
    {
        return this._value.Less(other._value, epsilon._value);
    }

    /// <summary>
    /// Less or equal.
    /// </summary>
    /// <param name="other">Other.</param>
    /// <param name="epsilon">Epsilon.</param>
    [Pure]
    public bool LessThanOrEqual(ZeroToOneScalar other, ZeroToOneScalar epsilon)
    {
        return this._value.LessOrEqual(other._value, epsilon._value);
    }

    /// <summary>
    /// Equals.
    /// </summary>
    /// <param name="other">Other.</param>
    /// <param name="epsilon">Epsilon.</param>
    [Pure]
    public bool Equals(ZeroToOneScalar other, ZeroToOneScalar epsilon)
    {
        // Tolerant check, separate from the exact Equals used with GetHashCode.
        return this._value.EqualsWithEpsilon(other._value, epsilon._value);
    }

    /// <summary>
    /// Equals.
    /// </summary>
    /// <param name="other">Other.</param>
    public bool Equals(ZeroToOneScalar other)
    {
        return this._value.Equals(other._value);
    }

    /// <summary>
    /// Equals.
    /// </summary>
    /// <param name="obj">Object.</param>
    public override bool Equals(object obj)
    {
        return obj is ZeroToOneScalar value && this.Equals(value);
    }

    /// <summary>
    /// GetHashCode.
    /// </summary>
    /// <returns>Hash code.</returns>
    public override int GetHashCode()
    {
        return this._value.GetHashCode();
    }
}
