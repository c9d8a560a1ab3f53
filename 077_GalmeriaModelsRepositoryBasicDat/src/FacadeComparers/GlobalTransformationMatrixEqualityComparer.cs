using Galmeria.ModelsRepository.BasicData;

namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Two IGlobalTransformationMatrix facades are equal when all their properties are.
/// </summary>
public static class GlobalTransformationMatrixEqualityComparer
{
    public static bool Equals(IGlobalTransformationMatrix? a, IGlobalTransformationMatrix? b)
    {
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null) return false;

        return object.Equals(a.Transformation, b.Transformation);
    }
}
