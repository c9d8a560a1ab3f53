/*
 * Stores the working copy's current commit id in a seekable data stream at the project location
 * and keeps a cached copy in memory. The cache stays EmptyId until OpenExistingData reads it from
 * the stream.
 */
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.ProjectScope;
using Galmeria.Collaboration.VCS;
using Galmeria.Collaboration.VCS.Extensions;
using Galmeria.DataStream;
using Galmeria.Scaffolding;

namespace Galmeria.ModelsRepository.CollaborationDataProvider.WorkingCopy;

[InstancePerMatchingLifetimeScope(typeof(IDataProviderLifetimeTag))]
internal sealed class WorkingCopyProjectDataProvider : BaseDisposable, IProjectDataProvider, IWorkingCopyProjectDataProvider
{
    private readonly ISeekableDataStream _dataStream;
    /// <summary>
    /// This is the cached value returned by the getter; it starts as EmptyId.
    /// </summary>
    private CommitId _currentCommitId;

    public WorkingCopyProjectDataProvider(IProjectConfiguration projectConfiguration, IConcurrentBinaryDataStreamFactory dataStreamFactory)
    {
        Guard.ThrowIf.Argument.IsNull(projectConfiguration);
        Guard.ThrowIf.Argument.IsNull(dataStreamFactory);
        // The factory opens files as seekable streams; this class rewrites its file from the start.
        _dataStream = (ISeekableDataStream)dataStreamFactory.CreateDataStream(projectConfiguration.ProjectLocation.FullPath, projectConfiguration.IsReadOnly);
        _currentCommitId = CommitId.EmptyId;
    }

    public CommitId CurrentCommitId
    {
        get
        {
            ThrowIfDisposed();
            return _currentCommitId;
        }
        set
        {
            ThrowIfDisposed();
            Guard.ThrowIf.Argument.IsNull(value);
            // The id is rewritten from the start of the stream, and trimming drops leftover bytes
            // of a longer previous id. The cache is updated last, so it is unchanged if writing
            // throws.
            _dataStream.SeekToBegin();
            _dataStream.SerializeCommitId(value);
            _dataStream.TrimLengthToCurrentPosition();
            _dataStream.Flush();
            _currentCommitId = value;
        }
    }

    public void OpenExistingData()
    {
        ThrowIfDisposed();
        // The id is read from the stream's current position, without seeking first.
        _currentCommitId = _dataStream.DeserializeCommitId();
    }

    public void InitializeBlankData()
    {
        ThrowIfDisposed();
        // The cache already holds EmptyId from the constructor, so only the stream is written.
        _dataStream.SerializeCommitId(CommitId.EmptyId);
        _dataStream.TrimLengthToCurrentPosition();
        _dataStream.Flush();
    }

    protected override void FreeManagedResources()
    {
        _dataStream.Dispose();
    }
}
