using Galmeria.Collections.WriteProtected.Constant.List;

namespace Galmeria.ModelsRepository.DataProvider;

/// <summary>
/// A field reached through a chain of nested families: the first identifier names the field of the
/// outermost family, each next one the field of the family nested in it.
/// </summary>
public sealed class NestedFamilyFieldIdentifier : IEquatable<NestedFamilyFieldIdentifier>
{
    public static readonly NestedFamilyFieldIdentifier Empty = new(ConstantList<FamilyFieldIdentifier>.Empty);

    public NestedFamilyFieldIdentifier(FamilyFieldIdentifier identifier)
        : this(ConstantList.Create(identifier))
    {
    }

    public NestedFamilyFieldIdentifier(ConstantList<FamilyFieldIdentifier> identifiersHierarchy)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(identifiersHierarchy.IsValid);

        IdentifiersHierarchy = identifiersHierarchy;
    }

    public ConstantList<FamilyFieldIdentifier> IdentifiersHierarchy { get; }

    public bool Equals(NestedFamilyFieldIdentifier? other)
    {
        if (other is null)
            return false;

        if (ReferenceEquals(this, other))
            return true;

        return IdentifiersHierarchy.SequenceEqual(other.IdentifiersHierarchy);
    }

    public override bool Equals(object? obj) => obj is NestedFamilyFieldIdentifier identifier && Equals(identifier);

    public override int GetHashCode()
    {
        var hashCode = new HashCode();
        foreach (var identifier in IdentifiersHierarchy)
        {
            hashCode.Add(identifier);
        }

        return hashCode.ToHashCode();
    }

    public override string ToString() => string.Join(" / ", IdentifiersHierarchy.Select(id => id.FieldId));
}
