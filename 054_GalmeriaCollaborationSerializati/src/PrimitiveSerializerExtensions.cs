using Galmeria.DataStream;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.DataProvider.Extensions;
using Guard;

namespace Galmeria.Collaboration.Serialization;

/// <summary>
/// Helpers for writing an optional repository object id as a bool presence flag followed by the id.
/// </summary>
internal static class PrimitiveSerializerExtensions
{
    /// <summary>Serializes nullable <see cref="RepositoryObjectId"/> to this data stream.</summary>
    /// <param name="serializer">The data stream the <paramref name="objectId"/> is to be serialized to.</param>
    /// <param name="objectId">An instance of <see cref="RepositoryObjectId"/> to be serialized.
    /// The parameter can be null.
    /// </param>
    /// <exception cref="ArgumentNullException">Parameter <paramref name="serializer"/> is null.</exception>
    internal static void SerializeNullableRepositoryObjectId(
        this IDataStream       serializer,
        RepositoryObjectId? objectId)
    {
        ThrowIf.Argument.IsNull(serializer);
        // A null id is written as the single false flag, with no id bytes after it.
        if (objectId == null)
        {
            serializer.SerializeBool(false);
            return;
        }
        serializer.SerializeBool(true);
        serializer.SerializeRepositoryObjectId(objectId);
    }

    /// <summary>Deserializes nullable <see cref="RepositoryObjectId"/> from this data stream.</summary>
    /// <param name="serializer">The data stream the <see cref="RepositoryObjectId"/> is to be deserialized from.</param>
    /// <returns>Deserialized nullable repository object id.</returns>
    /// <exception cref="ArgumentNullException">Parameter <paramref name="serializer"/> is null.</exception>
    internal static RepositoryObjectId? DeserializeNullableRepositoryObjectId(
        this IDataStream serializer)
    {
        ThrowIf.Argument.IsNull(serializer);
        // Reads the flag first; true means an id follows, false yields null without reading
        // further.
        return serializer.DeserializeBool() 
            ? serializer.DeserializeRepositoryObjectId()
            : null;
    }
}
