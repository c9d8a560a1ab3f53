/*
 * Composite key naming a field within a family, made of a facade id, a data field id and a
 * location in the family hierarchy, all required non-null. Equality and hash combine the three
 * parts, so two separately built identifiers with equal parts match as dictionary keys. Empty uses
 * the empty facade id, the empty field id and the Self location.
 */
namespace Galmeria.ModelsRepository.DataProvider;

public sealed class FamilyFieldIdentifier : IEquatable<FamilyFieldIdentifier>
{
    public FamilyFieldIdentifier(FamilyFacadeId facadeId, DataValueFieldId fieldId, FamilyLocationInHierarchy familyLocation)
    {
        Guard.ThrowIf.Argument.IsNull(familyLocation, nameof(familyLocation));
        Guard.ThrowIf.Argument.IsNull(facadeId, nameof(facadeId));
        Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));

        FacadeId       = facadeId;
        FieldId        = fieldId;
        FamilyLocation = familyLocation;
    }

    public FamilyFacadeId             FacadeId       { get; }
    public DataValueFieldId           FieldId        { get; }
    public FamilyLocationInHierarchy  FamilyLocation { get; }

    public bool Equals(FamilyFieldIdentifier? other)
    {
        if (other is null)
            return false;

        if (ReferenceEquals(this, other))
            return true;

        // Each part compares through its own Equals, so FamilyFacadeId and
        // FamilyLocationInHierarchy match by wrapped value rather than by reference.
        return FacadeId.Equals(other.FacadeId)
            && FieldId.Equals(other.FieldId)
            && FamilyLocation.Equals(other.FamilyLocation);
    }

    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
            return true;

        return obj is FamilyFieldIdentifier identifier
            && Equals(identifier);
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(FacadeId, FieldId, FamilyLocation);
    }

    public static readonly FamilyFieldIdentifier Empty = new(FamilyFacadeId.Empty, DataValueFieldId.Empty, FamilyLocationInHierarchy.Self);
}
