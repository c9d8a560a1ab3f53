using Galmeria.Collaboration.VCS;

namespace Galmeria.RepositoryCommands.VCS;

/// <summary>
/// Moves the working copy to a commit.
/// </summary>
public sealed class CheckoutCommand
{
    public CheckoutCommand(CommitId commitId)
    {
        Guard.ThrowIf.Argument.IsNull(commitId, nameof(commitId));

        CommitId = commitId;
    }

    public CommitId CommitId { get; }
}
