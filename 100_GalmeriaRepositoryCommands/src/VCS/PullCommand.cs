namespace Galmeria.RepositoryCommands.VCS;

/// <summary>
/// Takes the branches, commits and transactions of the server project that the repository lacks.
/// </summary>
public sealed class PullCommand
{
}
