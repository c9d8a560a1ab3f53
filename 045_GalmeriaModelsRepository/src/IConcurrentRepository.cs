using System;
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProvider.TransactionDescriptions;

namespace Galmeria.ModelsRepository
{
    /// <summary>
    /// The repository of one project: read connections, write transactions, undo and redo, and the
    /// version control of <see cref="IConcurrentVCSRepository"/>.
    /// </summary>
    public interface IConcurrentRepository : IConcurrentVCSRepository
    {
        event EventHandler RepositoryCorrupted;

        IRepositoryReadConnection ReadConnection(bool enableCaching);

        IRepositoryTransactionalReadConnection TransactionalConnection(bool enableCaching);

        /// <summary>
        /// Returns false when the transaction cannot be executed, for example on a corrupted
        /// repository.
        /// </summary>
        bool TryExecuteTransaction(Action<RepositoryWriteAccess> transaction, TransactionInfo transactionInfo);

        bool TryExecuteTransaction(Action<RepositoryWriteAccess> transaction, TransactionInfo transactionInfo, out int transactionNumber);

        bool TryExecuteUndoRedoTransaction(Action<AtomicUndoRedoConnection> atomicTransaction);
    }
}
