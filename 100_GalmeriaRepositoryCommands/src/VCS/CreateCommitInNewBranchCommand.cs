namespace Galmeria.RepositoryCommands.VCS;

/// <summary>
/// Commits the local changes to a new branch that starts at the current commit.
/// </summary>
public sealed class CreateCommitInNewBranchCommand
{
    public CreateCommitInNewBranchCommand(string message, string branchName)
    {
        Guard.ThrowIf.Argument.IsNull(branchName, nameof(branchName));
        Guard.ThrowIf.Argument.IsNull(message, nameof(message));

        Message = message;
        BranchName = branchName;
    }

    public string Message { get; }

    public string BranchName { get; }
}
