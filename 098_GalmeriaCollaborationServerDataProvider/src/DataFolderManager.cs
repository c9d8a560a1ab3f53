using Galmeria.Scaffolding;
using Microsoft.Extensions.Configuration;

namespace Galmeria.Collaboration.ServerDataProvider;

/// <summary>
/// Takes the data folder from the setting "DataFolder", creates it when it is missing and holds a lock file in it,
/// so that a second server cannot work on the same projects; the lock is released on dispose.
/// </summary>
public sealed class DataFolderManager : BaseDisposable, IDataFolderManager
{
    public const string DataFolderKey = "DataFolder";

    private const string LockFileName = ".lock";

    private readonly FileStream _lockFile;

    public DataFolderManager(IConfiguration configuration)
    {
        Guard.ThrowIf.Argument.IsNull(configuration);

        var dataFolder = configuration[DataFolderKey];
        if (string.IsNullOrWhiteSpace(dataFolder))
            throw new DataFolderException($"The data folder is not set (setting \"{DataFolderKey}\").");

        try
        {
            DataFolder = Path.GetFullPath(dataFolder);
            Directory.CreateDirectory(DataFolder);
        }
        catch (Exception exception) when (exception is IOException or UnauthorizedAccessException or ArgumentException or NotSupportedException)
        {
            throw new DataFolderException($"The data folder \"{dataFolder}\" cannot be created: {exception.Message}", exception);
        }

        try
        {
            _lockFile = new FileStream(Path.Combine(DataFolder, LockFileName), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
        }
        catch (Exception exception) when (exception is IOException or UnauthorizedAccessException)
        {
            throw new DataFolderException($"The data folder \"{DataFolder}\" cannot be locked (is another server using it?): {exception.Message}", exception);
        }
    }

    public string DataFolder { get; }

    protected override void FreeManagedResources()
    {
        _lockFile.Dispose();
    }
}
