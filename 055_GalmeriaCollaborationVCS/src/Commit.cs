using System.Collections.Generic;
using System.Linq;

namespace Galmeria.Collaboration.VCS;

/// <summary>
/// Is an immutable object that represents a number of changes associated with the parent <see cref="Commit" />, and a message that describes all the <see cref="Transaction" />s
/// included in the commit. If all the transactions in the commit are committed to the repo, and the <see cref="ParentId" /> field points to an empty commit, then we get the description
/// of the project at the time of the commit. Merge commits have the ids of the commits they are merging in the <see cref="ParentId" /> and <see cref="SecondParentId" />
/// properties. If this is not a merge commit, then the <see cref="SecondParentId" /> field will be <c>null</c>.
/// </summary>
public sealed class Commit
{
    public Commit(CommitId id, CommitId parentId, BranchId branchId, IEnumerable<TransactionId> transactionsIds, string message, CommitId? secondParentId = null)
    {
        // Every argument except the second parent is required; a null second parent marks an
        // ordinary, non-merge commit.
        Guard.ThrowIf.Argument.IsNull(id, nameof(id));
        Guard.ThrowIf.Argument.IsNull(parentId, nameof(parentId));
        Guard.ThrowIf.Argument.IsNull(branchId, nameof(branchId));
        Guard.ThrowIf.Argument.IsNull(transactionsIds, nameof(transactionsIds));
        Guard.ThrowIf.Argument.IsNull(message, nameof(message));

        Id = id;
        ParentId = parentId;
        Message = message;
        // Copied into a new list so later changes to the caller's sequence do not reach the
        // commit; duplicates and order are kept.
        TransactionsIds = transactionsIds.ToList();
        SecondParentId = secondParentId;
        BranchId = branchId;
    }

    public CommitId Id { get; }

    public CommitId ParentId { get; }
    
    public CommitId? SecondParentId { get; }

    public BranchId BranchId { get; }

    public string Message { get; }

    public IReadOnlyCollection<TransactionId> TransactionsIds { get; }

    public override string ToString()
    {
        // The text comes from the localized resource and shows the transaction count rather than
        // the transaction identifiers.
        return Resources.Strings.CommitToString(Id, TransactionsIds.Count, Message, ParentId);
    }
}
