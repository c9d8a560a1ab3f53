/*
 * Exposes model and program folders, maps a file to its metadata folder, and tells whether a path
 * is a model symbol.
 */
namespace Galmeria.GraphicSymbol;

public interface IGraphicSymbolFolderProvider
{
    string ModelFolder { get; }
    string ProgramFolder { get; }
    
    string GetMetadataFolder(string filePath);

    bool IsModelGraphicSymbol(string path);
}
