namespace Galmeria.ModelsRepository.Implementation.Events;

/// <summary>
/// A field of a repository object, without the context of the family instance.
/// </summary>
internal readonly record struct RepositoryObjectFieldId(RepositoryObjectId ObjectId, DataValueFieldId FieldId);

internal static class RepositoryObjectFieldIdExtensions
{
    public static RepositoryObjectFieldId GetRepositoryObjectFieldId(this InstanceFieldId instanceFieldId)
        => new(instanceFieldId.FamilyId.DataObjectId, instanceFieldId.DataFieldId);
}
