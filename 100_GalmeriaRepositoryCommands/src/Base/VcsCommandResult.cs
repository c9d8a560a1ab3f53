namespace Galmeria.RepositoryCommands.Base;

/// <summary>
/// The outcome of an exchange with the collaboration server (pull, push): whether it went through and,
/// when not, why (the server's own message where it sent one).
/// </summary>
public sealed class VcsCommandResult : IFallibleCommandOutput<EmptyOutput>
{
    private VcsCommandResult(bool succeeded, string? errorMessage)
    {
        Succeeded = succeeded;
        ErrorMessage = errorMessage;
    }

    public bool Succeeded { get; }

    public EmptyOutput? Result => Succeeded ? EmptyOutput.Instance : null;

    public string? ErrorMessage { get; }

    public static VcsCommandResult Success { get; } = new(true, null);

    public static VcsCommandResult Failure(string errorMessage) => new(false, errorMessage);

    public override string ToString() => Succeeded ? "Succeeded" : "Failed: " + ErrorMessage;
}
