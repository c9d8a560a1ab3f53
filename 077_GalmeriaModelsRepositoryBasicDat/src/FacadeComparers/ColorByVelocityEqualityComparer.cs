using Galmeria.ModelsRepository.BasicData;

namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Two IColorByVelocity facades are equal when all their properties are.
/// </summary>
public static class ColorByVelocityEqualityComparer
{
    public static bool Equals(IColorByVelocity? a, IColorByVelocity? b)
    {
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null) return false;

        return object.Equals(a.Color, b.Color);
    }
}
