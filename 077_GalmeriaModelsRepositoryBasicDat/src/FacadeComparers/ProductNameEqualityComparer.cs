using Galmeria.ModelsRepository.BasicData;

namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Two IProductName facades are equal when all their properties are.
/// </summary>
public static class ProductNameEqualityComparer
{
    public static bool Equals(IProductName? a, IProductName? b)
    {
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null) return false;

        return object.Equals(a.Name, b.Name);
    }
}
