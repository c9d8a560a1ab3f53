using Galmeria.Collaboration.Core.Operations;
using Galmeria.DataStream;
using Guard;

namespace Galmeria.Collaboration.Serialization.OperationSerializers;

/// <summary>
/// Base for per-operation serializers; the id must be unique among registered serializers, and
/// OperationType is the type that the operations serializer looks it up by.
/// </summary>
internal abstract class AtomicOperationSerializer<T>: IAtomicOperationSerializer
    where T: Operation
{
    /// <summary>Constructor.</summary>
    /// <param name="operationId">An unique (for each atomic operation) number used to
    /// identify serialized data.
    /// </param>
    protected AtomicOperationSerializer(byte operationId)
    {
        OperationId = operationId;
    }
    
    /// <inheritdoc/>
    public byte OperationId { get; }

    /// <inheritdoc/>
    public Type OperationType => typeof(T);

    /// <inheritdoc/>
    public abstract Operation DeserializeOperation(IDataStream dataStream);

    /// <inheritdoc/>
    /// <exception cref="ArgumentNullException">Parameter <paramref name="operation"/> is null.</exception>
    /// <exception cref="ArgumentNullException">Parameter <paramref name="dataStream"/> is null.</exception>
    public void SerializeOperation(Operation operation, IDataStream dataStream)
    {
        ThrowIf.Argument.IsNull(operation);
        ThrowIf.Argument.IsNull(dataStream);
        // Casts to T after the null checks; an operation of another type throws
        // InvalidCastException here.
        SerializeOperation((T)(object)operation, dataStream);
    }

    /// <summary>Seializes <paramref name="operation"/> to the data stream.</summary>
    /// <param name="operation">Operation to serialize.</param>
    /// <param name="dataStream">A stream to serialize data to.</param>
    /// <exception cref="ArgumentNullException">Parameter <paramref name="dataStream"/> is null.</exception>
    /// <exception cref="ArgumentNullException">Parameter <paramref name="operation"/> is null.</exception>
    protected abstract void SerializeOperation(T operation, IDataStream dataStream);
}
