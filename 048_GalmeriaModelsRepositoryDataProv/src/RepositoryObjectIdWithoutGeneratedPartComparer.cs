namespace Galmeria.ModelsRepository.DataProvider;

/// <summary>
/// Compares repository object ids by model and object id only, so generated objects match the object
/// they were generated from.
/// </summary>
public sealed class RepositoryObjectIdWithoutGeneratedPartComparer : IEqualityComparer<RepositoryObjectId>
{
    public static readonly RepositoryObjectIdWithoutGeneratedPartComparer Instance = new();

    private RepositoryObjectIdWithoutGeneratedPartComparer()
    {
    }

    public bool Equals(RepositoryObjectId? x, RepositoryObjectId? y)
    {
        if (ReferenceEquals(x, y))
        {
            return true;
        }

        return x is not null && y is not null && x.Id.Equals(y.Id) && x.ModelId.Equals(y.ModelId);
    }

    public int GetHashCode(RepositoryObjectId obj)
    {
        Guard.ThrowIf.Argument.IsNull(obj);

        return HashCode.Combine(obj.ModelId, obj.Id);
    }
}
