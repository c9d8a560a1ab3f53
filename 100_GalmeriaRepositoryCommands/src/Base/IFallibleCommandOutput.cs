namespace Galmeria.RepositoryCommands.Base;

/// <summary>
/// What a command that can fail hands back: its result when it succeeded, the reason when it did not.
/// </summary>
public interface IFallibleCommandOutput<out T>
{
    bool Succeeded { get; }

    /// <summary>The command's result; default when it failed.</summary>
    T? Result { get; }

    /// <summary>Why the command failed; null when it succeeded.</summary>
    string? ErrorMessage { get; }
}

internal sealed class FallibleCommandOutput<T> : IFallibleCommandOutput<T>
{
    private FallibleCommandOutput(bool succeeded, T? result, string? errorMessage)
    {
        Succeeded = succeeded;
        Result = result;
        ErrorMessage = errorMessage;
    }

    public bool Succeeded { get; }

    public T? Result { get; }

    public string? ErrorMessage { get; }

    public static FallibleCommandOutput<T> Success(T result) => new(true, result, null);

    public static FallibleCommandOutput<T> Failure(string errorMessage) => new(false, default, errorMessage);
}
