/*
 * Decides whether a symbol's cached metadata and preview files are still current.
 */
namespace Galmeria.GraphicSymbol;

public interface IGraphicSymbolCacheValidator
{
    bool IsUpToDate(string graphicSymbolPath, string metaDataFile, string previewFile);
}
