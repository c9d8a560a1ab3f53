/*
 * Watches the model and program symbol folders for DWG files and turns file-system notifications
 * into broker events. Created or changed files raise a metadata-missing event carrying the cache
 * folder for that path, deleted files raise a removal event, and renames raise both. Every handler
 * runs under _syncRoot and returns early once _disposed is set, because FileSystemWatcher raises
 * events on pool threads that may still be running during disposal. Repeated notifications for one
 * path within 200 ms are dropped, based on the time each notification was handled.
 */
using Galmeria.Core.Container.Attributes;
using Galmeria.EventBroker;
using Galmeria.GraphicSymbol.EventArgs;
using Galmeria.Scaffolding;
using System;
using System.Collections.Generic;
using System.IO;

namespace Galmeria.GraphicSymbol
{
    [InstancePerMatchingLifetimeScope(typeof(Galmeria.Core.Container.LifetimeScopes.IProjectLifetimeTag))]
    internal sealed class GraphicSymbolInFileSystemWatcher : BaseDisposable
    {
        private const string DwgExtension = ".dwg";

        /// <summary>
        /// Window for dropping duplicate Changed or Created notifications. The times compared are
        /// when each notification was handled, not the file's own write time.
        /// </summary>
        private const int DateTimeToleranceInMilliseconds = 200;

        /// <summary>
        /// Last handled time per full path. This is a plain Dictionary, touched only under
        /// _syncRoot.
        /// </summary>
        private readonly Dictionary<string, DateTime> _lastChangeTimeCache = new Dictionary<string, DateTime>();

        private readonly IGraphicSymbolFolderProvider _folderProvider;
        private readonly IConcurrentEventPublisher _eventPublisher;
        private readonly IReadOnlyList<FileSystemWatcher> _watchers;
        private readonly object _syncRoot = new object();

        private bool _disposed;

        public GraphicSymbolInFileSystemWatcher(IGraphicSymbolFolderProvider folderProvider,
                                                IConcurrentEventPublisher eventPublisher)
        {
            Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
            Guard.ThrowIf.Argument.IsNull(folderProvider, nameof(folderProvider));

            _folderProvider = folderProvider;
            _eventPublisher = eventPublisher;
            _watchers = new List<FileSystemWatcher>()
            {
                CreateWatcher(folderProvider.ModelFolder),
                CreateWatcher(folderProvider.ProgramFolder)
            };
        }

        private FileSystemWatcher CreateWatcher(string folder)
        {
            // The FileSystemWatcher constructor throws for a folder that does not exist, so the
            // folder is created first.
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }

            // Only the top folder is watched, because IncludeSubdirectories keeps its default of
            // false, and only names matching *.dwg are reported.
            var watcher = new FileSystemWatcher(folder)
            {
                NotifyFilter = NotifyFilters.FileName
                             | NotifyFilters.DirectoryName
                             | NotifyFilters.LastWrite,
                Filter = $"*{DwgExtension}"
            };
            watcher.Changed += OnChanged;
            watcher.Created += OnChanged;
            watcher.Renamed += OnRenamed;
            watcher.Deleted += OnDeleted;

            watcher.EnableRaisingEvents = true;

            return watcher;
        }

        private void OnChanged(object source, FileSystemEventArgs e)
        {
            lock (_syncRoot)
            {
                if (_disposed)
                {
                    return;
                }

                var filePath = e.FullPath;
                // The file may already be gone by the time the event is handled; nothing is
                // published then.
                if (!File.Exists(filePath))
                {
                    return;
                }

                var currentWriteTime = DateTime.Now;
                // Example: a notification at .000 publishes and is stored; one at .150 is dropped
                // (150 ms is within 200) without updating the stored time; one at .300 publishes
                // (300 ms after .000).
                if (_lastChangeTimeCache.TryGetValue(filePath, out DateTime lastWriteTime))
                {
                    if (EqualsWithTolerance(lastWriteTime, currentWriteTime))
                    {
                        return;
                    }
                }

                _lastChangeTimeCache[filePath] = currentWriteTime;

                PublishGraphicSymbolMetaDataMissingEvent(filePath);
            }

            // Uses the absolute difference, so the order of the arguments does not matter.
            static bool EqualsWithTolerance(DateTime currentWriteTime, DateTime lastWriteTime)
            {
                return Math.Abs((currentWriteTime - lastWriteTime).TotalMilliseconds) <=
                       DateTimeToleranceInMilliseconds;
            }
        }

        private void OnRenamed(object source, RenamedEventArgs e)
        {
            lock (_syncRoot)
            {
                if (_disposed)
                {
                    return;
                }

                var newPath = e.FullPath;
                var oldPath = e.OldFullPath;

                // The old path is announced as removed whatever the new name is, so renaming
                // Pump.dwg to Pump.bak drops the symbol.
                PublishGraphicSymbolRemovedEvent(oldPath);

                _lastChangeTimeCache.Remove(oldPath);

                var extension = Path.GetExtension(newPath);

                if (!DwgExtension.Equals(extension, StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }

                if (!File.Exists(newPath))
                {
                    return;
                }

                // Recording the time here suppresses a Changed notification for the new name that
                // arrives within 200 ms.
                _lastChangeTimeCache[newPath] = DateTime.Now;

                PublishGraphicSymbolMetaDataMissingEvent(newPath);
            }
        }

        private void OnDeleted(object source, FileSystemEventArgs e)
        {
            lock (_syncRoot)
            {
                if (_disposed)
                {
                    return;
                }

                string filePath = e.FullPath;

                // There is no existence check here; the removal is published although the file is
                // already gone.
                _lastChangeTimeCache.Remove(filePath);
                PublishGraphicSymbolRemovedEvent(filePath);
            }
        }

        private void PublishGraphicSymbolMetaDataMissingEvent(string path)
        {
            // The event also carries the cache folder the folder provider picks for this path.
            _eventPublisher.Publish(typeof(object),
                                    new GraphicSymbolMetaDataMissingEventArgs(path,
                                                                              _folderProvider.GetMetadataFolder(path)));
        }

        private void PublishGraphicSymbolRemovedEvent(string path)
        {
            _eventPublisher.Publish(typeof(object), new GraphicSymbolRemovedEventArgs(path));
        }

        protected override void FreeManagedResources()
        {
            // Taking the lock waits for any running handler to finish; handlers that start later
            // see _disposed and return.
            lock (_syncRoot)
            {
                foreach (FileSystemWatcher watcher in _watchers)
                {
                    watcher.Changed -= OnChanged;
                    watcher.Created -= OnChanged;
                    watcher.Renamed -= OnRenamed;
                    watcher.Deleted -= OnDeleted;
                    watcher.Dispose();
                }

                _disposed = true;
            }
        }
    }
}
