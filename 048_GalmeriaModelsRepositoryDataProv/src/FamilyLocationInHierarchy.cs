/*
 * Immutable pair of a FamilyLocation and an unsigned level, compared by value. Two instances are
 * equal when both parts match, and the hash combines the enum's int value with the level. Self is
 * one shared instance for location Self at level 0.
 */
namespace Galmeria.ModelsRepository.DataProvider;

public sealed class FamilyLocationInHierarchy : IEquatable<FamilyLocationInHierarchy>
{
    public FamilyLocationInHierarchy(FamilyLocation location, uint level)
    {
        Location = location;
        Level    = level;
    }

    public FamilyLocation Location { get; }
    public uint           Level    { get; }

    public bool Equals(FamilyLocationInHierarchy? other)
    {
        if (other is null)
            return false;

        if (ReferenceEquals(this, other))
            return true;

        return Location == other.Location
            && Level    == other.Level;
    }

    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
            return true;

        return obj is FamilyLocationInHierarchy hierarchy
            && Equals(hierarchy);
    }

    public override int GetHashCode()
    {
        return HashCode.Combine((int)Location, Level);
    }

    public static FamilyLocationInHierarchy Self { get; } = new(FamilyLocation.Self, 0);
}
