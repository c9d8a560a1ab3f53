/*
 * Wraps a data provider's write access to drive version control operations: commits, branches,
 * checkout, strip, merge, server configuration, pull and push, plus rollback and cleanup. Each
 * method null-checks its reference arguments and passes them to the write access. The provider
 * runs the network operations asynchronously, so they are started on the thread pool while the
 * calling thread blocks until they finish.
 */
using System.Diagnostics.CodeAnalysis;
using Galmeria.Collaboration.VCS;
using Galmeria.ModelsRepository.DataProviderAccess;
using Galmeria.Core.Container.ProjectScope;
using Guard;

namespace Galmeria.ModelsRepository.Connection
{
    public struct VCSWriteConnection : IRepositoryRollbackAccess,
                                       IRepositoryCleanupAccess
    {
        private readonly IDataProviderReadAccess _readAccess;
        private readonly IDataProviderWriteAccess _writeAccess;

        /// <summary>
        /// Both accesses are required; a null for either one throws.
        /// </summary>
        public VCSWriteConnection(IDataProviderReadAccess readAccess, IDataProviderWriteAccess writeAccess)
        {
            ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
            ThrowIf.Argument.IsNull(writeAccess, nameof(writeAccess));

            _readAccess = readAccess;
            _writeAccess = writeAccess;
        }



        public CommitId CreateCommit(string message)
        {
            ThrowIf.Argument.IsNull(message, nameof(message));
            return _writeAccess.CreateCommit(message);
        }

        public CommitId CreateCommitInNewBranch(string message, string branchName)
        {
            ThrowIf.Argument.IsNull(branchName, nameof(branchName));
            ThrowIf.Argument.IsNull(message, nameof(message));

            return _writeAccess.CreateCommitInNewBranch(message, branchName);
        }

        public void Checkout(CommitId commitId)
        {
            ThrowIf.Argument.IsNull(commitId, nameof(commitId));
            _writeAccess.Checkout(commitId);
        }

        public StripResult TryStrip(CommitId commitId)
        {
            ThrowIf.Argument.IsNull(commitId, nameof(commitId));
            return _writeAccess.TryStrip(commitId);
        }

        /// <summary>
        /// mergeCommitId is meaningful only when the method returns true.
        /// </summary>
        public bool TryMerge(CommitId commitId, [MaybeNullWhen(false)] out CommitId mergeCommitId)
        {
            ThrowIf.Argument.IsNull(commitId, nameof(commitId));
            return _writeAccess.TryMerge(commitId, out mergeCommitId);
        }

        public void SetNewConfiguration(ICollaborationProjectConfiguration configuration)
        {
            ThrowIf.Argument.IsNull(configuration, nameof(configuration));
            _writeAccess.SetNewServerConfiguration(configuration);
        }

        public void RenameBranch(BranchId id, string newName)
        {
            ThrowIf.Argument.IsNull(newName, nameof(newName));
            ThrowIf.Argument.IsNull(id, nameof(id));

            _writeAccess.RenameBranch(id, newName);
        }

        /// <summary>
        /// The field is copied to a local because a lambda inside a struct cannot capture this.
        /// Task.Run starts the pull on the thread pool, so the blocking wait does not depend on the
        /// caller's synchronization context. GetResult rethrows the original exception rather than
        /// an AggregateException, and a token cancelled before the task starts ends in
        /// OperationCanceledException.
        /// </summary>
        public void Pull(CancellationToken cancellationToken)
        {
            var writeAccess = _writeAccess;
            Task.Run(() => writeAccess.PullAsync(cancellationToken), cancellationToken).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Same blocking pattern as Pull, applied to pushing all pending changes.
        /// </summary>
        public void PushAll(CancellationToken cancellationToken)
        {
            var writeAccess = _writeAccess;
            Task.Run(() => writeAccess.PushAllAsync(cancellationToken), cancellationToken).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Same blocking pattern as Pull; the commit id is checked before the task starts.
        /// </summary>
        public void PushToCommit(CommitId commitToPush, CancellationToken cancellationToken)
        {
            ThrowIf.Argument.IsNull(commitToPush, nameof(commitToPush));
            var writeAccess = _writeAccess;
            Task.Run(() => writeAccess.PushToCommitAsync(commitToPush, cancellationToken), cancellationToken).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Unlike RepositoryWriteAccess.Rollback, failures here are not wrapped in
        /// RollbackException.
        /// </summary>
        public void Rollback() => _writeAccess.Rollback();

        public void Cleanup() => _writeAccess.Cleanup();
    }
}
