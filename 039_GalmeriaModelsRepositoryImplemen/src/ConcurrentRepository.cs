/*
 * Wires one project's repository together. At construction the data provider is created with the
 * temporary common-data provider as its only external source, and a model changes processor is
 * attached to it as an event reactor. Read connections pair a fresh data access with the
 * provider's RwLock. The ordinary, undo/redo and version-control write paths all go through
 * ExecuteUnderWriteLock, which holds the write lock for the whole run, builds the path-specific
 * connection and commits only when a TransactionInfo is supplied. Dispose detaches the reactor,
 * then disposes the provider wrapper, and does this only once.
 */
using Galmeria.Common.Logging;
using Galmeria.Container;
using Galmeria.Core.Container.ProjectScope;
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProvider.TransactionDescriptions;
using Galmeria.ModelsRepository.DataProviderAccess;
using Galmeria.ModelsRepository.Implementation.Connection;
using Galmeria.ModelsRepository.Implementation.Events;

namespace Galmeria.ModelsRepository.Implementation;

/// <summary>
/// The repository of one project: its data provider is opened (or created) in the project's location,
/// with the common data of the temporary repository replayed into it. Reads go through read connections
/// under the provider's read lock; each transaction runs under its write lock and is committed when its
/// action returns, or rolled back when it throws.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentRepository : IConcurrentRepository, IDisposable
{
    private readonly IConcurrentConnectionDataAccessProvider _connectionDataAccessProvider;
    private readonly IIsolatedLifetimeWrapper<IRepositoryDataProvider> _dataProviderWrapper;
    private readonly IModelChangesProcessor _modelChangesProcessor;
    private readonly ILogger _logger;
    /// <summary>
    /// Becomes 1 on the first Dispose call; the Interlocked exchange on it makes any later or
    /// concurrent call return without disposing again.
    /// </summary>
    private int _disposed;

    public ConcurrentRepository(
        ILifetime lifetime,
        IConcurrentConnectionDataAccessProvider connectionDataAccessProvider,
        IConcurrentRepositoryDataProviderCreator dataProviderCreator,
        IFactory<IRepositoryDataProvider, IModelChangesProcessor> modelChangesProcessorFactory,
        IProjectLocation projectLocation,
        IProjectConfiguration projectConfiguration,
        IConcurrentTemporaryRepositoryWithCommonDataProvider temporaryRepositoryWithCommonDataProvider,
        ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(lifetime);
        Guard.ThrowIf.Argument.IsNull(connectionDataAccessProvider);
        Guard.ThrowIf.Argument.IsNull(dataProviderCreator);
        Guard.ThrowIf.Argument.IsNull(modelChangesProcessorFactory);
        Guard.ThrowIf.Argument.IsNull(projectLocation);
        Guard.ThrowIf.Argument.IsNull(projectConfiguration);
        Guard.ThrowIf.Argument.IsNull(temporaryRepositoryWithCommonDataProvider);
        Guard.ThrowIf.Argument.IsNull(logger);

        _connectionDataAccessProvider = connectionDataAccessProvider;
        _logger = logger;
        // The single external provider is the temporary common-data repository. Reading its
        // DataProvider here forces that repository's lazy initialization, so the common data is
        // written before this project's provider is created.
        _dataProviderWrapper = dataProviderCreator.Create(projectLocation, projectConfiguration,
            new IExternalRepositoryDataProvider[] { new ExternalRepositoryDataProvider(temporaryRepositoryWithCommonDataProvider.DataProvider) });
        // The processor is built from DataProvider, which reads _dataProviderWrapper, so the
        // wrapper must be assigned before this line. The same processor instance is registered as
        // a reactor and later removed by Dispose.
        _modelChangesProcessor = modelChangesProcessorFactory.Create(lifetime, DataProvider);
        DataProvider.EventReactorController.AddReactor(_modelChangesProcessor);
    }

    public event EventHandler? RepositoryCorrupted;

    internal IRepositoryDataProvider DataProvider => _dataProviderWrapper.Value;

    /// <summary>
    /// A read connection is the same object as a transactional read connection, returned through
    /// the narrower interface.
    /// </summary>
    public IRepositoryReadConnection ReadConnection(bool enableCaching) => TransactionalConnection(enableCaching);

    /// <summary>
    /// The data access gets a null write access, so any write made through it throws
    /// NoAccessToRepositoryException. The connection is handed the provider's RwLock and this
    /// repository.
    /// </summary>
    public IRepositoryTransactionalReadConnection TransactionalConnection(bool enableCaching)
        => new RepositoryReadConnection(_connectionDataAccessProvider.Create(DataProvider, null, enableCaching), DataProvider.RwLock, this);

    public bool TryExecuteTransaction(Action<RepositoryWriteAccess> transaction, TransactionInfo transactionInfo)
        => TryExecuteTransaction(transaction, transactionInfo, out _);

    public bool TryExecuteTransaction(Action<RepositoryWriteAccess> transaction, TransactionInfo transactionInfo, out int transactionNumber)
    {
        Guard.ThrowIf.Argument.IsNull(transaction);
        Guard.ThrowIf.Argument.IsNull(transactionInfo);

        return ExecuteUnderWriteLock(writeAccess =>
            {
                // Write transactions always enable caching. The same writeAccess is given to both
                // the data access and the TransactionWriteConnection.
                var connectionDataAccess = _connectionDataAccessProvider.Create(DataProvider, writeAccess, true);
                // The read side of a write transaction gets an interruption check that always
                // returns false, so InterruptionRequired is never true inside one.
                var repositoryWriteAccess = new RepositoryWriteAccess(connectionDataAccess, new RepositoryReadAccess(connectionDataAccess, () => false));
                return new TransactionWriteConnection<RepositoryWriteAccess>(repositoryWriteAccess, writeAccess);
            },
            connection => transaction(connection.Access),
            transactionInfo,
            out transactionNumber);
    }

    public bool TryExecuteUndoRedoTransaction(Action<AtomicUndoRedoConnection> atomicTransaction)
    {
        Guard.ThrowIf.Argument.IsNull(atomicTransaction);

        // The null TransactionInfo passed below is what makes ExecuteUnderWriteLock skip
        // CommitTransaction on this path.
        return ExecuteUnderWriteLock(writeAccess => new TransactionWriteConnection<AtomicUndoRedoConnection>(new AtomicUndoRedoConnection(writeAccess), writeAccess),
            connection => atomicTransaction(connection.Access),
            null,
            out _);
    }

    /// <summary>
    /// Version-control reads are built on the provider directly, without a connection data access
    /// and without taking any lock in this method.
    /// </summary>
    public IVCSReadConnection VCSReadConnection() => new VCSReadConnection(DataProvider);

    public bool TryExecuteVCSWriteTransaction(Action<VCSWriteConnection> transaction, TransactionInfo transactionInfo)
    {
        Guard.ThrowIf.Argument.IsNull(transaction);
        Guard.ThrowIf.Argument.IsNull(transactionInfo);

        // The VCS connection takes a fresh read access from the provider alongside the write
        // access, not a connection data access.
        return ExecuteUnderWriteLock(writeAccess => new TransactionWriteConnection<VCSWriteConnection>(new VCSWriteConnection(DataProvider.GetReadAccess(), writeAccess), writeAccess),
            connection => transaction(connection.Access),
            transactionInfo,
            out _);
    }

    public void Dispose()
    {
        if (Interlocked.Exchange(ref _disposed, 1) != 0)
            return;

        // The reactor is removed before the wrapper is disposed, so the processor is not left
        // registered on a disposed provider.
        DataProvider.EventReactorController.RemoveReactor(_modelChangesProcessor);
        _dataProviderWrapper.Dispose();
    }

    /// <summary>
    /// Runs the transaction through <see cref="RepositoryTransactionsExecutor"/> under the write lock and
    /// commits its edits (an undo or redo is applied by itself and has nothing to commit). A failure that
    /// leaves the data provider corrupted is reported through <see cref="RepositoryCorrupted"/>.
    /// </summary>
    private bool ExecuteUnderWriteLock<TConnection>(
        Func<IDataProviderWriteAccess, TransactionWriteConnection<TConnection>> createConnection,
        Action<TransactionWriteConnection<TConnection>> transaction,
        TransactionInfo? transactionInfo,
        out int transactionNumber)
    {
        // The lock is read once, so finally exits the same instance that was entered.
        var rwLock = DataProvider.RwLock;
        rwLock.EnterWriteLock();
        try
        {
            var writeAccess = DataProvider.GetWriteAccess();
            var connection = createConnection(writeAccess);

            // If the executor reports failure, nothing is committed and false reaches the caller;
            // transactionNumber keeps whatever value the executor set.
            if (!RepositoryTransactionsExecutor.TryExecuteTransaction(connection, transaction, DataProvider, _logger, out transactionNumber))
                return false;

            // The ordinary and VCS paths pass a TransactionInfo and are committed here. The
            // undo/redo path passes null and is not.
            if (transactionInfo is not null)
                writeAccess.CommitTransaction(transactionInfo.Value);

            return true;
        }
        catch
        {
            // Corruption is checked only when an exception escapes. The event fires before the
            // exception is rethrown unchanged, and finally still releases the write lock.
            if (DataProvider.IsRepositoryCorrupted())
                RepositoryCorrupted?.Invoke(this, EventArgs.Empty);

            throw;
        }
        finally
        {
            rwLock.ExitWriteLock();
        }
    }
}
