// The equality and comparison half of Angle; comparisons with an epsilon defer to the unit's own ones.
namespace Galmeria.Common.ValueObjects.Common;

public readonly partial struct Angle
{
    /// <summary>
    /// The single-argument form calls Radian.Equals without an epsilon, unlike the overload below.
    /// </summary>
    public bool Equals(Angle other) => Radian.Equals(other.Radian);
    /// <summary>
    /// The epsilon is itself an Angle, and only its Radian value is used as the tolerance.
    /// </summary>
    public bool Equals(Angle other, Angle epsilon) => Radian.Equals(other.Radian, epsilon.Radian);
    public bool GreaterThan(Angle other, Angle epsilon) => Radian.GreaterThan(other.Radian, epsilon.Radian);
    public bool GreaterThanOrEqual(Angle other, Angle epsilon) => Radian.GreaterThanOrEqual(other.Radian, epsilon.Radian);
    public bool LessThan(Angle other, Angle epsilon) => Radian.LessThan(other.Radian, epsilon.Radian);
    public bool LessThanOrEqual(Angle other, Angle epsilon) => Radian.LessThanOrEqual(other.Radian, epsilon.Radian);
    /// <summary>
    /// Hashes the same Radian value that Equals compares.
    /// </summary>
    public override int GetHashCode() => Radian.GetHashCode();
    /// <summary>
    /// Both == and != use the exact Equals, never an epsilon form.
    /// </summary>
    public static bool operator ==(Angle left, Angle right) => left.Equals(right);
    public static bool operator !=(Angle left, Angle right) => !(left == right);
}
