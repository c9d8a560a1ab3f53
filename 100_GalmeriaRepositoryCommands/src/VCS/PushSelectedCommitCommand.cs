using Galmeria.Collaboration.VCS;

namespace Galmeria.RepositoryCommands.VCS;

/// <summary>
/// Sends one commit and its ancestors that the server project lacks.
/// </summary>
public sealed class PushSelectedCommitCommand
{
    public PushSelectedCommitCommand(CommitId commitId)
    {
        Guard.ThrowIf.Argument.IsNull(commitId, nameof(commitId));

        CommitId = commitId;
    }

    public CommitId CommitId { get; }
}
