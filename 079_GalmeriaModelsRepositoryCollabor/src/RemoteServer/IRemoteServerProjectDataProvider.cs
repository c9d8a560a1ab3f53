using Galmeria.Core.Container.ProjectScope;
using Galmeria.Collaboration.VCS;

namespace Galmeria.ModelsRepository.CollaborationDataProvider.RemoteServer;

/// <summary>
/// The stored server address, server project name and the commits known to be on the server.
/// </summary>
internal interface IRemoteServerProjectDataProvider : IProjectDataProvider
{
    string ServerUrl { get; }

    string ServerProjectName { get; }

    IReadOnlyCollection<CommitId> RemoteKnownCommits { get; }

    void SetNewRemoteProject(string serverUrl, string serverProjectName);

    void AddRemoteKnownCommits(IReadOnlyCollection<CommitId> commitIds);

    void ClearKnownCommits();
}
