using Galmeria.ModelsRepository.BasicData;

namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Two IIsometricDwgViewParameters facades are equal when all their properties are.
/// </summary>
public static class IsometricDwgViewParametersEqualityComparer
{
    public static bool Equals(IIsometricDwgViewParameters? a, IIsometricDwgViewParameters? b)
    {
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null) return false;

        return object.Equals(a.ProjectionTransformationMatrix, b.ProjectionTransformationMatrix)
            && object.Equals(a.HideTraceInternals, b.HideTraceInternals);
    }
}
