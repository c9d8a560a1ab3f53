namespace Galmeria.Collaboration.ServerDataProvider;

/// <summary>
/// The data folder named in the server's settings cannot be used: it is not set, cannot be created or is held by another server.
/// </summary>
public sealed class DataFolderException : Exception
{
    public DataFolderException(string message)
        : base(message)
    {
    }

    public DataFolderException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
