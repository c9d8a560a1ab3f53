/*
 * Keeps the server address, the server project name and the commit ids known to be on the server,
 * both in memory and in one file. The file holds the two strings first and then commit ids up to
 * the end of the stream. Appending known commits only writes at the end. Setting a new project,
 * clearing commits or initializing rewrites the whole file through Save. OpenExistingData reads
 * the file back into the properties and the list.
 */
using Galmeria.Collaboration.VCS;
using Galmeria.Collaboration.VCS.Extensions;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.ProjectScope;
using Galmeria.DataStream;
using Galmeria.Scaffolding;

namespace Galmeria.ModelsRepository.CollaborationDataProvider.RemoteServer;

/// <summary>
/// Stores the server address, the server project name and then the ids of the commits known to be on the server.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IDataProviderLifetimeTag))]
internal sealed class RemoteServerProjectDataProvider : BaseDisposable, IProjectDataProvider, IRemoteServerProjectDataProvider
{
    private const string DataFolder = "WorkingCopy";
    private const string DataFile = "remote.server";

    private readonly ISeekableDataStream _dataStream;
    /// <summary>
    /// In-memory mirror of the commit ids that follow the two strings in the file, kept in the same
    /// order.
    /// </summary>
    private readonly List<CommitId> _remoteKnownCommits = new();

    public RemoteServerProjectDataProvider(IProjectConfiguration projectConfiguration, IConcurrentBinaryDataStreamFactory dataStreamFactory)
    {
        Guard.ThrowIf.Argument.IsNull(projectConfiguration);
        Guard.ThrowIf.Argument.IsNull(dataStreamFactory);

        var dataStreamPath = Path.Combine(projectConfiguration.ProjectLocation.Directory, DataFolder, DataFile);
        // The factory opens files as seekable streams; Save rewrites the file from the start.
        _dataStream = (ISeekableDataStream)dataStreamFactory.CreateDataStream(dataStreamPath, projectConfiguration.IsReadOnly);
        // Both stay empty strings until OpenExistingData or SetNewRemoteProject sets them.
        ServerUrl = string.Empty;
        ServerProjectName = string.Empty;
    }

    public string ServerUrl { get; private set; }

    public string ServerProjectName { get; private set; }

    public IReadOnlyCollection<CommitId> RemoteKnownCommits => _remoteKnownCommits;

    public void SetNewRemoteProject(string serverUrl, string serverProjectName)
    {
        ThrowIfDisposed();
        Guard.ThrowIf.Argument.IsNull(serverUrl);
        Guard.ThrowIf.Argument.IsNull(serverProjectName);

        ServerUrl = serverUrl;
        ServerProjectName = serverProjectName;
        // A new project forgets every known commit, and Save then writes the file with the two
        // strings and no ids.
        _remoteKnownCommits.Clear();
        Save();
    }

    public void AddRemoteKnownCommits(IReadOnlyCollection<CommitId> commitIds)
    {
        ThrowIfDisposed();
        Guard.ThrowIf.Argument.IsNull(commitIds);

        // Appending at the end leaves the strings and earlier ids in place. The in-memory list is
        // extended only after the bytes are flushed.
        _dataStream.Seek(0, SeekOrigin.End);
        foreach (var commitId in commitIds)
        {
            _dataStream.SerializeCommitId(commitId);
        }
        _dataStream.Flush();
        _remoteKnownCommits.AddRange(commitIds);
    }

    public void ClearKnownCommits()
    {
        ThrowIfDisposed();
        _remoteKnownCommits.Clear();
        Save();
    }

    public void OpenExistingData()
    {
        ThrowIfDisposed();
        _dataStream.Seek(0, SeekOrigin.Begin);
        ServerUrl = _dataStream.DeserializeString();
        ServerProjectName = _dataStream.DeserializeString();
        // There is no count in the file: every byte after the two strings is read as commit ids
        // until the position reaches the length.
        while (_dataStream.Position != _dataStream.Length)
        {
            _remoteKnownCommits.Add(_dataStream.DeserializeCommitId());
        }
    }

    public void InitializeBlankData()
    {
        ThrowIfDisposed();
        // Writes the current values, which are two empty strings and no commits right after
        // construction.
        Save();
    }

    private void Save()
    {
        // The file is rewritten from its start, so the stream ends where the last commit id ends.
        _dataStream.Seek(0, SeekOrigin.Begin);
        _dataStream.SerializeString(ServerUrl);
        _dataStream.SerializeString(ServerProjectName);
        foreach (var commitId in _remoteKnownCommits)
        {
            _dataStream.SerializeCommitId(commitId);
        }
        // Cuts off bytes left from longer earlier content. For example, if the file held ten ids
        // and the list is now empty, only the two strings remain.
        _dataStream.TrimLengthToCurrentPosition();
        _dataStream.Flush();
    }

    protected override void FreeManagedResources()
    {
        _dataStream.Dispose();
    }
}
