/*
 * Stores transactions in the "transactions" file through the list base class and exposes them as a
 * dictionary by id. The dictionary is rebuilt from Items only when the base Version differs from
 * the one it was last built at. Repeated reads between changes therefore return the same
 * transaction objects.
 */
using Galmeria.Collaboration.Serialization;
using Galmeria.Collaboration.VCS;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.ProjectScope;
using Galmeria.DataStream;

namespace Galmeria.ModelsRepository.CollaborationDataProvider.TransactionsProvider;

/// <summary>
/// Keeps every read or added transaction object, so that the one applied to the model is the one unapplied later.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IDataProviderLifetimeTag))]
internal sealed class TransactionsProjectDataProvider : SerializedListProjectDataProvider<Transaction>, ITransactionsProjectDataProvider
{
    private readonly Dictionary<TransactionId, Transaction> _transactions = new();
    /// <summary>
    /// Version starts at 0 and only grows, so -1 makes the first read of Transactions build the
    /// dictionary.
    /// </summary>
    private int _transactionsVersion = -1;

    public TransactionsProjectDataProvider(IProjectConfiguration projectConfiguration, IConcurrentSeekableBinaryDataStreamFactory dataStreamFactory,
        ITransactionsSerializer transactionsSerializer)
        : base(projectConfiguration, dataStreamFactory, transactionsSerializer, "transactions")
    {
    }

    public IReadOnlyDictionary<TransactionId, Transaction> Transactions
    {
        get
        {
            if (_transactionsVersion != Version)
            {
                _transactionsVersion = Version;
                _transactions.Clear();
                foreach (var transaction in Items)
                {
                    // Dictionary.Add throws if two stored items share an id.
                    _transactions.Add(transaction.Id, transaction);
                }
            }

            return _transactions;
        }
    }

    public void AddTransactions(IReadOnlyCollection<Transaction> transactions) => AddItems(transactions);

    public void RemoveTransactions(IReadOnlyCollection<TransactionId> transactionIds)
    {
        Guard.ThrowIf.Argument.IsNull(transactionIds);
        // Keeps the transactions whose id is not in the collection. Contains is called once per
        // stored transaction, which is why TransactionsProvider passes a HashSet.
        RewriteItems(transaction => !transactionIds.Contains(transaction.Id));
    }
}
