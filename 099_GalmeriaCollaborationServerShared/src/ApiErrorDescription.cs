namespace Galmeria.Collaboration.Server.Shared;

/// <summary>
/// The body of an error reply of the collaboration server: the message that tells the client what went wrong.
/// </summary>
public sealed class ApiErrorDescription
{
    public ApiErrorDescription(string message)
    {
        Guard.ThrowIf.Argument.IsNull(message, nameof(message));

        Message = message;
    }

    public string Message { get; }
}
