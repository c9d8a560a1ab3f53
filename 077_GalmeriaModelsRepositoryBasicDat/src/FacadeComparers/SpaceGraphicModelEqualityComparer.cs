using Galmeria.ModelsRepository.BasicData;

namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Two ISpaceGraphicModel facades are equal when all their properties are.
/// </summary>
public static class SpaceGraphicModelEqualityComparer
{
    public static bool Equals(ISpaceGraphicModel? a, ISpaceGraphicModel? b)
    {
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null) return false;

        return object.Equals(a.Transformation, b.Transformation);
    }
}
