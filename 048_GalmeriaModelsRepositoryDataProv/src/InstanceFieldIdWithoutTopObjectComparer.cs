namespace Galmeria.ModelsRepository.DataProvider;

/// <summary>
/// Compares instance field ids without the top object of their family instance: the object that
/// stores the overrides of its nested instances is the top object of all of them.
/// </summary>
public sealed class InstanceFieldIdWithoutTopObjectComparer : IEqualityComparer<InstanceFieldId>
{
    public bool Equals(InstanceFieldId x, InstanceFieldId y)
        => Equals(x.DataFieldId, y.DataFieldId) && GetPathBelowTop(x.FamilyId).Equals(GetPathBelowTop(y.FamilyId));

    public int GetHashCode(InstanceFieldId obj)
        => HashHelpers.Combine(obj.DataFieldId?.GetHashCode() ?? 0, GetPathBelowTop(obj.FamilyId).GetHashCode());

    /// <summary>
    /// The context elements and then the data object, without the first of them.
    /// </summary>
    private static ContextPath GetPathBelowTop(FamilyId familyId)
        => familyId.IsContextEmpty
            ? ContextPath.EmptyContextPath
            : familyId.ContextId.RootPathId.Skip(1).PushToTail(familyId.DataObjectId);
}
