using Galmeria.ModelsRepository.BasicData;

namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Two IClassification facades are equal when all their properties are.
/// </summary>
public static class ClassificationEqualityComparer
{
    public static bool Equals(IClassification? a, IClassification? b)
    {
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null) return false;

        return object.Equals(a.Classification, b.Classification)
            && object.Equals(a.Discipline, b.Discipline);
    }
}
