/*
 * Immutable event payload naming the document whose metadata cache entry was updated; the
 * constructor rejects a null path.
 */
namespace Galmeria.GraphicSymbol.EventArgs;

public sealed class GraphicSymbolMetaDataCacheEntryUpdatedEventArgs : global::System.EventArgs
{
    public GraphicSymbolMetaDataCacheEntryUpdatedEventArgs(string documentPath)
    {
        Guard.ThrowIf.Argument.IsNull(documentPath);

        DocumentPath = documentPath;
    }
    
    public string DocumentPath { get; }
}
