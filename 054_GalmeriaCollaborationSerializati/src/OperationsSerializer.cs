using System.Diagnostics.CodeAnalysis;
using Galmeria.Collaboration.Core.Operations;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.ProjectScope;
using Galmeria.DataStream;
using Guard;
using Galmeria.Common.Logging;

namespace Galmeria.Collaboration.Serialization;

/// <summary>
/// Frames each operation as start marker, operation id, operation body, end marker, and picks the
/// per-operation serializer by id when reading and by type when writing.
/// </summary>
[InstancePerRequest(typeof(IDataProviderLifetimeTag))]
internal sealed class OperationsSerializer: IOperationsSerializer
{
    /// <summary>Constructor.</summary>
    /// <param name="operationSerializers">List of serializers for atomic operations.</param>
    /// <exception cref="ArgumentNullException">Parameter <paramref name="operationSerializers"/> is null.</exception>
    public OperationsSerializer(IEnumerable<IAtomicOperationSerializer> operationSerializers)
    {
        ThrowIf.Argument.IsNull(operationSerializers);
        // Materialized once so the sequence is enumerated a single time for both dictionaries;
        // ToDictionary throws if two serializers share an id or a type.
        var serializers = operationSerializers.ToList();
        _operationSerializersById = serializers.ToDictionary(
            serializer => serializer.OperationId,
            serializer => serializer);
        _operationSerializersByType = serializers.ToDictionary(
            serializer => serializer.OperationType,
            serializer => serializer);
    }

    /// <inheritdoc/>
    public Operation DeserializeOperation(IDataStream dataStream)
    {
        ThrowIf.Argument.IsNull(dataStream);
        //Start marker
        var startMagicNumber = dataStream.DeserializeByte();
        // Fails early when the stream is not positioned at the start of an operation.
        if (startMagicNumber != OperationStartMagicNumber)
            throw new ArgumentException($"Data is broken, start byte of operation {startMagicNumber} is invalid");
        //OperationId
        var operationId = dataStream.DeserializeByte();
        // An id with no registered serializer cannot be read, because the length of the body is
        // known only to that serializer.
        if (!_operationSerializersById.TryGetValue(operationId, out var serializer))
            throw new ArgumentOutOfRangeException($"operationId {operationId} is unknown");
        //Operation
        var operation = serializer.DeserializeOperation(dataStream);
        //EndMarker
        var endMagicNumber = dataStream.DeserializeByte();
        // A wrong end byte means the per-operation serializer read too few or too many bytes, so
        // the exception names that serializer.
        if (endMagicNumber != OperationEndMagicNumber)
            throw new ArgumentException($"Deserializer {serializer.GetType()} read incorrect data," +
                                        $"end byte of operation {endMagicNumber} is invalid");
        return operation;
    }

    /// <inheritdoc/>
    public void SerializeOperation(Operation operation, IDataStream dataStream)
    {
        ThrowIf.Argument.IsNull(dataStream);
        ThrowIf.Argument.IsNull(operation);
        var operationType = operation.GetType();
        // Walks up from closed generic types to the first non-generic base type, since serializers
        // are keyed by that type.
        for (; operationType.IsGenericType; operationType = operationType.BaseType!)
        {
        }

        // Throws before anything is written, so an unknown type leaves no partial frame on the
        // stream.
        if (!_operationSerializersByType.TryGetValue(operationType, out var serializer))
            throw new ArgumentOutOfRangeException($"Operation {operationType} is unknown");
        //Start marker
        dataStream.SerializeByte(OperationStartMagicNumber);
        //OperationId
        dataStream.SerializeByte(serializer.OperationId);
        serializer.SerializeOperation(operation, dataStream);
        // End marker
        dataStream.SerializeByte(OperationEndMagicNumber);
    }

    /// <summary>Dictionary of serializers grouped by operation id.</summary>
    private readonly Dictionary<byte, IAtomicOperationSerializer> _operationSerializersById;

    /// <summary>Dictionary of serializers grouped by operation type.</summary>
    private readonly Dictionary<Type, IAtomicOperationSerializer> _operationSerializersByType;

    /// <summary>
    /// Magical byte marking the beginning of the operation package and used during
    /// deserialization. The number is chosen to simplify debugging when viewing
    /// hex dump with a HEX editor.    
    /// </summary>
    private const byte OperationStartMagicNumber = 0xBB;

    /// <summary>
    /// Magical byte marking the end of the operation package and used during
    /// deserialization. The number is chosen to simplify debugging when viewing
    /// hex dump with a HEX editor.
    /// </summary>
    private const byte OperationEndMagicNumber = 0xAB;
}
