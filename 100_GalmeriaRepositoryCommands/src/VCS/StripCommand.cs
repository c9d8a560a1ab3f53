using Galmeria.Collaboration.VCS;

namespace Galmeria.RepositoryCommands.VCS;

/// <summary>
/// Removes a local commit that is not on the server, with its descendants.
/// </summary>
public sealed class StripCommand
{
    public StripCommand(CommitId commitId)
    {
        Guard.ThrowIf.Argument.IsNull(commitId, nameof(commitId));

        CommitId = commitId;
    }

    public CommitId CommitId { get; }
}
