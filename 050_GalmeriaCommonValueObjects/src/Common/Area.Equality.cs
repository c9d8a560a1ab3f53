// The equality and comparison half of Area; comparisons with an epsilon defer to the unit's own ones.
namespace Galmeria.Common.ValueObjects.Common;

public sealed partial class Area
{
    /// <summary>
    /// A null other gives false here, while the epsilon overloads below throw through Guard when
    /// other is null.
    /// </summary>
    public bool Equals(Area? other) => other is not null && SquareMeter.Equals(other.SquareMeter);

    public bool Equals(Area other, AreaEpsilon epsilon)
    {
        Guard.ThrowIf.Argument.IsNull(other);

        // Only epsilon.Value reaches the unit comparison, together with both square meter values.
        return SquareMeter.Equals(other.SquareMeter, epsilon.Value);
    }

    public bool GreaterThan(Area other, AreaEpsilon epsilon)
    {
        Guard.ThrowIf.Argument.IsNull(other);

        return SquareMeter.GreaterThan(other.SquareMeter, epsilon.Value);
    }

    public bool GreaterThanOrEqual(Area other, AreaEpsilon epsilon)
    {
        Guard.ThrowIf.Argument.IsNull(other);

        return SquareMeter.GreaterThanOrEqual(other.SquareMeter, epsilon.Value);
    }

    public bool LessThan(Area other, AreaEpsilon epsilon)
    {
        Guard.ThrowIf.Argument.IsNull(other);

        return SquareMeter.LessThan(other.SquareMeter, epsilon.Value);
    }

    public bool LessThanOrEqual(Area other, AreaEpsilon epsilon)
    {
        Guard.ThrowIf.Argument.IsNull(other);

        return SquareMeter.LessThanOrEqual(other.SquareMeter, epsilon.Value);
    }

    /// <summary>
    /// Hashes the same SquareMeter value that Equals compares.
    /// </summary>
    public override int GetHashCode() => SquareMeter.GetHashCode();
    /// <summary>
    /// Null-safe: when left is null the result is whether right is null too, so null == null is
    /// true; otherwise Equals decides, and it returns false for a null right.
    /// </summary>
    public static bool operator ==(Area? left, Area? right) => left?.Equals(right) ?? right is null;
    public static bool operator !=(Area? left, Area? right) => !(left == right);
}
