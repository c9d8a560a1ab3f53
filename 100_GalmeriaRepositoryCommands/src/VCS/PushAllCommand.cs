namespace Galmeria.RepositoryCommands.VCS;

/// <summary>
/// Sends every local commit the server project lacks, with its branch and transactions.
/// </summary>
public sealed class PushAllCommand
{
}
