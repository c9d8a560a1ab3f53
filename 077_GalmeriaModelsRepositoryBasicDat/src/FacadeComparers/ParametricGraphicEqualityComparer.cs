using Galmeria.ModelsRepository.BasicData;

namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Two IParametricGraphic facades are equal when all their properties are.
/// </summary>
public static class ParametricGraphicEqualityComparer
{
    public static bool Equals(IParametricGraphic? a, IParametricGraphic? b)
    {
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null) return false;

        return FacadePropertyComparison.SequenceEquals(a.Data, b.Data)
            && object.Equals(a.Color, b.Color)
            && object.Equals(a.ParametricGraphicState, b.ParametricGraphicState);
    }
}
