/*
 * Carries a graphic symbol's data along with the values given as its old hierarchy and old path,
 * for handlers of an in-memory cache change.
 */
using Galmeria.GraphicSymbol;

namespace Galmeria.GraphicSymbol.EventArgs;

public sealed class GraphicSymbolDataInMemoryCacheChangedEventArgs : global::System.EventArgs
{
    public GraphicSymbolDataInMemoryCacheChangedEventArgs(GraphicSymbolData data, string oldHierarchy, string oldPath)
    {
        Data = data;
        OldHierarchy = oldHierarchy;
        OldPath = oldPath;
    }
    
    public GraphicSymbolData Data { get; }
    public string OldHierarchy { get; }
    public string OldPath { get; }
}
