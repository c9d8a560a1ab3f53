/*
 * Wraps a double that must be finite and at least 2e-6, and exposes it implicitly as a double.
 * Addition and multiplication send every result back through the constructor, so each new value is
 * checked again. Tolerance comparisons take a separate PositiveScalarEpsilon.
 * Equals(PositiveScalar) and GetHashCode both use exact double equality, so they agree.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Galmeria.Extensions;
using Guard;
using JetBrains.Annotations;

namespace Galmeria.Common.InternationalSystemOfUnits;

[PublicAPI]
public readonly struct PositiveScalar : IEquatable<PositiveScalar>
{
    public static readonly PositiveScalar MaxValue = new(9007199254740991.0);
    public static readonly PositiveScalar MinValue = new(2e-6);
    /// <summary>
    /// Typed as PositiveScalarEpsilon because 1e-6 is below the 2e-6 floor, and this type's own
    /// constructor would throw for it.
    /// </summary>
    public static readonly PositiveScalarEpsilon Epsilon = new(1e-6);
    
    private readonly double _value;

    internal PositiveScalar(double value)
    {
        ThrowIf.Argument.IsInfinityOrNaN(value, nameof(value));

        // Less is called with a zero tolerance, so the floor is the literal 2e-6 that MinValue
        // also holds. Non-finite input has already been stopped by the guard call above.
        if (value.Less(2e-6, 0.0))
            throw new ArgumentOutOfRangeException(nameof(value), value, null);

        _value = value;
    }

    public static implicit operator double(PositiveScalar scalar) => scalar._value;

    public static PositiveScalar operator +(PositiveScalar left, PositiveScalar right) => new(left._value + right._value);
    /// <summary>
    /// A product can fail its own check: 1e-3 * 1e-3 = 1e-6, which is under 2e-6, so the
    /// constructor throws ArgumentOutOfRangeException.
    /// </summary>
    public static PositiveScalar operator *(PositiveScalar left, PositiveScalar right) => new(left._value * right._value);
    
    [Pure]
    public bool GreaterThan(PositiveScalar other, PositiveScalarEpsilon epsilon) => _value.Greater(other._value, epsilon.Value);

    [Pure]
    public bool GreaterThanOrEqual(PositiveScalar other, PositiveScalarEpsilon epsilon) => _value.GreaterOrEqual(other._value, epsilon.Value);

    [Pure]
    public bool LessThan(PositiveScalar other, PositiveScalarEpsilon epsilon) => _value.Less(other._value, epsilon.Value);

    [Pure]
    public bool LessThanOrEqual(PositiveScalar other, PositiveScalarEpsilon epsilon) => _value.LessOrEqual(other._value, epsilon.Value);

    [SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "<Pending>")]
    [Pure]
    public bool Equals(PositiveScalar other, PositiveScalarEpsilon epsilon) => _value.EqualsWithEpsilon(other._value, epsilon.Value);

    public bool Equals(PositiveScalar other) => _value.Equals(other._value);
    
    public override bool Equals(object? obj) => obj is PositiveScalar other && Equals(other);
    public override int GetHashCode() => _value.GetHashCode();
}
