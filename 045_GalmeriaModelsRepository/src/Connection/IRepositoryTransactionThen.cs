/*
 * Continues a transaction chain: each Then takes another action and returns a stage that still
 * offers Apply.
 */
namespace Galmeria.ModelsRepository.Connection;

public interface IRepositoryTransactionThen<out TWriteAccess> : IRepositoryTransaction where TWriteAccess : IRepositoryRollbackAccess, IRepositoryCleanupAccess
{
  IRepositoryTransactionThen<TWriteAccess> Then(Action<TWriteAccess> action);
}
