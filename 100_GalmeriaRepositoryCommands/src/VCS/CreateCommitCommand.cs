namespace Galmeria.RepositoryCommands.VCS;

/// <summary>
/// Commits the local changes to the current branch.
/// </summary>
public sealed class CreateCommitCommand
{
    public CreateCommitCommand(string message)
    {
        Guard.ThrowIf.Argument.IsNull(message, nameof(message));

        Message = message;
    }

    public string Message { get; }
}
