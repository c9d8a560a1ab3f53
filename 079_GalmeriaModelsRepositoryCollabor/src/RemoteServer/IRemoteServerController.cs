/*
 * Declares the link to the collaboration server. It covers whether a server is attached, the
 * server configuration, the commit ids held on the server, and asynchronous push and pull calls
 * that take a cancellation token.
 */
using Galmeria.Collaboration.VCS;
using Galmeria.Collections.WriteProtected.ReadOnly.Set;
using Galmeria.Core.Container.ProjectScope;

namespace Galmeria.ModelsRepository.CollaborationDataProvider.RemoteServer;

/// <summary>
/// Exchange of branches, commits and transactions with the collaboration server.
/// </summary>
internal interface IRemoteServerController
{
    bool AttachedToServer { get; }

    void SetNewConfiguration(ICollaborationProjectConfiguration collaborationProjectConfiguration);

    ICollaborationProjectConfiguration GetCurrentConfiguration();

    ReadOnlySet<CommitId> GetServerCommitIds();

    /// <summary>
    /// Unlike PushAllAsync, this takes the commit to push as an argument.
    /// </summary>
    Task PushToCommitAsync(CommitId commitToPush, CancellationToken cancellationToken);

    Task PushAllAsync(CancellationToken cancellationToken);

    Task PullAsync(CancellationToken cancellationToken);
}
