/*
 * Starts a transaction chain: Do takes an action and returns a stage that can still be applied.
 */
namespace Galmeria.ModelsRepository.Connection;

public interface IRepositoryTransactionDo<out TWriteAccess> : IRepositoryTransaction where TWriteAccess : IRepositoryRollbackAccess, IRepositoryCleanupAccess
{
  IRepositoryTransactionThen<TWriteAccess> Do(Action<TWriteAccess> action);
}
