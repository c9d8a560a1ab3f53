namespace Galmeria.CollaborationClient;

/// <summary>
/// The collaboration server refused a request or could not be reached; the message is the server's own
/// error text where it sent one.
/// </summary>
public sealed class CollaborationServerException : Exception
{
    public CollaborationServerException(int statusCode, string message, Exception innerException)
        : base(message, innerException)
    {
        StatusCode = statusCode;
    }

    /// <summary>The HTTP status of the reply, 0 when no reply came.</summary>
    public int StatusCode { get; }
}
