// The equality and comparison half of WireResistivity; comparisons with an epsilon defer to the unit's own ones.
namespace Galmeria.Common.ValueObjects.Electricity;

public readonly partial struct WireResistivity
{
    /// <summary>
    /// Compares the ohm-per-metre values exactly, with no tolerance.
    /// </summary>
    public bool Equals(WireResistivity other) => OhmPerMeter.Equals(other.OhmPerMeter);
    /// <summary>
    /// The tolerance is a WireResistivity and is passed as its ohm-per-metre value; GreaterThan,
    /// LessThan and their OrEqual forms take it the same way.
    /// </summary>
    public bool Equals(WireResistivity other, WireResistivity epsilon) => OhmPerMeter.Equals(other.OhmPerMeter, epsilon.OhmPerMeter);
    public bool GreaterThan(WireResistivity other, WireResistivity epsilon) => OhmPerMeter.GreaterThan(other.OhmPerMeter, epsilon.OhmPerMeter);
    public bool GreaterThanOrEqual(WireResistivity other, WireResistivity epsilon) => OhmPerMeter.GreaterThanOrEqual(other.OhmPerMeter, epsilon.OhmPerMeter);
    public bool LessThan(WireResistivity other, WireResistivity epsilon) => OhmPerMeter.LessThan(other.OhmPerMeter, epsilon.OhmPerMeter);
    public bool LessThanOrEqual(WireResistivity other, WireResistivity epsilon) => OhmPerMeter.LessThanOrEqual(other.OhmPerMeter, epsilon.OhmPerMeter);
    /// <summary>
    /// Built from the value that exact Equals compares, so two resistivities within an epsilon of
    /// each other can hash apart.
    /// </summary>
    public override int GetHashCode() => OhmPerMeter.GetHashCode();
    /// <summary>
    /// Exact, with no epsilon.
    /// </summary>
    public static bool operator ==(WireResistivity left, WireResistivity right) => left.Equals(right);
    public static bool operator !=(WireResistivity left, WireResistivity right) => !(left == right);
}
