using System.Diagnostics.CodeAnalysis;
using Galmeria.Collaboration.Core.Operations;
using Galmeria.Core.Container.ProjectScope;
using Galmeria.DataStream;

namespace Galmeria.Collaboration.Serialization;

/// <summary>Serializer / deserializer of <see cref="Operation"/>.</summary>
public interface IOperationsSerializer : IService<IDataProviderLifetimeTag>
{
    /// <summary>Certain part of this is deserialized from the dataStream.</summary>
    /// <param name="dataStream">The data stream the <see cref="Operation"/> is being deserialized from.</param>
    /// <returns>Deserialized instance.</returns>
    /// <exception cref="ArgumentNullException">Parameter <paramref name="dataStream"/> is null.</exception>
    Operation DeserializeOperation(IDataStream dataStream);
    /// <summary>Serializes this to the dataStream.</summary>
    /// <param name="operation">Operation to serialize.</param>
    /// <param name="dataStream">Data stream to serialize to.</param>
    /// <exception cref="ArgumentNullException">Parameter <paramref name="dataStream"/> is null.</exception>
    /// <exception cref="ArgumentOutOfRangeException">
    /// Serializer for this type is not registered in container.
    /// </exception>
    void SerializeOperation(Operation operation, IDataStream dataStream);
}
