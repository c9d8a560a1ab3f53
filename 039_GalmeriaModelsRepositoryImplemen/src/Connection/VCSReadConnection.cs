/*
 * Exposes the commit, branch, local-change and server queries of one data provider's read access
 * while holding that provider's reader-writer lock in read mode. The constructor takes the read
 * lock, each query forwards straight to the read access, and Dispose releases the lock. A caller
 * must dispose the connection, for example with using, or the read lock stays held.
 */
using Galmeria.Collaboration.VCS;
using Galmeria.Collections.WriteProtected.ReadOnly.Set;
using Galmeria.Core.Container.ProjectScope;
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProviderAccess;

namespace Galmeria.ModelsRepository.Implementation.Connection;

/// <summary>
/// The version-control state of the data provider, read under the repository's read lock until disposed.
/// </summary>
internal sealed class VCSReadConnection : IVCSReadConnection
{
    private readonly IRepositoryReaderWriterLock _rwLock;
    private readonly IDataProviderReadAccess _readAccess;
    /// <summary>
    /// 0 while the read lock is held and 1 once Dispose has released it. It is swapped atomically
    /// so that the lock is exited at most once.
    /// </summary>
    private int _disposed;

    public VCSReadConnection(IRepositoryDataProvider dataProvider)
    {
        Guard.ThrowIf.Argument.IsNull(dataProvider);

        _rwLock = dataProvider.RwLock;
        _readAccess = dataProvider.GetReadAccess();
        // Taken last, after both fields are set, so if obtaining the read access throws, no lock
        // is held.
        _rwLock.EnterReadLock();
    }

    public CommitId GetCurrentCommitId() => _readAccess.GetCurrentCommitId();

    public ConstantList<Commit> GetCommits() => _readAccess.GetCommits();

    public Commit GetCommit(CommitId id) => _readAccess.GetCommit(id);

    public ReadOnlySet<CommitId> GetServerCommitIds() => _readAccess.GetServerCommitIds();

    public ConstantList<Transaction> LocalUncommittedChanges() => _readAccess.LocalUncommittedChanges();

    public ConstantList<Branch> GetBranches() => _readAccess.GetBranches();

    public Branch GetBranch(BranchId id) => _readAccess.GetBranch(id);

    public bool CanCommitToCurrentBranch() => _readAccess.CanCommitToCurrentBranch();

    public bool IsAttachedToServer() => _readAccess.IsAttachedToServer();

    public ICollaborationProjectConfiguration GetCurrentServerConfiguration() => _readAccess.GetCurrentServerConfiguration();

    public void Dispose()
    {
        // Exchange returns the previous value. The first call sees 0 and exits the lock, and any
        // later or concurrent call sees 1 and does nothing, so a second Dispose never exits the
        // read lock twice.
        if (Interlocked.Exchange(ref _disposed, 1) == 0)
            _rwLock.ExitReadLock();
    }
}
