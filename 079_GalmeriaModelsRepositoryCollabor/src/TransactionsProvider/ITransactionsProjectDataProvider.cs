/*
 * Declares the stored transactions: a lookup by id, appending transactions, and removing
 * transactions by id.
 */
using Galmeria.Core.Container.ProjectScope;
using Galmeria.Collaboration.VCS;

namespace Galmeria.ModelsRepository.CollaborationDataProvider.TransactionsProvider;

/// <summary>
/// The file of stored transactions.
/// </summary>
internal interface ITransactionsProjectDataProvider : IProjectDataProvider
{
    IReadOnlyDictionary<TransactionId, Transaction> Transactions { get; }

    void AddTransactions(IReadOnlyCollection<Transaction> transactions);

    void RemoveTransactions(IReadOnlyCollection<TransactionId> transactionIds);
}
