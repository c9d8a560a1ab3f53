/*
 * Immutable event payload naming a document and a metadata folder, with value equality so
 * instances holding the same two strings compare and hash alike.
 */
namespace Galmeria.GraphicSymbol.EventArgs;

public sealed class GraphicSymbolMetaDataMissingEventArgs : global::System.EventArgs, global::System.IEquatable<GraphicSymbolMetaDataMissingEventArgs>
{
    public GraphicSymbolMetaDataMissingEventArgs(string documentPath, string metaDataFolder)
    {
        Guard.ThrowIf.Argument.IsNull(documentPath);
        Guard.ThrowIf.Argument.IsNull(metaDataFolder);
        
        DocumentPath = documentPath;
        MetaDataFolder = metaDataFolder;
    }

    public string DocumentPath { get; }
    public string MetaDataFolder { get; }

    public bool Equals(GraphicSymbolMetaDataMissingEventArgs? other)
    {
        if(other is null)
        {
            return false;
        }

        if(ReferenceEquals(this, other))
        {
            return true;
        }

        // Both strings are compared ordinally, so paths that differ only in letter case are not
        // equal.
        return string.Equals(DocumentPath, other.DocumentPath, global::System.StringComparison.Ordinal) && 
               string.Equals(MetaDataFolder, other.MetaDataFolder, global::System.StringComparison.Ordinal);
    }

    public override bool Equals(object? obj)
    {
        if(ReferenceEquals(this, obj))
        {
            return true;
        }

        // Null or any other type yields false before the typed overload runs.
        if(obj is not GraphicSymbolMetaDataMissingEventArgs item)
        {
            return false;
        }

        return Equals(item);
    }

    public override int GetHashCode()
    {
        // Scaling the document hash by 397 before the XOR makes swapped values less likely to
        // collide, and the constructor's null checks keep both calls off null.
        return (DocumentPath.GetHashCode(global::System.StringComparison.Ordinal) * 397) ^ MetaDataFolder.GetHashCode(global::System.StringComparison.Ordinal);
    }
}
