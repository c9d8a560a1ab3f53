/*
 * Base for providers that keep a list of T in memory and in one file under the project's
 * WorkingCopy folder, each item written by the given serializer. The file is just the items one
 * after another. Opening reads them until the end, adding appends at the end, and RewriteItems
 * writes the kept items from the start and trims what follows. Every open, reset, add and rewrite
 * increases Version, which derived classes compare to tell when something built from Items needs
 * rebuilding.
 */
using Galmeria.Collaboration.Serialization;
using Galmeria.Core.Container.ProjectScope;
using Galmeria.DataStream;
using Galmeria.Scaffolding;

namespace Galmeria.ModelsRepository.CollaborationDataProvider
{
	/// <summary>
	/// A list of items kept in one file of the project's working copy folder: items are appended at the end,
	/// a removal rewrites the file.
	/// </summary>
	internal abstract class SerializedListProjectDataProvider<T>: BaseDisposable, IProjectDataProvider
	{
		private const string DataFolder = "WorkingCopy";

		private readonly ISeekableDataStream _dataStream;
		private readonly ISerializer<T> _serializer;
		/// <summary>
		/// Holds the items in the same order as the file.
		/// </summary>
		private readonly List<T> _items = new List<T>();

		protected SerializedListProjectDataProvider( IProjectConfiguration projectConfiguration, IConcurrentSeekableBinaryDataStreamFactory dataStreamFactory,
			ISerializer<T> serializer, string fileName )
		{
			Guard.ThrowIf.Argument.IsNull( projectConfiguration, nameof( projectConfiguration ) );
			Guard.ThrowIf.Argument.IsNull( dataStreamFactory, nameof( dataStreamFactory ) );
			Guard.ThrowIf.Argument.IsNull( serializer, nameof( serializer ) );

			var dataStreamPath = Path.Combine( projectConfiguration.ProjectLocation.Directory, DataFolder, fileName );
			_dataStream = dataStreamFactory.CreateSeekableDataStream( dataStreamPath, projectConfiguration.IsReadOnly );
			_serializer = serializer;
		}

		/// <summary>
		/// Grows with every change of the list.
		/// </summary>
		protected int Version { get; private set; }

		protected IReadOnlyList<T> Items
		{
			get
			{
				ThrowIfDisposed();
				return _items;
			}
		}

		public void OpenExistingData()
		{
			ThrowIfDisposed();
			_dataStream.SeekToBegin();
			// With no count stored, items are deserialized until the stream position equals its
			// length.
			while( _dataStream.Position != _dataStream.Length )
			{
				_items.Add( _serializer.Deserialize( _dataStream ) );
			}
			Version++;
		}

		public void InitializeBlankData()
		{
			ThrowIfDisposed();
			_items.Clear();
			Version++;
			_dataStream.SeekToBegin();
			// Seeking to the start and trimming there leaves an empty file.
			_dataStream.TrimLengthToCurrentPosition();
			_dataStream.Flush();
		}

		protected void AddItems( IReadOnlyCollection<T> items )
		{
			ThrowIfDisposed();
			Guard.ThrowIf.Argument.IsNull( items, nameof( items ) );

			_dataStream.Seek( 0, SeekOrigin.End );
			foreach( var item in items )
			{
				_serializer.Serialize( _dataStream, item );
			}
			_dataStream.Flush();
			// The in-memory list is extended only after the new bytes are written and flushed.
			_items.AddRange( items );
			Version++;
		}

		protected void RewriteItems( Predicate<T> keep )
		{
			ThrowIfDisposed();

			// Drops every item for which keep returns false. For example, with 5 items and keep
			// false for 2, the 3 that remain are written back.
			_items.RemoveAll( item => !keep( item ) );
			Version++;
			_dataStream.SeekToBegin();
			foreach( var item in _items )
			{
				_serializer.Serialize( _dataStream, item );
			}
			// Trims the bytes the removed items used to occupy at the end of the old content.
			_dataStream.TrimLengthToCurrentPosition();
			_dataStream.Flush();
		}

		protected override void FreeManagedResources()
		{
			_dataStream.Dispose();
		}
	}
}
