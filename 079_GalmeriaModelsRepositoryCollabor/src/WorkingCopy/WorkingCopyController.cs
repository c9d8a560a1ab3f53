/*
 * Keeps an in-memory model repository in step with a version-control history. On construction it
 * replays the applied transactions of each external repository. It then checks out the stored
 * current commit starting from the empty commit, and wraps pending edits in a
 * RepositoryWorkingCopy. Commit, checkout, strip and merge move transactions between that working
 * copy, the VCS controller and the transaction store, and record the new position through the
 * project data provider. Push, pull and configuration calls are forwarded to the remote server
 * controller, and most mutating calls end by publishing a VCS-changed event.
 */
using System.Diagnostics.CodeAnalysis;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.ProjectScope;
using Galmeria.Collaboration.Core.State;
using Galmeria.Collaboration.Serialization;
using Galmeria.Collaboration.VCS;
using Galmeria.Collaboration.VCS.Utils.Commits;
using Galmeria.CollaborationClient;
using Galmeria.ModelsRepository.CollaborationDataProvider.BranchesProvider;
using Galmeria.ModelsRepository.CollaborationDataProvider.Commits;
using Galmeria.ModelsRepository.CollaborationDataProvider.LocalChangesProvider;
using Galmeria.ModelsRepository.CollaborationDataProvider.RemoteServer;
using Galmeria.ModelsRepository.CollaborationDataProvider.TransactionsProvider;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.DataProviderAccess;
using Galmeria.Collections.Enumerators;
using Galmeria.Collections.WriteProtected.Constant.Set;
using Galmeria.Collections.WriteProtected.ReadOnly.Set;
using Operation = Galmeria.Collaboration.Core.Operations.Operation;

namespace Galmeria.ModelsRepository.CollaborationDataProvider.WorkingCopy;

[InstancePerMatchingLifetimeScope(typeof(IDataProviderLifetimeTag))]
internal sealed class WorkingCopyController : IWorkingCopyController
{
    private readonly IVCSController _vcsController;
    private readonly IRemoteServerController _serverController;
    private readonly IEditableTransactionsProvider _transactionsProvider;
    private readonly IEditableLocalChangesProvider _localChangesProvider;
    private readonly IWorkingCopyProjectDataProvider _workingCopyProjectDataProvider;
    private readonly IModelsRepository _modelsRepository;
    private readonly IRepositoryEventPublisher _eventPublisher;
    private readonly ICommitsProvider _commitsProvider;
    private readonly IEditableBranchesProvider _editableBranchesProvider;

    public WorkingCopyController(IWorkingCopyProjectDataProvider workingCopyProjectDataProvider, IVCSController vcsController,
        IRemoteServerController serverController, IEditableLocalChangesProvider localChangesProvider,
        IEditableTransactionsProvider transactionsProvider, IModelsRepository repository, IRepositoryEventPublisher eventPublisher,
        ICommitsProvider commitsProvider, IEditableBranchesProvider branchesProvider,
        IReadOnlyList<IExternalRepositoryDataProvider> externalRepositories)
    {
        Guard.ThrowIf.Argument.IsNull(externalRepositories);
        Guard.ThrowIf.Argument.IsNull(serverController);
        Guard.ThrowIf.Argument.IsNull(branchesProvider);
        Guard.ThrowIf.Argument.IsNull(commitsProvider);
        Guard.ThrowIf.Argument.IsNull(workingCopyProjectDataProvider);
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
        Guard.ThrowIf.Argument.IsNull(localChangesProvider);
        Guard.ThrowIf.Argument.IsNull(vcsController);
        Guard.ThrowIf.Argument.IsNull(transactionsProvider);
        Guard.ThrowIf.Argument.IsNull(repository);

        _workingCopyProjectDataProvider = workingCopyProjectDataProvider;
        _modelsRepository = repository;
        _eventPublisher = eventPublisher;
        _commitsProvider = commitsProvider;
        _editableBranchesProvider = branchesProvider;
        _vcsController = vcsController;
        _serverController = serverController;
        _localChangesProvider = localChangesProvider;
        _transactionsProvider = transactionsProvider;

        // External operations go into the model repository first, so this project's checked-out
        // transactions are applied on top of them.
        foreach (IExternalRepositoryDataProvider externalRepositoryDataProvider in externalRepositories)
        {
            ApplyTransactionsFromRepository(externalRepositoryDataProvider);
        }

        // Checking out from the empty commit to the stored commit gives every transaction on the
        // path to it; only the ids to apply are used because nothing was applied yet.
        CheckoutTransactionIds checkoutTransactionIds = _vcsController.Checkout(CommitId.EmptyId, _workingCopyProjectDataProvider.CurrentCommitId);
        foreach (Transaction transaction in checkoutTransactionIds.TransactionIdsToApply.Select(_transactionsProvider.GetTransaction))
        {
            transaction.Apply(_modelsRepository);
        }

        // The working copy is seeded with the stored local changes, so unsaved edits from the
        // provider are available again.
        RepositoryWorkingCopy = new RepositoryWorkingCopy(_transactionsProvider, _modelsRepository, _localChangesProvider.LocalChanges);
    }

