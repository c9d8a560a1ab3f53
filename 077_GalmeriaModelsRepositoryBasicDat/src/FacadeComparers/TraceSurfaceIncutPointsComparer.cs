using Galmeria.ModelsRepository.BasicData;

namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Two ITraceSurfaceIncutPoints facades are equal when all their properties are.
/// </summary>
public static class TraceSurfaceIncutPointsComparer
{
    public static bool Equals(ITraceSurfaceIncutPoints? a, ITraceSurfaceIncutPoints? b)
    {
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null) return false;

        return object.Equals(a.Points, b.Points);
    }
}
