using Galmeria.ModelsRepository.BasicData;

namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Two IIfcModelAggregatingProduct facades are equal when all their properties are.
/// </summary>
public static class IfcModelAggregatingProductEqualityComparer
{
    public static bool Equals(IIfcModelAggregatingProduct? a, IIfcModelAggregatingProduct? b)
    {
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null) return false;

        return object.Equals(a.MergeAnonymousInstances, b.MergeAnonymousInstances);
    }
}
