/*
 * Gives a graphic symbols folder and a cache folder per original file name.
 */
namespace Galmeria.GraphicSymbol;

public interface IGraphicSymbolsFoldersProvider
{
    string GraphicSymbolsFolder { get; }

    string GetGraphicSymbolsCacheFolder(string originalFileName);
}
