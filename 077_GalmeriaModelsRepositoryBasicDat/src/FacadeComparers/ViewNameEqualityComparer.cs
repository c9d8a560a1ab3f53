using Galmeria.ModelsRepository.BasicData;

namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Two IViewName facades are equal when all their properties are.
/// </summary>
public static class ViewNameEqualityComparer
{
    public static bool Equals(IViewName? a, IViewName? b)
    {
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null) return false;

        return object.Equals(a.ViewName, b.ViewName);
    }
}
