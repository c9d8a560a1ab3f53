using Galmeria.ModelsRepository.BasicData;

namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Two IDwgViewParameters facades are equal when all their properties are.
/// </summary>
public static class DwgViewParametersEqualityComparer
{
    public static bool Equals(IDwgViewParameters? a, IDwgViewParameters? b)
    {
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null) return false;

        return object.Equals(a.ViewScale, b.ViewScale)
            && object.Equals(a.DwgFileName, b.DwgFileName)
            && object.Equals(a.DocumentScale, b.DocumentScale);
    }
}
