using Galmeria.ModelsRepository.BasicData;

namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Two ISpaceGrip facades are equal when all their properties are.
/// </summary>
public static class SpaceGripEqualityComparer
{
    public static bool Equals(ISpaceGrip? a, ISpaceGrip? b)
    {
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null) return false;

        return object.Equals(a.Transformation, b.Transformation)
            && object.Equals(a.GripSize, b.GripSize);
    }
}
