using Galmeria.Collaboration.Core.Operations;
using Galmeria.Collaboration.Core.Result;
using Galmeria.Collaboration.Core.State;
using Galmeria.Collaboration.VCS;
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Collections.WriteProtected.ReadOnly.List;
using Galmeria.ModelsRepository.CollaborationDataProvider.TransactionsProvider;
using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.ModelsRepository.CollaborationDataProvider.WorkingCopy;

/// <summary>
/// The uncommitted transactions of the working copy: the applied ones (undo stack) and the undone ones (redo stack).
/// The applied ones from <see cref="_lowestTransactionsCount"/> on are not saved in the local changes yet.
/// </summary>
internal sealed class RepositoryWorkingCopy
{
    private readonly IEditableTransactionsProvider _transactionsProvider;
    private readonly IModelsRepository _modelsRepository;
    private readonly List<Transaction> _appliedTransactions = new();
    private readonly Stack<Transaction> _unappliedTransactions = new();
    private int _lowestTransactionsCount;

    public RepositoryWorkingCopy(IEditableTransactionsProvider transactionsProvider, IModelsRepository modelsRepository,
        ReadOnlyList<TransactionId> localChanges)
    {
        Guard.ThrowIf.Argument.IsNull(transactionsProvider);
        Guard.ThrowIf.Argument.IsNull(modelsRepository);

        _transactionsProvider = transactionsProvider;
        _modelsRepository = modelsRepository;

        // The saved local changes are replayed on top of the checked out commit.
        foreach (var transactionId in localChanges)
        {
            var transaction = _transactionsProvider.GetTransaction(transactionId);
            transaction.Apply(_modelsRepository);
            _appliedTransactions.Add(transaction);
        }

        _lowestTransactionsCount = _appliedTransactions.Count;
    }

    /// <summary>
    /// The model state the transactions are applied to.
    /// </summary>
    public IRepositoryState RepositoryState => _modelsRepository.RepositoryState;

    /// <summary>
    /// Applies one operation of a transaction being made.
    /// </summary>
    public OperationResult ApplyOperation(Operation operation) => _modelsRepository.ApplyOperation(operation);

    public int AppliedTransactionsCount => _appliedTransactions.Count;

    public int UnappliedTransactionsCount => _unappliedTransactions.Count;

    public IReadOnlyList<Transaction> GetAppliedTransactions() => _appliedTransactions;

    /// <summary>
    /// Adds a transaction already applied to the model; the undone ones can no longer be redone.
    /// </summary>
    public void AddAppliedTransaction(Transaction transaction)
    {
        Guard.ThrowIf.Argument.IsNull(transaction);
        _appliedTransactions.Add(transaction);
        _unappliedTransactions.Clear();
    }

    public List<ChangeDescription> Undo()
    {
        if (_appliedTransactions.Count == 0)
            throw new InvalidOperationException("There is no transaction to undo");

        var transaction = _appliedTransactions[^1];
        _appliedTransactions.RemoveAt(_appliedTransactions.Count - 1);
        _lowestTransactionsCount = Math.Min(_lowestTransactionsCount, _appliedTransactions.Count);
        var changes = transaction.Unapply();
        _unappliedTransactions.Push(transaction);
        return changes;
    }

    public List<ChangeDescription> Redo()
    {
        if (_unappliedTransactions.Count == 0)
            throw new InvalidOperationException("There is no transaction to redo");

        var transaction = _unappliedTransactions.Pop();
        var changes = transaction.Apply(_modelsRepository);
        _appliedTransactions.Add(transaction);
        return changes;
    }

    /// <summary>
    /// Stores the unsaved applied transactions and forgets the undone ones.
    /// </summary>
    public FlushUnsavedTransactionsResult FlushUnsavedTransactions()
    {
        var unsavedTransactions = _appliedTransactions.Skip(_lowestTransactionsCount).ToList();
        _transactionsProvider.AddAbsentTransactions(unsavedTransactions.ToConstantList());
        var result = new FlushUnsavedTransactionsResult(_lowestTransactionsCount, unsavedTransactions.Select(t => t.Id).ToList());
        _unappliedTransactions.Clear();
        _lowestTransactionsCount = _appliedTransactions.Count;
        return result;
    }

    /// <summary>
    /// Stores and hands over every applied transaction (they stay applied to the model) and forgets the undone ones.
    /// </summary>
    public IReadOnlyList<Transaction> EjectAllTransactions()
    {
        _transactionsProvider.AddAbsentTransactions(_appliedTransactions.ToConstantList());
        var transactions = _appliedTransactions.ToList();
        _appliedTransactions.Clear();
        _unappliedTransactions.Clear();
        _lowestTransactionsCount = 0;
        return transactions;
    }
}

/// <summary>
/// How many saved local changes stay, and the ids to append after them.
/// </summary>
internal readonly record struct FlushUnsavedTransactionsResult(int LowestTransactionsCount, IReadOnlyCollection<TransactionId> UnsavedTransactions);
