/*
 * Result of IRepositoryTransaction.Apply: success, repository busy, or failure.
 */
namespace Galmeria.ModelsRepository.Connection;

public enum RepositoryTransactionApplyStatus
{
  Success,
  RepositoryIsBusy,
  Failed
}
