/*
 * Looks up a file's symbol data, which may be null when the lookup returns false.
 */
using System.Diagnostics.CodeAnalysis;

namespace Galmeria.GraphicSymbol;

public interface IGraphicSymbolGlobalFileCache
{
    bool TryProvide(string file, [MaybeNullWhen(false)] out GraphicSymbolData data);
}
