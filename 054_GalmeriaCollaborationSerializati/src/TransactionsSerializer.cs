/*
 * Writes a Transaction as its id, its operation count, its description, and then each operation
 * through the injected IOperationsSerializer. Deserialize reads that same order back. This class
 * frames the operations only by their count and leaves each operation's own bytes to the
 * operations serializer.
 */
using Galmeria.Collaboration.Core.Operations;
using Galmeria.Collaboration.VCS;
using Galmeria.Collaboration.VCS.Extensions;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.ProjectScope;
using Galmeria.DataStream;
using Guard;
using Galmeria.Common.Logging;

namespace Galmeria.Collaboration.Serialization;

[InstancePerRequest(typeof(IDataProviderLifetimeTag))]
internal sealed class TransactionsSerializer: ITransactionsSerializer
{
    /// <summary>Constructor.</summary>
    /// <param name="operationsSerializer">Serializer of atomic operations.</param>
    public TransactionsSerializer(IOperationsSerializer operationsSerializer)
    {
        ThrowIf.Argument.IsNull(operationsSerializer);
        _operationsSerializer = operationsSerializer;
    }

    /// <inheritdoc/>
    public Transaction Deserialize(IDataStream dataStream)
    {
        ThrowIf.Argument.IsNull(dataStream);
        var transactionId = dataStream.DeserializeTransactionId();
        // The count is read before the description because Serialize writes it there. A negative
        // count is rejected, and zero builds a transaction without reading any operations.
        var numberOfOperations = dataStream.DeserializeInt();
        if (numberOfOperations < 0)
            throw new ArgumentException($"Data is broken, number of operations {numberOfOperations} is invalid");
        var transactionDescription = dataStream.DeserializeTransactionDescription();
        var operations = new List<Operation>();
        for (var i = 0; i < numberOfOperations; i++)
            operations.Add(_operationsSerializer.DeserializeOperation(dataStream));
        return new Transaction(operations, transactionId, transactionDescription);
    }

    /// <inheritdoc/>
    public void Serialize(IDataStream dataStream, Transaction transaction)
    {
        ThrowIf.Argument.IsNull(transaction);
        ThrowIf.Argument.IsNull(dataStream);
        dataStream.SerializeTransactionId(transaction.Id);
        // The count goes out ahead of the description and operations so that Deserialize knows how
        // many operation records follow the description.
        dataStream.SerializeInt(transaction.Operations.Count);
        dataStream.SerializeTransactionDescription(transaction.Description);
        foreach (var operation in transaction.Operations)
            _operationsSerializer.SerializeOperation(operation, dataStream);
    }

    /// <summary>Serializer of atomic operations.</summary>
    private readonly IOperationsSerializer _operationsSerializer;
}
