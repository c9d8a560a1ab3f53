namespace Galmeria.Collaboration.ServerDataProvider;

/// <summary>
/// Holds the server's data folder from start to shutdown.
/// </summary>
public interface IDataFolderManager : IDisposable
{
    /// <summary>The full path of the folder that keeps one subfolder per project.</summary>
    string DataFolder { get; }
}
