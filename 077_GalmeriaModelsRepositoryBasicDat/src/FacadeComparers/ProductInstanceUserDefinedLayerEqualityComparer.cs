using Galmeria.ModelsRepository.BasicData.DwgViewTemplate;

namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Two IProductInstanceUserDefinedLayer facades are equal when all their properties are.
/// </summary>
public static class ProductInstanceUserDefinedLayerEqualityComparer
{
    public static bool Equals(IProductInstanceUserDefinedLayer? a, IProductInstanceUserDefinedLayer? b)
    {
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null) return false;

        return object.Equals(a.ProductInstanceId, b.ProductInstanceId)
            && object.Equals(a.LayerName, b.LayerName);
    }
}
