/*
 * Immutable event payload carrying the path of a removed graphic symbol; a null path is rejected.
 */
namespace Galmeria.GraphicSymbol.EventArgs;

public sealed class GraphicSymbolRemovedEventArgs : global::System.EventArgs
{
    public GraphicSymbolRemovedEventArgs(string path)
    {
        Guard.ThrowIf.Argument.IsNull(path);

        Path = path;
    }
    
    public string Path { get; }
}