    private void ApplyTransactionsFromRepository(IExternalRepositoryDataProvider externalRepositoryDataProvider)
    {
        // The cast requires the external provider's DataProvider to implement
        // IWorkingCopyControllerSource, otherwise it throws InvalidCastException. Only that
        // working copy's applied transactions are read, and their operations are flattened in
        // order and applied one by one.
        IEnumerable<Operation> operations = ((IWorkingCopyControllerSource)externalRepositoryDataProvider.DataProvider).WorkingCopyController
            .RepositoryWorkingCopy.GetAppliedTransactions()
            .SelectMany(t => t.Operations);
        foreach (Operation operation in operations)
        {
            _modelsRepository.ApplyOperation(operation);
        }
    }

    public RepositoryWorkingCopy RepositoryWorkingCopy { get; }

    public CommitId CurrentCommitId => _workingCopyProjectDataProvider.CurrentCommitId;

    public bool AttachedToServer => _serverController.AttachedToServer;

    public void SaveLocalChanges()
    {
        // The count is read before flushing, because the flush can change it. The event fires if
        // there were such transactions or if the stored local changes actually changed.
        bool haveAppliedTransactions = RepositoryWorkingCopy.UnappliedTransactionsCount > 0;
        FlushUnsavedTransactionsResult flushResult = RepositoryWorkingCopy.FlushUnsavedTransactions();
        bool localChangesWasUpdated = _localChangesProvider.TryUpdateChanges(flushResult.LowestTransactionsCount, flushResult.UnsavedTransactions);
        if (haveAppliedTransactions || localChangesWasUpdated)
        {
            _eventPublisher.PublishLocalChangesListChanged();
        }
    }

    public CommitId Commit(string message)
    {
        Guard.ThrowIf.Argument.IsNull(message);
        // CanCommitToCurrentBranch is false only when the current commit is EmptyId, so the very
        // first commit has to go through CommitInNewBranch.
        if (!CanCommitToCurrentBranch())
        {
            throw new InvalidOperationException("You should create branch for first commit");
        }

        // The new commit goes on the same branch as the current commit.
        BranchId masterBranchId = _commitsProvider.GetCommit(CurrentCommitId).BranchId;
        return CommitInBranch(message, masterBranchId);
    }

    public CommitId CommitInNewBranch(string message, string branchName)
    {
        Guard.ThrowIf.Argument.IsNull(branchName);
        Guard.ThrowIf.Argument.IsNull(message);
        // The branch is created first so that its id can be passed to the commit.
        BranchId newBranchId = _editableBranchesProvider.CreateBranch(branchName);
        return CommitInBranch(message, newBranchId);
    }

    public void Checkout(CommitId targetCommitId)
    {
        Guard.ThrowIf.Argument.IsNull(targetCommitId);
        // CheckoutInternal throws InvalidOperationException if the working copy still has applied
        // transactions.
        CheckoutInternal(targetCommitId);
        _eventPublisher.PublishVCSChanged();
    }

