/*
 * Adds id checks on top of the transactions file. GetTransaction throws KeyNotFoundException for
 * an unknown id, and AddTransaction refuses an id that is already stored. AddAbsentTransactions
 * instead skips known and repeated ids without error. Every call reads the Transactions
 * dictionary, which is rebuilt only after the file's list has changed.
 */
using Galmeria.Collaboration.VCS;
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Collections.WriteProtected.Constant.Set;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.ProjectScope;

namespace Galmeria.ModelsRepository.CollaborationDataProvider.TransactionsProvider;

[InstancePerMatchingLifetimeScope(typeof(IDataProviderLifetimeTag))]
internal sealed class TransactionsProvider : IEditableTransactionsProvider
{
    private readonly ITransactionsProjectDataProvider _transactionsProjectDataProvider;

    public TransactionsProvider(ITransactionsProjectDataProvider transactionsProjectDataProvider)
    {
        Guard.ThrowIf.Argument.IsNull(transactionsProjectDataProvider);
        _transactionsProjectDataProvider = transactionsProjectDataProvider;
    }

    public Transaction GetTransaction(TransactionId id)
    {
        Guard.ThrowIf.Argument.IsNull(id);
        if (!_transactionsProjectDataProvider.Transactions.TryGetValue(id, out var transaction))
            throw new KeyNotFoundException($"Transaction {id} is not found");

        return transaction;
    }

    public void AddTransaction(Transaction transaction)
    {
        Guard.ThrowIf.Argument.IsNull(transaction);
        // Checked before writing, so a rejected transaction leaves the file untouched.
        if (_transactionsProjectDataProvider.Transactions.ContainsKey(transaction.Id))
            throw new InvalidOperationException($"Transaction {transaction.Id} already exists");

        _transactionsProjectDataProvider.AddTransactions(new[] { transaction });
    }

    public void AddAbsentTransactions(ConstantList<Transaction> transactions)
    {
        var known = _transactionsProjectDataProvider.Transactions;
        // Skips ids already stored and keeps only the first of repeated ids. For example, [A, B,
        // B, C] with A stored gives [B, C].
        var absent = transactions.AsEnumerable().Where(t => !known.ContainsKey(t.Id)).DistinctBy(t => t.Id).ToList();
        // When nothing is new, the file is not written and Version does not change.
        if (absent.Count > 0)
            _transactionsProjectDataProvider.AddTransactions(absent);
    }

    public void RemoveTransactions(ConstantSet<TransactionId> transactionIds)
    {
        // Copied into a HashSet so each per-transaction membership test during the rewrite is a
        // hash lookup.
        _transactionsProjectDataProvider.RemoveTransactions(transactionIds.AsEnumerable().ToHashSet());
    }
}
