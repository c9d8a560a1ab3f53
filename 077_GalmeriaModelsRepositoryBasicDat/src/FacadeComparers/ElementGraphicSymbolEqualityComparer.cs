/*
 * Matches two graphic-symbol facades after the identity and null checks, comparing the hidden
 * object id, the symbol, the resize-to-fit value and the resize mode, and stopping at the first
 * pair that differs.
 */
using Galmeria.ModelsRepository.BasicData;

namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Two IElementGraphicSymbol facades are equal when all their properties are.
/// </summary>
public static class ElementGraphicSymbolEqualityComparer
{
    public static bool Equals(IElementGraphicSymbol? a, IElementGraphicSymbol? b)
    {
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null) return false;

        return object.Equals(a.HiddenObjectId, b.HiddenObjectId)
            && object.Equals(a.GraphicSymbol, b.GraphicSymbol)
            && object.Equals(a.ResizeToFit, b.ResizeToFit)
            && object.Equals(a.ResizeMode, b.ResizeMode);
    }
}