    public StripResult TryStrip(CommitId strippedCommitId)
    {
        Guard.ThrowIf.Argument.IsNull(strippedCommitId);
        // The empty commit and any commit already known to the server cannot be stripped.
        if (strippedCommitId == CommitId.EmptyId || GetServerCommitIds().Contains(strippedCommitId))
        {
            return StripResult.NonlocalCommit;
        }

        // This is a quick exit for stripping the checked-out commit itself; the check at 150 also
        // covers its descendants.
        if (RepositoryWorkingCopy.AppliedTransactionsCount != 0 && strippedCommitId == _workingCopyProjectDataProvider.CurrentCommitId)
        {
            return StripResult.HasUncommittedChanges;
        }

        // The stripped set is the commit plus all its descendants. For example, stripping B in
        // A→B→C removes {B, C}, and if C is current the working copy first moves to A.
        HashSet<CommitId> commitsToRemove = _commitsProvider.GetAllDescendants(strippedCommitId);
        commitsToRemove.Add(strippedCommitId);
        bool isCurrentCommitOnDeletedBranch = commitsToRemove.Contains(_workingCopyProjectDataProvider.CurrentCommitId);

        if (RepositoryWorkingCopy.AppliedTransactionsCount != 0 && isCurrentCommitOnDeletedBranch)
        {
            return StripResult.HasUncommittedChanges;
        }

        // The parent of the stripped commit is outside the removed set, so it is a valid place to
        // move the working copy to before the history is cut.
        if (isCurrentCommitOnDeletedBranch)
        {
            Commit strippedCommit = _commitsProvider.GetCommit(strippedCommitId);
            CheckoutInternal(strippedCommit.ParentId);
        }

        List<Commit> commits = commitsToRemove.Select(commitId => _commitsProvider.GetCommit(commitId)).ToList();
        // The transactions of every removed commit are dropped from the store.
        ConstantSet<TransactionId> transactionIds = commits.SelectMany(commit => commit.TransactionsIds).ToConstantSet();
        _transactionsProvider.RemoveTransactions(transactionIds);

        // A branch is removed only if one of the removed commits is its first commit. Stripping a
        // commit in the middle of a branch keeps the branch, because its first commit survives.
        HashSet<BranchId> removedBranches = commits
            .Where(IsFirstInItsBranch)
            .Select(commit => commit.BranchId)
            .ToHashSet();

        _editableBranchesProvider.RemoveBranches(removedBranches);
        // The VCS history is cut after the transactions and branches that refer to it are gone.
        _vcsController.Strip(commitsToRemove);

        _eventPublisher.PublishVCSChanged();
        return StripResult.Succeed;
    }

    public bool TryMerge(CommitId commitToMergeInLocal, [MaybeNullWhen(false)] out CommitId mergeCommitId)
    {
        Guard.ThrowIf.Argument.IsNull(commitToMergeInLocal);
        // A merge is refused while there are applied transactions or when nothing is checked out;
        // in that case mergeCommitId is null.
        if (RepositoryWorkingCopy.AppliedTransactionsCount != 0 || CurrentCommitId == CommitId.EmptyId)
        {
            mergeCommitId = null;
            return false;
        }

        if (!_vcsController.TryMerge(CurrentCommitId, commitToMergeInLocal, out mergeCommitId))
        {
            return false;
        }

        // The public Checkout moves the model to the merge commit and publishes the VCS-changed
        // event.
        Checkout(mergeCommitId);
        return true;
    }

    public bool CanCommitToCurrentBranch() => CurrentCommitId != CommitId.EmptyId;

    public async Task PushAllAsync(CancellationToken cancellationToken)
    {
        await _serverController.PushAllAsync(cancellationToken).ConfigureAwait(false);
        _eventPublisher.PublishVCSChanged();
    }

    public async Task PushToCommitAsync(CommitId commitToPush, CancellationToken cancellationToken)
    {
        Guard.ThrowIf.Argument.IsNull(commitToPush);
        await _serverController.PushToCommitAsync(commitToPush, cancellationToken).ConfigureAwait(false);
        _eventPublisher.PublishVCSChanged();
    }

    public async Task PullAsync(CancellationToken cancellationToken)
    {
        await _serverController.PullAsync(cancellationToken).ConfigureAwait(false);
        _eventPublisher.PublishVCSChanged();
    }

