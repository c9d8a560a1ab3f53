/*
 * Writes graphic symbol metadata to a file path and reads it back.
 */
namespace Galmeria.GraphicSymbol;

public interface IGraphicSymbolMetaDataCacheManager
{
    void SaveMetaData(GraphicSymbolMetaData metaData, string filePath);
    GraphicSymbolMetaData LoadMetaData(string filePath);
}
