using Galmeria.Core.Container.ProjectScope;
using Galmeria.DataStream;

namespace Galmeria.Collaboration.Serialization;

/// <summary>Defines service serializer for <typeparamref name="T"/>.</summary>
/// <typeparam name="T">type of data to serialize.</typeparam>
public interface ISerializer<T>: IService<IDataProviderLifetimeTag>
{
    /// <summary>Seializes <paramref name="data"/> to the data stream.</summary>
    /// <param name="dataStream">A stream to serialize data to.</param>
    /// <param name="data">Data to serialize.</param>
    /// <exception cref="ArgumentNullException">Parameter <paramref name="dataStream"/> is null.</exception>
    /// <exception cref="ArgumentNullException">Parameter <paramref name="data"/> is null.</exception>
    void Serialize(IDataStream dataStream, T data);

    /// <summary>Deserializes data from the data stream.</summary>
    /// <param name="dataStream">A stream data is deserialized from.</param>
    /// <returns>Deserialized data.</returns>
    /// <exception cref="ArgumentNullException">Parameter <paramref name="dataStream"/> is null.</exception>
    T Deserialize(IDataStream dataStream);
}
