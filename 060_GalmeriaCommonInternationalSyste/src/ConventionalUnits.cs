// ReSharper disable CompareOfFloatsByEqualityOperator

using System.Globalization;
using System.Runtime;
using JetBrains.Annotations;

namespace Galmeria.Common.InternationalSystemOfUnits;

/// <summary>
/// Holds an amount as a decimal rather than a double, so sums such as 0.1 + 0.2 equal 0.3 exactly.
/// There is no epsilon and no tolerance-based comparison, and all four relational operators are
/// defined.
/// </summary>
[PublicAPI]
public readonly struct ConventionalUnits : IEquatable<ConventionalUnits>
{
    /// <summary>
    /// The bounds are read from InternationalSystemOfUnitsConstants.ConventionalUnit. No operator
    /// clamps its result to them.
    /// </summary>
    public static readonly ConventionalUnits MaxValue = new(InternationalSystemOfUnitsConstants.ConventionalUnit.MaxValue);
    public static readonly ConventionalUnits MinValue = new(InternationalSystemOfUnitsConstants.ConventionalUnit.MinValue);
    public static readonly ConventionalUnits Zero = new(decimal.Zero);

    /// <summary>
    /// Decimal keeps its scale, so 1.0m and 1.00m are stored differently but compare equal.
    /// </summary>
    internal readonly decimal Value;

    /// <summary>
    /// Stores the decimal as given. There is no range or sign check, so values outside
    /// MinValue..MaxValue are kept, and decimal arithmetic throws OverflowException rather than
    /// producing infinity.
    /// </summary>
    internal ConventionalUnits(decimal value)
    {
        this.Value = value;
    }

    #region Operators

    public static ConventionalUnits operator +(ConventionalUnits left, ConventionalUnits right)
    {
        return new(left.Value + right.Value);
    }

    public static ConventionalUnits operator -(ConventionalUnits left, ConventionalUnits right)
    {
        return new(left.Value - right.Value);
    }

    public static ConventionalUnits operator -(ConventionalUnits conventionalUnits)
    {
        return new(-conventionalUnits.Value);
    }

    public static ConventionalUnits operator *(ConventionalUnits conventionalUnits, decimal scale)
    {
        return new(conventionalUnits.Value * scale);
    }

    public static ConventionalUnits operator *(decimal scale, ConventionalUnits conventionalUnits)
    {
        return new(scale * conventionalUnits.Value);
    }

    public static ConventionalUnits operator /(ConventionalUnits conventionalUnits, decimal scale)
    {
        // Dividing by decimal zero throws DivideByZeroException from the decimal division itself.
        return new(conventionalUnits.Value / scale);
    }

    public static ConventionalUnits operator *(ConventionalUnits conventionalUnits, double scale)
    {
        // The explicit (decimal) cast throws OverflowException for NaN, infinity or a double
        // beyond the decimal range, before any multiplication happens. A double such as 0.1 is
        // converted from its binary value.
        return new(conventionalUnits.Value * (decimal)scale);
    }

    public static ConventionalUnits operator *(double scale, ConventionalUnits conventionalUnits)
    {
        return new((decimal)scale * conventionalUnits.Value);
    }

    public static ConventionalUnits operator /(ConventionalUnits conventionalUnits, double scale)
    {
        return new(conventionalUnits.Value / (decimal)scale);
    }

    public static decimal operator /(ConventionalUnits left, ConventionalUnits right)
    {
        // Decimal Equals compares numerically, so a divisor of 0.00m also matches Zero and throws
        // here before the division runs.
        if (right.Equals(Zero)) throw new DivideByZeroException(nameof(right));

        // The return type is a bare decimal ratio, e.g. 7.5 / 2.5 = 3.
        return left.Value / right.Value;
    }

    public static bool operator >(ConventionalUnits left, ConventionalUnits right)
    {
        return left.Value > right.Value;
    }

    public static bool operator <(ConventionalUnits left, ConventionalUnits right)
    {
        return left.Value < right.Value;
    }

    public static bool operator >=(ConventionalUnits left, ConventionalUnits right)
    {
        return left.Value >= right.Value;
    }

    public static bool operator <=(ConventionalUnits left, ConventionalUnits right)
    {
        return left.Value <= right.Value;
    }

    #endregion


    #region Methods

    public override string ToString()
    {
        // The invariant culture always uses '.' as the decimal point, and trailing zeros of the
        // scale appear, e.g. "1.00".
        return this.Value.ToString(CultureInfo.InvariantCulture);
    }

    public bool Equals(ConventionalUnits other)
    {
        return this.Value.Equals(other.Value);
    }

    public override bool Equals(object? obj)
    {
        return obj is ConventionalUnits conventionalUnits && this.Equals(conventionalUnits);
    }

    public override int GetHashCode()
    {
        // Decimal hashing treats equal values alike, so 1.0m and 1.00m land in the same hash
        // bucket, consistent with Equals.
        return this.Value.GetHashCode();
    }

    [Pure]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public static ConventionalUnits Abs(ConventionalUnits conventionalUnits)
    {
        return new(Math.Abs(conventionalUnits.Value));
    }

    [Pure]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public static ConventionalUnits Max(ConventionalUnits left, ConventionalUnits right)
    {
        // When the values are equal the right operand is returned, which may differ in scale, e.g.
        // Max(1.0m, 1.00m) gives 1.00m.
        return left.Value > right.Value ? left : right;
    }

    [Pure]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public static ConventionalUnits Min(ConventionalUnits left, ConventionalUnits right)
    {
        return left.Value < right.Value ? left : right;
    }

    #endregion
}
