using Galmeria.ModelsRepository.BasicData;

namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Two ISpaceSquare facades are equal when all their properties are.
/// </summary>
public static class SpaceSquareEqualityComparer
{
    public static bool Equals(ISpaceSquare? a, ISpaceSquare? b)
    {
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null) return false;

        return object.Equals(a.Transformation, b.Transformation)
            && object.Equals(a.SideLength, b.SideLength);
    }
}
