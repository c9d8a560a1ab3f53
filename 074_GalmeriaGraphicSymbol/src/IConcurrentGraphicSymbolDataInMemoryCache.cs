/*
 * Shared in-memory store of graphic symbol data: lists all entries, looks one up by path, and adds
 * or replaces an entry.
 */
using Galmeria.GraphicSymbol;

using Galmeria.Collections.WriteProtected;

namespace Galmeria.GraphicSymbol;

public interface IConcurrentGraphicSymbolDataInMemoryCache
{
    global::System.Collections.Generic.IReadOnlyList<GraphicSymbolData> Provide();
    
    bool TryGetGraphicSymbolByPath(string path, [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out GraphicSymbolData data);
    
    void AddOrUpdate(GraphicSymbolData data);
}
