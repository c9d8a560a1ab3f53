using System.Diagnostics.CodeAnalysis;
using Galmeria.Collaboration.VCS;

namespace Galmeria.ModelsRepository.CollaborationDataProvider.Commits;

/// <summary>
/// The commit graph operations of the working copy.
/// </summary>
internal interface IVCSController
{
    /// <summary>
    /// The transactions to unapply (newest first) and to apply (oldest first) to move from one commit to another.
    /// </summary>
    CheckoutTransactionIds Checkout(CommitId sourceCommitId, CommitId targetCommitId);

    CommitId Commit(string message, IEnumerable<TransactionId> transactionIds, CommitId parentId, BranchId branchId);

    void Strip(IReadOnlyCollection<CommitId> commitIds);

    bool TryMerge(CommitId currentCommitId, CommitId otherCommitId, [MaybeNullWhen(false)] out CommitId mergeCommitId);
}
