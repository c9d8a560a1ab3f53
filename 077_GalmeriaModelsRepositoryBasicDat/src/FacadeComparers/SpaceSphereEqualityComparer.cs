using Galmeria.ModelsRepository.BasicData;

namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Two ISpaceSphere facades are equal when all their properties are.
/// </summary>
public static class SpaceSphereEqualityComparer
{
    public static bool Equals(ISpaceSphere? a, ISpaceSphere? b)
    {
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null) return false;

        return object.Equals(a.Transformation, b.Transformation)
            && object.Equals(a.Radius, b.Radius);
    }
}
