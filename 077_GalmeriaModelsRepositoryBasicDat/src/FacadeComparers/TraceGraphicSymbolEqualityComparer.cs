using Galmeria.ModelsRepository.BasicData;

namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Two ITraceGraphicSymbol facades are equal when all their properties are.
/// </summary>
public static class TraceGraphicSymbolEqualityComparer
{
    public static bool Equals(ITraceGraphicSymbol? a, ITraceGraphicSymbol? b)
    {
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null) return false;

        return object.Equals(a.LineType, b.LineType)
            && FacadePropertyComparison.SequenceEquals(a.OffsetPoints, b.OffsetPoints);
    }
}
