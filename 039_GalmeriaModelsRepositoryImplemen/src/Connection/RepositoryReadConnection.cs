/*
 * Gives a caller a read view that holds the repository's read lock for its whole life, plus a
 * fluent builder that queues write actions and applies them together as one repository
 * transaction. Apply lets go of the read lock while the transaction runs and takes it back in
 * finally, so the lock is held again on return even if the transaction fails or throws.
 */
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProvider.TransactionDescriptions;
using Galmeria.ModelsRepository.DataProviderAccess;

namespace Galmeria.ModelsRepository.Implementation.Connection;

/// <summary>
/// A read connection: it holds the repository's read lock from its creation until it is disposed, so
/// no transaction changes what it reads meanwhile. Its transactions run through the repository; the
/// read lock is let go while one runs.
/// </summary>
internal sealed class RepositoryReadConnection : RepositoryReadAccess, IRepositoryTransactionalReadConnection
{
    private readonly IRepositoryReaderWriterLock _rwLock;
    private readonly ConcurrentRepository _repository;
    /// <summary>
    /// Starts at 0 and is swapped to 1 atomically, so a second Dispose call does not release the
    /// lock again.
    /// </summary>
    private int _disposed;

    public RepositoryReadConnection(IRepositoryConnectionDataAccess connectionDataAccess, IRepositoryReaderWriterLock rwLock, ConcurrentRepository repository)
        : base(connectionDataAccess, () => rwLock.HasPendingWriters)
    {
        Guard.ThrowIf.Argument.IsNull(rwLock);
        Guard.ThrowIf.Argument.IsNull(repository);

        _rwLock = rwLock;
        _repository = repository;
        // The lock is entered only after both guards pass, so a null argument throws without a
        // lock being held.
        _rwLock.EnterReadLock();
    }

    /// <summary>
    /// Each read of this property starts a new builder with an empty action list.
    /// </summary>
    public IRepositoryTransactionDo<RepositoryWriteAccess> Transaction => new RepositoryTransaction(this);

    public void Dispose()
    {
        if (Interlocked.Exchange(ref _disposed, 1) == 0)
            _rwLock.ExitReadLock();
    }

    private RepositoryTransactionApplyStatus Apply(IReadOnlyList<Action<RepositoryWriteAccess>> actions, TransactionInfo transactionInfo)
    {
        _rwLock.ExitReadLock();
        try
        {
            // Actions run in the order Do and Then queued them, all on the one access the
            // repository hands over; an empty list still goes through TryExecuteTransaction.
            return _repository.TryExecuteTransaction(access => { foreach (var action in actions) action(access); }, transactionInfo)
                ? RepositoryTransactionApplyStatus.Success
                : RepositoryTransactionApplyStatus.Failed;
        }
        finally
        {
            _rwLock.EnterReadLock();
        }
    }

    /// <summary>
    /// The actions queued by Do and Then, applied together as one transaction.
    /// </summary>
    private sealed class RepositoryTransaction : IRepositoryTransactionDo<RepositoryWriteAccess>, IRepositoryTransactionThen<RepositoryWriteAccess>
    {
        private readonly RepositoryReadConnection _connection;
        private readonly List<Action<RepositoryWriteAccess>> _actions = new();

        public RepositoryTransaction(RepositoryReadConnection connection) => _connection = connection;

        /// <summary>
        /// Do and Then share one path: each appends to the same list and returns this same builder.
        /// </summary>
        public IRepositoryTransactionThen<RepositoryWriteAccess> Do(Action<RepositoryWriteAccess> action) => Then(action);

        public IRepositoryTransactionThen<RepositoryWriteAccess> Then(Action<RepositoryWriteAccess> action)
        {
            Guard.ThrowIf.Argument.IsNull(action);

            _actions.Add(action);
            return this;
        }

        public RepositoryTransactionApplyStatus Apply(TransactionInfo transactionInfo)
        {
            Guard.ThrowIf.Argument.IsNull(transactionInfo);

            // The list is not cleared here, so calling Apply again applies every queued action
            // again.
            return _connection.Apply(_actions, transactionInfo);
        }
    }
}
