/*
 * Declares the operations on a project's local working copy that WriteAccess forwards to. These
 * cover committing (possibly into a new branch), checking out, stripping and merging commits,
 * renaming branches, and pushing to or pulling from a server whose configuration can be read and
 * replaced. RepositoryWorkingCopy gives the uncommitted transactions that writes and undo/redo
 * work on.
 */
using System.Diagnostics.CodeAnalysis;
using Galmeria.Collaboration.VCS;
using Galmeria.Collections.WriteProtected.ReadOnly.Set;
using Galmeria.Core.Container.ProjectScope;
using Galmeria.ModelsRepository.DataProviderAccess;

namespace Galmeria.ModelsRepository.CollaborationDataProvider.WorkingCopy;

/// <summary>
/// The local working copy of a collaborative project: its uncommitted transactions, commits, branches and server link.
/// </summary>
internal interface IWorkingCopyController
{
    RepositoryWorkingCopy RepositoryWorkingCopy { get; }

    CommitId CurrentCommitId { get; }

    bool AttachedToServer { get; }

    void SaveLocalChanges();

    CommitId Commit(string message);

    CommitId CommitInNewBranch(string message, string branchName);

    void Checkout(CommitId targetCommitId);

    StripResult TryStrip(CommitId strippedCommitId);

    /// <summary>
    /// When false is returned, mergeCommitId may be null, as the attribute tells callers.
    /// </summary>
    bool TryMerge(CommitId commitToMergeInLocal, [MaybeNullWhen(false)] out CommitId mergeCommitId);

    bool CanCommitToCurrentBranch();

    Task PushAllAsync(CancellationToken cancellationToken);

    Task PushToCommitAsync(CommitId commitToPush, CancellationToken cancellationToken);

    Task PullAsync(CancellationToken cancellationToken);

    void SetNewServerConfiguration(ICollaborationProjectConfiguration collaborationProjectConfiguration);

    void RenameBranch(BranchId id, string newName);

    ICollaborationProjectConfiguration GetCurrentServerConfiguration();

    ReadOnlySet<CommitId> GetServerCommitIds();
}
