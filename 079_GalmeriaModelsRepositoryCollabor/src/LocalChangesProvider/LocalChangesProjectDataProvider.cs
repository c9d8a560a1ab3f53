/*
 * Keeps the project's list of local transaction ids in a binary file, WorkingCopy/local.changes
 * under the project directory, and mirrors that list in memory. InitializeBlankData writes a fresh
 * file holding only a start marker, and OpenExistingData checks that marker and loads the stored
 * ids, so one of the two is expected to run before changes are added or rolled back. AddChanges
 * and Rollback pass the stream to the serializer, cut the file at the stream's new position, flush
 * it, and only then update the in-memory list. Version counts the updates made to the data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Galmeria.Collaboration.VCS;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.ProjectScope;
using Galmeria.DataStream;
using Galmeria.Collections.WriteProtected.ReadOnly.List;
using Galmeria.Scaffolding;

namespace Galmeria.ModelsRepository.CollaborationDataProvider.LocalChangesProvider
{
    /// <summary>
    /// Provides local changes data
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IDataProviderLifetimeTag))]
    internal sealed class LocalChangesProjectDataProvider : BaseDisposable, IProjectDataProvider, ILocalChangesProjectDataProvider
    {
        /// <summary>
        /// Together with ChangesFile this gives the path &lt;project
        /// directory&gt;/WorkingCopy/local.changes that the constructor builds.
        /// </summary>
        private const string ChangesFolder = "WorkingCopy";
        private const string ChangesFile = "local.changes";
        /// <summary>
        /// Header value written at offset zero by InitializeBlankData and compared by
        /// OpenExistingData; any other leading long makes opening fail.
        /// </summary>
        private const long LocalChangesStartMagicNumber = 4498092600647182396L;

        private readonly ISeekableByMarkersDataStream _dataStream;
        private readonly ILocalChangesSerializer _localChangesSerializer;
        
        /// <summary>
        /// Incremented by AddChanges, OpenExistingData and InitializeBlankData, so callers can
        /// compare it to tell whether the data changed.
        /// </summary>
        private int _version;
        
        /// <summary>
        /// In-memory copy of the stored ids in append order; Rollback removes entries from its end.
        /// </summary>
        private readonly List<TransactionId> _localChanges = new List<TransactionId>(); 

        /// <summary>
        /// Initializes new instance of <see cref="LocalChangesProjectDataProvider"/> type.
        /// </summary>     
        public LocalChangesProjectDataProvider(
            IProjectConfiguration projectConfiguration,
            IConcurrentSeekableByMarkersBinaryDataStreamFactory dataStreamFactory,
            ILocalChangesSerializer localChangesSerializer)
        {
            Guard.ThrowIf.Argument.IsNull(projectConfiguration, nameof(projectConfiguration));
            Guard.ThrowIf.Argument.IsNull(dataStreamFactory, nameof(dataStreamFactory));
            Guard.ThrowIf.Argument.IsNull(localChangesSerializer, nameof(localChangesSerializer));
            
            var dataStreamPath = Path.Combine(projectConfiguration.ProjectLocation.Directory, ChangesFolder, ChangesFile);
            // The stream is opened read-only when the project configuration is read-only.
            _dataStream = dataStreamFactory.CreateSeekableByMarkersDataStream(dataStreamPath, projectConfiguration.IsReadOnly);

            _localChangesSerializer = localChangesSerializer;
        }

        /// <inheritdoc cref="ILocalChangesProjectDataProvider.Version" />
        public int Version
        {
            get
            {
                ThrowIfDisposed();
                return _version;
            }
        }
        
        /// <inheritdoc cref="ILocalChangesProjectDataProvider.LocalChanges" />
        public ReadOnlyList<TransactionId> LocalChanges
        {
            get
            {
                ThrowIfDisposed();
                return _localChanges;
            }
        }
        
        /// <inheritdoc cref="ILocalChangesProjectDataProvider.AddChanges" />
        public void AddChanges(IReadOnlyCollection<TransactionId> transactionIds)
        {
            ThrowIfDisposed();
            Guard.ThrowIf.Argument.IsNull(transactionIds, nameof(transactionIds));

            // The serializer writes from the stream's current position; the trim then drops any
            // stale bytes beyond the new end before flushing.
            _localChangesSerializer.SerializeLocalChanges(_dataStream, transactionIds);
            _dataStream.TrimLengthToCurrentPosition();
            _dataStream.Flush();
            // The list changes only after the file write and flush succeed, so a throwing
            // serializer leaves memory unchanged.
            _localChanges.AddRange(transactionIds);

            _version++;
        }
        
        /// <inheritdoc cref="ILocalChangesProjectDataProvider.Rollback" />
        public void Rollback(int rolledBackTransactionIdsCount)
        {
            ThrowIfDisposed();
            _localChangesSerializer.Rollback(_dataStream, rolledBackTransactionIdsCount);
            _dataStream.TrimLengthToCurrentPosition();
            _dataStream.Flush();
            // Removes the last N ids; for example, with 5 ids and a count of 2, the entries at
            // indices 3 and 4 are removed.
            _localChanges.RemoveRange(_localChanges.Count - rolledBackTransactionIdsCount, rolledBackTransactionIdsCount);
        }

        private IReadOnlyList<TransactionId> DeserializeLocalChanges()
        {
            return _localChangesSerializer.DeserializeLocalChanges(_dataStream);
        }

        /// <inheritdoc cref="IProjectDataProvider.OpenExistingData" />
        public void OpenExistingData()
        {
            ThrowIfDisposed();
            _dataStream.SeekToBegin();
            // The first long in the file is the start marker; the serialized ids follow it.
            var startMagicNumber = _dataStream.DeserializeLong();

            if (startMagicNumber != LocalChangesStartMagicNumber)
            {
                throw new ArgumentException($"Start magic number of local changes {startMagicNumber} is invalid");
            }
            // Appends to the existing list, so a second call would add the stored ids again.
            _localChanges.AddRange(DeserializeLocalChanges());
            _version++;
        }

        /// <inheritdoc cref="IProjectDataProvider.InitializeBlankData" />
        public void InitializeBlankData()
        {
            ThrowIfDisposed();
            _dataStream.SeekToBegin();
            // After the trim the file holds only this marker, which OpenExistingData expects to
            // find.
            _dataStream.SerializeLong(LocalChangesStartMagicNumber);
            _dataStream.TrimLengthToCurrentPosition();
            _dataStream.Flush();
            _version++;
        }

        /// <inheritdoc />
        protected override void FreeManagedResources()
        {
            // Disposing the provider closes the file stream it created in the constructor.
            _dataStream.Dispose();
        }
    }
}
