using Galmeria.ModelsRepository.BasicData;

namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Two IBoundingBoxSpaceFilter facades are equal when all their properties are.
/// </summary>
public static class BoundingBoxSpaceFilterEqualityComparer
{
    public static bool Equals(IBoundingBoxSpaceFilter? a, IBoundingBoxSpaceFilter? b)
    {
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null) return false;

        return object.Equals(a.BoundingBox, b.BoundingBox)
            && object.Equals(a.Transformation, b.Transformation);
    }
}
