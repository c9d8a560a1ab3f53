using Galmeria.ModelsRepository.BasicData;

namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Two ICategorization facades are equal when all their properties are.
/// </summary>
public static class CategorizationEqualityComparer
{
    public static bool Equals(ICategorization? a, ICategorization? b)
    {
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null) return false;

        return object.Equals(a.ProductKind, b.ProductKind)
            && object.Equals(a.Catalog, b.Catalog);
    }
}
