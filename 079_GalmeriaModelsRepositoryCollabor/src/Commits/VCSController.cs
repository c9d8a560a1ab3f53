/*
 * Builds the commit graph operations on top of the commits provider. Checkout and TryMerge both
 * start from GetPathFromCommonAncestor, whose left path leads to the first commit and whose right
 * path leads to the second. Commit and TryMerge append a new commit, and Strip removes stored
 * ones.
 */
using System.Diagnostics.CodeAnalysis;
using Galmeria.Collaboration.VCS;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.ProjectScope;
using Galmeria.ModelsRepository.CollaborationDataProvider.Merging;

namespace Galmeria.ModelsRepository.CollaborationDataProvider.Commits;

[InstancePerMatchingLifetimeScope(typeof(IDataProviderLifetimeTag))]
internal sealed class VCSController : IVCSController
{
    private readonly IEditableCommitsProvider _commitsProvider;
    private readonly ITransactionsMerger _transactionsMerger;

    public VCSController(IEditableCommitsProvider commitsProvider, ITransactionsMerger transactionsMerger)
    {
        Guard.ThrowIf.Argument.IsNull(transactionsMerger);
        Guard.ThrowIf.Argument.IsNull(commitsProvider);

        _commitsProvider = commitsProvider;
        _transactionsMerger = transactionsMerger;
    }

    public CheckoutTransactionIds Checkout(CommitId sourceCommitId, CommitId targetCommitId)
    {
        Guard.ThrowIf.Argument.IsNull(sourceCommitId);
        Guard.ThrowIf.Argument.IsNull(targetCommitId);

        // Both paths start after the common ancestor, oldest commit first.
        var paths = _commitsProvider.GetPathFromCommonAncestor(sourceCommitId, targetCommitId);
        // Undo runs newest commit first and, inside each commit, last transaction first; redo runs
        // in stored order. Left [L1(t1,t2), L2(t3)] and right [R1(t4), R2(t5,t6)] give unapply t3,
        // t2, t1 and apply t4, t5, t6.
        return new CheckoutTransactionIds
        {
            TransactionIdsToUnapply = paths.LeftPath.Reverse().SelectMany(c => c.TransactionsIds.Reverse()).ToList(),
            TransactionIdsToApply = paths.RightPath.SelectMany(c => c.TransactionsIds).ToList()
        };
    }

    public CommitId Commit(string message, IEnumerable<TransactionId> transactionIds, CommitId parentId, BranchId branchId)
    {
        Guard.ThrowIf.Argument.IsNull(message);
        Guard.ThrowIf.Argument.IsNull(transactionIds);
        Guard.ThrowIf.Argument.IsNull(parentId);
        Guard.ThrowIf.Argument.IsNull(branchId);

        // ToList reads the transaction ids into a list at commit time. The new commit has a single
        // parent.
        var commit = new Commit(new CommitId(), parentId, branchId, transactionIds.ToList(), message);
        _commitsProvider.AddCommit(commit);
        return commit.Id;
    }

    public void Strip(IReadOnlyCollection<CommitId> commitIds)
    {
        Guard.ThrowIf.Argument.IsNull(commitIds);
        // Only the listed commits are removed; their descendants are not looked up here.
        _commitsProvider.RemoveCommits(commitIds);
    }

    public bool TryMerge(CommitId currentCommitId, CommitId otherCommitId, [MaybeNullWhen(false)] out CommitId mergeCommitId)
    {
        Guard.ThrowIf.Argument.IsNull(currentCommitId);
        Guard.ThrowIf.Argument.IsNull(otherCommitId);

        var paths = _commitsProvider.GetPathFromCommonAncestor(currentCommitId, otherCommitId);
        // Nothing to merge when the other commit is already among the ancestors of the current one.
        if (paths.RightPath.Count == 0)
        {
            mergeCommitId = null;
            return false;
        }

        // The transactions of both sides since the common ancestor are merged into one
        // transaction, which becomes the only transaction of the merge commit.
        var mergeTransactionId = _transactionsMerger.MergeTransactions(
            paths.LeftPath.SelectMany(c => c.TransactionsIds).ToList(),
            paths.RightPath.SelectMany(c => c.TransactionsIds).ToList());
        var current = _commitsProvider.GetCommit(currentCommitId);
        // The merge commit stays on the current commit's branch, with the current commit as first
        // parent and the other commit as second parent. GetCommit throws KeyNotFoundException if
        // the current id is unknown.
        var mergeCommit = new Commit(new CommitId(), currentCommitId, current.BranchId, new[] { mergeTransactionId },
            $"Merge {otherCommitId}", otherCommitId);
        _commitsProvider.AddCommit(mergeCommit);
        mergeCommitId = mergeCommit.Id;
        return true;
    }
}
