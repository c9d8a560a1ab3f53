/*
 * Reads and writes a symbol's metadata as a JSON file with Json.NET. A lock serializes the saves
 * and loads made through one instance.
 */
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Newtonsoft.Json;
using System.IO;

namespace Galmeria.GraphicSymbol
{
    [InstancePerRequest(typeof(IApplicationLifetimeTag))]
    internal sealed class GraphicSymbolMetaDataCacheManager : IGraphicSymbolMetaDataCacheManager
    {
        private readonly object _syncRoot = new object();

        public void SaveMetaData(GraphicSymbolMetaData metaData,
                                 string filePath)
        {
            Guard.ThrowIf.Argument.IsNull(filePath, nameof(filePath));
            Guard.ThrowIf.Argument.IsNull(metaData, nameof(metaData));

            lock (_syncRoot)
            {
                // File.CreateText creates or truncates the file. Its folder must already exist,
                // otherwise a DirectoryNotFoundException is thrown.
                using (StreamWriter streamWriter = File.CreateText(filePath))
                {
                    var serializer = new JsonSerializer();
                    serializer.Serialize(streamWriter, metaData);
                }
            }
        }

        public GraphicSymbolMetaData LoadMetaData(string filePath)
        {
            Guard.ThrowIf.Argument.IsNull(filePath, nameof(filePath));

            lock (_syncRoot)
            {
                // A missing file throws FileNotFoundException, which reaches the caller of
                // LoadMetaData.
                using (StreamReader streamReader = File.OpenText(filePath))
                using (var reader = new JsonTextReader(streamReader))
                {
                    var serializer = new JsonSerializer();
                    GraphicSymbolMetaData? metaData = serializer.Deserialize<GraphicSymbolMetaData>(reader);

                    // A file whose JSON is the literal null deserializes to null; the guard turns
                    // that into an exception instead of returning null.
                    Guard.ThrowIf.Variable.IsNull(metaData);

                    return metaData;
                }
            }
        }
    }
}