    public void SetNewServerConfiguration(ICollaborationProjectConfiguration collaborationProjectConfiguration)
    {
        Guard.ThrowIf.Argument.IsNull(collaborationProjectConfiguration);
        _serverController.SetNewConfiguration(collaborationProjectConfiguration);
        _eventPublisher.PublishVCSChanged();
    }

    public void RenameBranch(BranchId id, string newName)
    {
        Guard.ThrowIf.Argument.IsNull(id);
        Guard.ThrowIf.Argument.IsNull(newName);
        _editableBranchesProvider.RenameBranch(id, newName);
        _eventPublisher.PublishVCSChanged();
    }

    public ICollaborationProjectConfiguration GetCurrentServerConfiguration()
    {
        return _serverController.GetCurrentConfiguration();
    }

    public ReadOnlySet<CommitId> GetServerCommitIds()
    {
        return _serverController.GetServerCommitIds();
    }

    private CommitId CommitInBranch(string message, BranchId branch)
    {
        // The same rule as SaveLocalChanges: the count is taken before the transactions are
        // ejected.
        bool haveAppliedTransactions = RepositoryWorkingCopy.UnappliedTransactionsCount > 0;
        IReadOnlyList<Transaction> transactions = RepositoryWorkingCopy.EjectAllTransactions();
        // All ejected transaction ids become the new commit, with the current commit as its
        // parent.
        CommitId commitId = _vcsController.Commit(message, transactions.Select(t => t.Id), CurrentCommitId, branch);
        // No checkout is needed here: the model already contains these transactions, so only the
        // stored position moves. Setting the property persists it.
        _workingCopyProjectDataProvider.CurrentCommitId = commitId;
        bool localChangesWasCleared = _localChangesProvider.TryClearChanges();
        if (haveAppliedTransactions || localChangesWasCleared)
        {
            _eventPublisher.PublishLocalChangesListChanged();
        }
        _eventPublisher.PublishVCSChanged();
        return commitId;
    }

    private void CheckoutInternal(CommitId targetCommitId)
    {
        // Checkout would otherwise lose or conflict with edits that are applied but not committed.
        if (RepositoryWorkingCopy.AppliedTransactionsCount != 0)
        {
            throw new InvalidOperationException("Working copy has applied transactions");
        }

        bool haveAppliedTransactions = RepositoryWorkingCopy.UnappliedTransactionsCount > 0;
        // Unapplied transactions are discarded, and the local-changes event fires only if there
        // were any.
        RepositoryWorkingCopy.EjectAllTransactions();
        if (haveAppliedTransactions)
        {
            _eventPublisher.PublishLocalChangesListChanged();
        }

        // The VCS works out which transaction ids to undo and which to redo on the path from the
        // current commit to the target.
        CheckoutTransactionIds checkoutTransactionIds = _vcsController.Checkout(_workingCopyProjectDataProvider.CurrentCommitId, targetCommitId);
        IEnumerable<Transaction> transactionsToUnapply = checkoutTransactionIds.TransactionIdsToUnapply.Select(_transactionsProvider.GetTransaction);
        IEnumerable<Transaction> transactionsToApply = checkoutTransactionIds.TransactionIdsToApply.Select(_transactionsProvider.GetTransaction);
        // Union enumerates its first sequence before its second, so all unapplies run before any
        // apply once ToList forces evaluation. Duplicate change descriptions are merged.
        List<ChangeDescription> visualChanges = transactionsToUnapply.SelectMany(t => t.Unapply()).Union(transactionsToApply.SelectMany(t => t.Apply(_modelsRepository))).ToList();
        // The new position is stored only after the model has been moved.
        _workingCopyProjectDataProvider.CurrentCommitId = targetCommitId;

        _eventPublisher.PublishChanges(visualChanges);
    }

    private bool IsFirstInItsBranch(Commit commit)
    {
        // A root commit always starts its branch.
        if (commit.ParentId.Equals(CommitId.EmptyId))
        {
            return true;
        }

        Commit parent = _commitsProvider.GetCommit(commit.ParentId);
        // A commit starts its branch when its parent belongs to a different branch.
        return parent.BranchId != commit.BranchId;
    }
}
