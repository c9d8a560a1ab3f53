using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProviderAccess;

namespace Galmeria.ModelsRepository.Implementation.Connection;

/// <summary>
/// What <see cref="RepositoryTransactionsExecutor"/> runs a transaction on: the access handed to the
/// transaction's action, and the rollback of the data provider's pending edits. The data provider's
/// own Cleanup discards every local change, so the cleanup step here leaves the edits to be committed
/// by the repository once the transaction has run.
/// </summary>
internal readonly struct TransactionWriteConnection<TAccess> : IRepositoryRollbackAccess, IRepositoryCleanupAccess
{
    private readonly IDataProviderWriteAccess _writeAccess;

    public TransactionWriteConnection(TAccess access, IDataProviderWriteAccess writeAccess)
    {
        Guard.ThrowIf.Argument.IsNull(writeAccess);

        Access = access;
        _writeAccess = writeAccess;
    }

    public TAccess Access { get; }

    public void Rollback() => _writeAccess.Rollback();

    public void Cleanup()
    {
    }
}
