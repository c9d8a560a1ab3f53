// The equality and comparison half of Weight; comparisons with an epsilon defer to the unit's own ones.
namespace Galmeria.Common.ValueObjects.Common;

public sealed partial class Weight
{
    /// <summary>
    /// Null is never equal; otherwise the kilogram values are compared exactly.
    /// </summary>
    public bool Equals(Weight? other) => other is not null && Kilogram.Equals(other.Kilogram);

    /// <summary>
    /// The tolerance here is a WeightEpsilon, not a Weight, and its Value is passed on as the
    /// kilogram tolerance; in each of these overloads a null other throws through the guard.
    /// </summary>
    public bool Equals(Weight other, WeightEpsilon epsilon)
    {
        Guard.ThrowIf.Argument.IsNull(other);

        return Kilogram.Equals(other.Kilogram, epsilon.Value);
    }

    public bool GreaterThan(Weight other, WeightEpsilon epsilon)
    {
        Guard.ThrowIf.Argument.IsNull(other);

        return Kilogram.GreaterThan(other.Kilogram, epsilon.Value);
    }

    public bool GreaterThanOrEqual(Weight other, WeightEpsilon epsilon)
    {
        Guard.ThrowIf.Argument.IsNull(other);

        return Kilogram.GreaterThanOrEqual(other.Kilogram, epsilon.Value);
    }

    public bool LessThan(Weight other, WeightEpsilon epsilon)
    {
        Guard.ThrowIf.Argument.IsNull(other);

        return Kilogram.LessThan(other.Kilogram, epsilon.Value);
    }

    public bool LessThanOrEqual(Weight other, WeightEpsilon epsilon)
    {
        Guard.ThrowIf.Argument.IsNull(other);

        return Kilogram.LessThanOrEqual(other.Kilogram, epsilon.Value);
    }

    public override int GetHashCode() => Kilogram.GetHashCode();
    /// <summary>
    /// Both null gives true and one null gives false: a null left falls through to right is null,
    /// and a non-null left calls Equals, which rejects a null right.
    /// </summary>
    public static bool operator ==(Weight? left, Weight? right) => left?.Equals(right) ?? right is null;
    public static bool operator !=(Weight? left, Weight? right) => !(left == right);
}
