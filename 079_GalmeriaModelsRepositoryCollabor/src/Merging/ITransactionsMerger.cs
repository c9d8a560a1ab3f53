using Galmeria.Collaboration.VCS;

namespace Galmeria.ModelsRepository.CollaborationDataProvider.Merging;

/// <summary>
/// Merges two lists of transactions into one stored merge transaction.
/// </summary>
internal interface ITransactionsMerger
{
	TransactionId MergeTransactions(IReadOnlyList<TransactionId> localTransactions, IReadOnlyList<TransactionId> otherTransactions);
}
