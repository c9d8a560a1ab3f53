using Galmeria.ModelsRepository.BasicData;

namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Two ISystem facades are equal when all their properties are.
/// </summary>
public static class SystemEqualityComparer
{
    public static bool Equals(ISystem? a, ISystem? b)
    {
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null) return false;

        return object.Equals(a.Name, b.Name)
            && object.Equals(a.HighlightColor, b.HighlightColor);
    }
}
