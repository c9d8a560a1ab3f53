using Galmeria.Collaboration.VCS;
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Collections.WriteProtected.Constant.Set;

namespace Galmeria.ModelsRepository.CollaborationDataProvider.TransactionsProvider;

/// <summary>
/// The stored transactions of the project by id.
/// </summary>
internal interface ITransactionsProvider
{
    Transaction GetTransaction(TransactionId id);
}

/// <summary>
/// Stored transactions that can be added and removed.
/// </summary>
internal interface IEditableTransactionsProvider : ITransactionsProvider
{
    void AddTransaction(Transaction transaction);

    void AddAbsentTransactions(ConstantList<Transaction> transactions);

    void RemoveTransactions(ConstantSet<TransactionId> transactionIds);
}
