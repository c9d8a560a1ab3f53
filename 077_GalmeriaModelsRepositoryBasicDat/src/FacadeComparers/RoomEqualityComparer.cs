using Galmeria.ModelsRepository.BasicData;

namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Two IRoom facades are equal when all their properties are.
/// </summary>
public static class RoomEqualityComparer
{
    public static bool Equals(IRoom? a, IRoom? b)
    {
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null) return false;

        return object.Equals(a.Number, b.Number)
            && object.Equals(a.Name, b.Name)
            && object.Equals(a.Height, b.Height)
            && FacadePropertyComparison.SequenceEquals(a.ReferencePoints, b.ReferencePoints);
    }
}
