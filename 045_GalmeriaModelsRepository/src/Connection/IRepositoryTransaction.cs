/*
 * Applies a transaction described by TransactionInfo and returns an apply status.
 */
using Galmeria.ModelsRepository.DataProvider.TransactionDescriptions;

namespace Galmeria.ModelsRepository.Connection;

public interface IRepositoryTransaction
{
  RepositoryTransactionApplyStatus Apply(TransactionInfo transactionInfo);
}
