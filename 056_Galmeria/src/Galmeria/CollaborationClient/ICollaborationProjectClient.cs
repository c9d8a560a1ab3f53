namespace Galmeria.CollaborationClient;

/// <summary>
/// The collaboration server's project routes: the list of its projects and the creation of a new one.
/// </summary>
public interface ICollaborationProjectClient
{
    Task<IReadOnlyList<string>> GetProjectsAsync(string serverUrl, CancellationToken cancellationToken);

    Task CreateProjectAsync(string serverUrl, string projectName, CancellationToken cancellationToken);
}
