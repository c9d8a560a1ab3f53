/*
 * Keeps a local model repository in step with a remote collaboration server by pushing local
 * commits with their branches and transactions, pulling remote ones, and tracking which commit ids
 * the server is known to hold. Construction may first point the remote project provider at a
 * configured server. LoadSerializedData then reads the attachment state, the client base URL and
 * the known-commit set from that provider, and SetNewConfiguration repeats the same two steps.
 * Push and pull both require AttachedToServer and fetch the server's branch and commit lists
 * before writing anything. Both also pass the server commit list through SynchronizeRemoteCommits,
 * so that _remoteCommitsCache and the provider's stored list stay in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Galmeria.Collaboration.VCS;
using Galmeria.CollaborationClient;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.ProjectScope;
using Galmeria.ModelsRepository.CollaborationDataProvider.BranchesProvider;
using Galmeria.ModelsRepository.CollaborationDataProvider.Commits;
using Galmeria.ModelsRepository.CollaborationDataProvider.TransactionsProvider;
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Collections.WriteProtected.Extensions;
using Galmeria.Collections.WriteProtected.ReadOnly.List;
using Galmeria.Collections.WriteProtected.ReadOnly.Set;
using Galmeria.Extensions;
using Galmeria.StructLinq;

namespace Galmeria.ModelsRepository.CollaborationDataProvider.RemoteServer;

[InstancePerMatchingLifetimeScope(typeof(IDataProviderLifetimeTag))]
internal sealed class RemoteServerController : IRemoteServerController
{
    private readonly IRemoteServerProjectDataProvider _serverProjectDataProvider;
    private readonly ICollaborationVCSClient _collaborationVCSClient;
    private readonly IEditableCommitsProvider _commitsProvider;
    private readonly IEditableBranchesProvider _editableBranchesProvider;
    private readonly IEditableTransactionsProvider _transactionsProvider;

    /// <summary>
    /// Commit ids believed to exist on the server. LoadSerializedData replaces it with a new set
    /// built from the provider, and the cache update methods change it in place.
    /// </summary>
    private HashSet<CommitId> _remoteCommitsCache = new();


    public RemoteServerController(
        IProjectConfiguration projectConfiguration,
        IRemoteServerProjectDataProvider serverProjectDataProvider,
        ICollaborationVCSClient collaborationVCSClient,
        IEditableCommitsProvider commitsProvider,
        IEditableBranchesProvider branchesProvider,
        IEditableTransactionsProvider transactionsProvider)
    {
        Guard.ThrowIf.Argument.IsNull(transactionsProvider);
        Guard.ThrowIf.Argument.IsNull(branchesProvider);
        Guard.ThrowIf.Argument.IsNull(commitsProvider);
        Guard.ThrowIf.Argument.IsNull(collaborationVCSClient);
        Guard.ThrowIf.Argument.IsNull(serverProjectDataProvider);
        Guard.ThrowIf.Argument.IsNull(projectConfiguration);

        _serverProjectDataProvider = serverProjectDataProvider;
        _collaborationVCSClient = collaborationVCSClient;
        _commitsProvider = commitsProvider;
        _editableBranchesProvider = branchesProvider;
        _transactionsProvider = transactionsProvider;
        var collaborationProjectConfiguration = projectConfiguration.CollaborationProjectConfiguration;
        // The remote project is only set when a new project is created with a collaboration
        // configuration. An opened project keeps whatever server data its provider already holds.
        if (!projectConfiguration.OpenExisting && collaborationProjectConfiguration is not null)
            InitializeFromServer(collaborationProjectConfiguration);

        // Runs on every path, so AttachedToServer, the client base URL and the cache reflect the
        // provider state after the optional initialization above.
        LoadSerializedData();
    }


    public bool AttachedToServer { get; private set; }


    private void InitializeFromServer(ICollaborationProjectConfiguration collaborationProjectConfiguration)
    {
        var serverUrl = collaborationProjectConfiguration.ServerUrl;
        var serverProjectName = collaborationProjectConfiguration.RemoteProjectName;
        // When both the URL and the project name match ordinally, SetNewRemoteProject is not
        // called at all.
        if (serverUrl.Equals(_serverProjectDataProvider.ServerUrl, StringComparison.Ordinal) &&
            serverProjectName.Equals(_serverProjectDataProvider.ServerProjectName, StringComparison.Ordinal))
            return;

        _serverProjectDataProvider.SetNewRemoteProject(serverUrl, serverProjectName);
    }

    public void SetNewConfiguration(ICollaborationProjectConfiguration collaborationProjectConfiguration)
    {
        Guard.ThrowIf.Argument.IsNull(collaborationProjectConfiguration);

        InitializeFromServer(collaborationProjectConfiguration);
        // Reloads after switching, so the attachment flag, client base URL and commit cache come
        // from the newly set project rather than the previous one.
        LoadSerializedData();
    }

    public ICollaborationProjectConfiguration GetCurrentConfiguration()
        => new CollaborationProjectConfiguration(
            !AttachedToServer, _serverProjectDataProvider.ServerUrl, _serverProjectDataProvider.ServerProjectName);

    public ReadOnlySet<CommitId> GetServerCommitIds() => _remoteCommitsCache.ToReadOnly();

    #region Push

    public Task PushToCommitAsync(CommitId commitToPush, CancellationToken cancellationToken)
    {
        Guard.ThrowIf.Argument.IsNull(commitToPush);

        ThrowIfNotAttached();

        // Исходный список должен включить указанный коммит и все предыдущие коммиты.
        var visitedCommits = new HashSet<CommitId>();
        var commitsToVisit = new Queue<CommitId>();
        commitsToVisit.Enqueue(commitToPush);
        // Breadth-first walk over parents. EmptyId marks a commit with no first parent, and a null
        // SecondParentId means no second parent. The visited check keeps shared ancestors from
        // being walked twice in merged histories. For example, pushing C with parent B, whose
        // parent A is empty-rooted, yields {C, B, A}.
        while (commitsToVisit.Count > 0)
        {
            var commitId = commitsToVisit.Dequeue();
            if (visitedCommits.Contains(commitId))
                continue;

            var commit = _commitsProvider.GetCommit(commitId);
            visitedCommits.Add(commitId);
            if (commit.ParentId != CommitId.EmptyId)
                commitsToVisit.Enqueue(commit.ParentId);
            if (commit.SecondParentId is not null)
                commitsToVisit.Enqueue(commit.SecondParentId);
        }

        // The result follows the provider's natural order, not the walk order; the walk only
        // decides membership.
        var commitsToPush = _commitsProvider.GetCommitsInNaturalOrder().Where(c => visitedCommits.Contains(c.Id))
            .ToConstantList();

        return PushCommitsInternal(commitsToPush, cancellationToken);
    }

    public Task PushAllAsync(CancellationToken cancellationToken)
    {
        ThrowIfNotAttached();

        var commits = _commitsProvider.GetCommitsInNaturalOrder();
        return PushCommitsInternal(commits, cancellationToken);
    }

    /// <summary>
    /// Branches are reconciled first, then the commit cache. After that, transactions are posted,
    /// then commits. The cache gains the new ids only after every post has succeeded.
    /// </summary>
    private async Task PushCommitsInternal(ConstantList<Commit> commits, CancellationToken cancellationToken)
    {
        var projectName = _serverProjectDataProvider.ServerProjectName;

        var remoteBranches = await _collaborationVCSClient.GetBranchesAsync(projectName, cancellationToken)
            .ConfigureAwait(false);
        var remoteBranchesIdSet = remoteBranches.Select(b => b.Id).ToHashSet();
        // These are the distinct local branches used by the commits being pushed that the server
        // does not list by id.
        var absentOnServerBranches = commits.AsEnumerable().Select(c => c.BranchId)
            .Distinct()
            .Where(b => !remoteBranchesIdSet.Contains(b))
            .Select(_editableBranchesProvider.GetBranch)
            .ToArray();

        if (absentOnServerBranches.Length > 0)
        {
            // A new branch whose name matches a remote branch under BranchByNameComparer stops the
            // push before any branch, transaction or commit is posted.
            var existingBranchesWithSameName = remoteBranches.Intersect(absentOnServerBranches, new BranchByNameComparer()).ToList();
            if (existingBranchesWithSameName.Any())
                throw new BranchNameException(existingBranchesWithSameName.Select(b => b.BranchName).ToArray());

            await _collaborationVCSClient.PostBranchesAsync(projectName, absentOnServerBranches, cancellationToken)
                .ConfigureAwait(false);
        }

        var remoteCommits = await _collaborationVCSClient.GetCommitsAsync(projectName, cancellationToken)
            .ConfigureAwait(false);
        var remoteKnownCommitsIdSet = remoteCommits.Select(c => c.Id).ToHashSet();
        // The cache is reconciled against the full server list even when nothing ends up being
        // pushed.
        SynchronizeRemoteCommits(remoteKnownCommitsIdSet);

        var commitsToPush = commits.Where(c => !remoteKnownCommitsIdSet.Contains(c.Id)).ToArray();
        // Everything is already on the server, so no post is made.
        if (commitsToPush.Length == 0)
            return;

        // Each commit's transactions go in a separate request, and all of them are sent before the
        // single commit post, so the server holds a commit's transactions before the commit
        // itself.
        foreach (var commit in commitsToPush)
        {
            var transactions = commit.TransactionsIds.Select(_transactionsProvider.GetTransaction);
            // ReSharper disable once PossibleMultipleEnumeration
            await _collaborationVCSClient.PostTransactionsAsync(projectName, transactions, cancellationToken)
                .ConfigureAwait(false);
        }

        await _collaborationVCSClient.PostCommitsAsync(projectName, commitsToPush, cancellationToken)
            .ConfigureAwait(false);
        // If any post above throws, this line is not reached, so a retry finds the pushed ids
        // through the server list instead of through the cache.
        IncrementalCacheUpdate(commitsToPush.Select(c => c.Id).ToArray());
    }

    #endregion

    #region Pull

    /// <summary>
    /// Reads the server state and rejects name clashes first. Only then does it add missing
    /// transactions, branches and commits locally and align branch names.
    /// </summary>
    public async Task PullAsync(CancellationToken cancellationToken)
    {
        ThrowIfNotAttached();
        var projectName = _serverProjectDataProvider.ServerProjectName;

        // When a branch has at least one commit, it can be found in the commit list.
        // But a branch can also exist without a commit, so we need to download the branch list.
        var remoteBranches = await _collaborationVCSClient.GetBranchesAsync(projectName, cancellationToken)
            .ConfigureAwait(false);
        var remoteCommits = await _collaborationVCSClient.GetCommitsAsync(projectName, cancellationToken)
            .ConfigureAwait(false);

        // Local branches with no commit and no branch entry on the server are treated as unknown to it. If one of them
        // has the same name as a remote branch, the pull is rejected before anything is written
        // locally.
        var unknownBranches =
            _editableBranchesProvider.GetAllBranches().AsEnumerable().Where(b =>
                remoteCommits.All(c => !c.BranchId.Equals(b.Id)) && remoteBranches.All(r => !r.Id.Equals(b.Id)));
        // Each clash found here is named in the BranchNameException, and nothing has been written
        // locally at that point.
        var discrepancyBranches = remoteBranches.Intersect(unknownBranches, new BranchByNameComparer()).ToList();
        if (discrepancyBranches.Any())
            throw new BranchNameException(discrepancyBranches.Select(b => b.BranchName).ToArray());

        SynchronizeRemoteCommits(remoteCommits.Select(c => c.Id).ToArray());
        // These are remote commits that the local provider does not have; their transactions are
        // the only ones requested.
        var unknownCommits = remoteCommits.Where(c => !_commitsProvider.HasCommit(c.Id)).ToArray();
        var unknownTransactionIds = unknownCommits.SelectMany(c => c.TransactionsIds).ToConstantList();

        var unknownTransactions = await GetUnknownTransactionsByBlocks(projectName, unknownTransactionIds, cancellationToken)
            .ConfigureAwait(false);
        // Transactions and branches are stored before the commits, so both are present locally
        // when the commits that refer to them are added.
        _transactionsProvider.AddAbsentTransactions(unknownTransactions);
        _editableBranchesProvider.AddAbsentBranches(remoteBranches.ToReadOnly());
        _commitsProvider.AddAbsentCommits(unknownCommits);

        // Runs after the branches are added, so branch renames made on the server reach local
        // branches that share the same id.
        RenameBranchesIfNeed(remoteBranches);
    }

    private async Task<ConstantList<Transaction>> GetUnknownTransactionsByBlocks(string projectName,
        ConstantList<TransactionId> unknownTransactionIds, CancellationToken cancellationToken)
    {

        // With nothing to fetch, no size or transaction request is made.
        if (unknownTransactionIds.IsEmpty)
            return ConstantList<Transaction>.Empty;

        var transactionSizes = await _collaborationVCSClient.GetTransactionSizesAsync(projectName, unknownTransactionIds.AsReadOnly(), cancellationToken)
            .ConfigureAwait(false);
        // Ids are grouped into blocks using the sizes reported by the server, and each block
        // becomes one request below.
        var transactionIdBlocks = ConcurrentTransactionIdsBlockCreator.SplitToBlocks(unknownTransactionIds.AsReadOnly(), transactionSizes);

        return await GetTransactionsByBlocksAsync(transactionIdBlocks, projectName, cancellationToken)
            .ConfigureAwait(false);
    }

    private async Task<ConstantList<Transaction>> GetTransactionsByBlocksAsync(ConstantList<TransactionIdsBlock> transactionIdBlocks,
        string projectName, CancellationToken cancellationToken)
    {
        // Every block request is started before any is awaited, so the requests run concurrently.
        // WhenAll faults if any one of them fails, and the combined result keeps block order.
        var receiveTransactionBlockTasks = new List<Task<IReadOnlyList<Transaction>>>(transactionIdBlocks.Count);
        foreach (var transactionIdsBlock in transactionIdBlocks)
        {
            var transactionIds = transactionIdsBlock.Ids;
            var receiveTransactionBlockTask = _collaborationVCSClient.GetTransactionsAsync(projectName,
                transactionIds.AsReadOnly(), cancellationToken);
            receiveTransactionBlockTasks.Add(receiveTransactionBlockTask);
        }

        await Task.WhenAll(receiveTransactionBlockTasks).ConfigureAwait(false);

        // All tasks have completed at this point, so Result returns without blocking.
        return receiveTransactionBlockTasks
            .SelectMany(t => t.Result)
            .ToConstantList();
    }


    #endregion

    /// <summary>
    /// A local branch is renamed to the name of the remote branch with the same id, unless the
    /// names differ only in case, which is left as is. Each local branch is renamed at most once.
    /// </summary>
    private void RenameBranchesIfNeed(IReadOnlyList<Branch> remoteBranches)
    {
        foreach (var localBranch in _editableBranchesProvider.GetAllBranches())
        {
            foreach (var remoteBranch in remoteBranches)
            {
                if (!remoteBranch.Id.Equals(localBranch.Id) ||
                    string.Equals(remoteBranch.BranchName, localBranch.BranchName,
                        StringComparison.InvariantCultureIgnoreCase))
                    continue;

                _editableBranchesProvider.RenameBranch(localBranch.Id, remoteBranch.BranchName);
                break;
            }
        }
    }


    private void LoadSerializedData()
    {
        // Attachment requires both a project name and a URL that are not blank or whitespace.
        AttachedToServer = !string.IsNullOrWhiteSpace(_serverProjectDataProvider.ServerProjectName) &&
                           !string.IsNullOrWhiteSpace(_serverProjectDataProvider.ServerUrl);
        // The base URL is assigned even when the project is not attached.
        _collaborationVCSClient.BaseUrl = _serverProjectDataProvider.ServerUrl;
        _remoteCommitsCache = _serverProjectDataProvider.RemoteKnownCommits.ToHashSet();
    }

    private void ThrowIfNotAttached()
    {
        if (!AttachedToServer)
            throw new InvalidOperationException("Project is not attached to the server");
    }

    /// <summary>
    /// Works on a copy of the cache and removes from it every id the server reports. It also
    /// collects the reported ids that the cache lacks. An empty copy means nothing cached has
    /// vanished from the server, so only the new ids are added. For example, with a cache of {A,B}
    /// and a server list of {A,B,C}, only C is added; with a server list of {A,C}, B remains in the
    /// copy, so the cache is rebuilt as {A,C}.
    /// </summary>
    private void SynchronizeRemoteCommits(IReadOnlyCollection<CommitId> remoteCommits)
    {
        var missedCommits = new List<CommitId>();
        var remoteCommitsCache = _remoteCommitsCache.ToHashSet();

        foreach (var commit in remoteCommits)
        {
            if (remoteCommitsCache.Contains(commit))
                remoteCommitsCache.Remove(commit);

            if (!_remoteCommitsCache.Contains(commit))
                missedCommits.Add(commit);
        }

        if (remoteCommitsCache.IsEmpty())
            IncrementalCacheUpdate(missedCommits);
        else
            FullCacheUpdate(remoteCommits);
    }

    /// <summary>
    /// Both the persisted list and the in-memory set receive the same ids, which keeps them in
    /// step.
    /// </summary>
    private void IncrementalCacheUpdate(IReadOnlyCollection<CommitId> remoteCommitsUnknownLocally)
    {
        _serverProjectDataProvider.AddRemoteKnownCommits(remoteCommitsUnknownLocally);
        _remoteCommitsCache.AddRange(remoteCommitsUnknownLocally); // update in-memory cache at the same time
    }

    private void FullCacheUpdate(IReadOnlyCollection<CommitId> remoteCommits)
    {
        // The stored list and the in-memory set are emptied first, so ids the server no longer
        // reports are not kept there.
        _serverProjectDataProvider.ClearKnownCommits();
        _remoteCommitsCache.Clear();
        // Refills both stores from the complete server list through the same incremental path.
        IncrementalCacheUpdate(remoteCommits);
    }
}
