using System.ComponentModel;

namespace Galmeria.ModelsRepository.DataProvider;

/// <summary>
/// Id of a value field of a family instance.
/// </summary>
public readonly struct InstanceFieldId : IEquatable<InstanceFieldId>
{
    public static readonly InstanceFieldId Empty = new(FamilyId.Empty, DataValueFieldId.Empty);

    public InstanceFieldId(FamilyId familyId, DataValueFieldId dataFieldId)
    {
        Guard.ThrowIf.Argument.IsNull(dataFieldId);

        FamilyId = familyId;
        DataFieldId = dataFieldId;
    }

    public FamilyId FamilyId { get; }

    public DataValueFieldId DataFieldId { get; }

    public bool Equals(InstanceFieldId other) => FamilyId.Equals(other.FamilyId) && Equals(DataFieldId, other.DataFieldId);

    public override bool Equals(object? obj) => obj is InstanceFieldId id && Equals(id);

    public override int GetHashCode() => HashHelpers.Combine(FamilyId.GetHashCode(), DataFieldId?.GetHashCode() ?? 0);

    public static bool operator ==(InstanceFieldId left, InstanceFieldId right) => left.Equals(right);

    public static bool operator !=(InstanceFieldId left, InstanceFieldId right) => !left.Equals(right);

    [Localizable(false)]
    public override string ToString() => $"{FamilyId}: {DataFieldId}";
}
