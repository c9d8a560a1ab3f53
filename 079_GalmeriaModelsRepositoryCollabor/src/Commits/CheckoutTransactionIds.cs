/*
 * Holds two lists of transaction IDs, one to unapply and one to apply, each set once through an
 * init accessor that runs a null guard before storing; a default instance leaves both lists null
 * because the guards run only when a value is set.
 */
using System.Collections.Generic;
using Galmeria.Collaboration.VCS;

namespace Galmeria.ModelsRepository.CollaborationDataProvider.Commits;

internal struct CheckoutTransactionIds
{
    private readonly IReadOnlyList<TransactionId> _transactionIdsToUnapply;
    private readonly IReadOnlyList<TransactionId> _transactionIdsToApply;

    public IReadOnlyList<TransactionId> TransactionIdsToUnapply
    {
        get => _transactionIdsToUnapply;
        init
        {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            _transactionIdsToUnapply = value;
        }
    }

    public IReadOnlyList<TransactionId> TransactionIdsToApply
    {
        get => _transactionIdsToApply;
        init
        {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            _transactionIdsToApply = value;
        }
    }
}
