/*
 * Keeps the project's loaded graphic symbols in a thread-safe dictionary keyed by full file path,
 * and announces every change as a GraphicSymbolDataInMemoryCacheChangedEventArgs. Batches of
 * metadata-updated events make it reload an entry through the file cache and store it with
 * AddOrUpdate. Batches of removal events drop the entry and dispose its bitmap. The cache owns
 * each stored GraphicSymbolData: replacing or removing an entry, or disposing the cache, disposes
 * the image that entry held.
 */
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.EventBroker;
using Galmeria.EventBroker.Strategies;
using Galmeria.GraphicSymbol.EventArgs;
using Galmeria.Scaffolding;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Galmeria.GraphicSymbol
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentGraphicSymbolDataInMemoryCache : BaseDisposable,
                                                                     IConcurrentGraphicSymbolDataInMemoryCache,
                                                                     IConcurrentEventSubscriber<object,
                                                                         GraphicSymbolMetaDataCacheEntryUpdatedEventArgs,
                                                                         IPublicationByTimerStrategy,
                                                                         IAnyThreadExecutorStrategy>,
                                                                     IConcurrentEventSubscriber<object,
                                                                         GraphicSymbolRemovedEventArgs,
                                                                         IPublicationByTimerStrategy,
                                                                         IAnyThreadExecutorStrategy>
    {
        /// <summary>
        /// The key is the rooted path built by GetFullPath, even when the stored data keeps only
        /// the file name in Path; for example, a model symbol stored as Pump.dwg sits under
        /// &lt;ModelFolder&gt;\Pump.dwg.
        /// </summary>
        private readonly ConcurrentDictionary<string, GraphicSymbolData> _cache = new ConcurrentDictionary<string, GraphicSymbolData>();
        private readonly IGraphicSymbolGlobalFileCache _provider;
        private readonly IConcurrentEventPublisher _publisher;
        private readonly IGraphicSymbolFolderProvider _folderProvider;

        public ConcurrentGraphicSymbolDataInMemoryCache(IGraphicSymbolGlobalFileCache provider,
                                                        IConcurrentEventPublisher publisher,
                                                        IGraphicSymbolFolderProvider folderProvider)
        {
            Guard.ThrowIf.Argument.IsNull(provider, nameof(provider));
            Guard.ThrowIf.Argument.IsNull(publisher, nameof(publisher));
            Guard.ThrowIf.Argument.IsNull(folderProvider, nameof(folderProvider));

            _provider = provider;
            _publisher = publisher;
            _folderProvider = folderProvider;
        }

        public IReadOnlyList<GraphicSymbolData> Provide()
        {
            // Copies the values into a new list, so callers get a snapshot that later adds and
            // removes don't change.
            return _cache.Values.ToList();
        }

        public bool TryGetGraphicSymbolByPath(string path,
                                              [MaybeNullWhen(false)]
                                              out GraphicSymbolData data)
        {
            Guard.ThrowIf.Argument.IsNull(path, nameof(path));

            // Resolving the path first lets a relative name and its rooted form find the same
            // entry.
            string fullPath = GetFullPath(path);
            return _cache.TryGetValue(fullPath, out data);
        }

        public void AddOrUpdate(GraphicSymbolData data)
        {
            Guard.ThrowIf.Argument.IsNull(data, nameof(data));

            string fullPath = GetFullPath(data.Path.Path);

            // Both stay null when the key is new, which marks the published event as an addition
            // rather than a replacement.
            string? oldHierarchy = null;
            string? oldPath = null;

            _cache.AddOrUpdate(fullPath,
                               _ => data,
                               (path, oldData) =>
                               {
                                   // The replaced entry's hierarchy and key go into the change
                                   // event. oldPath is the dictionary key, so it is the full path
                                   // even if the data held only a file name.
                                   oldHierarchy = oldData.Hierarchy;
                                   oldPath = path;

                                   // The old bitmap is released here, so anyone still holding the
                                   // replaced GraphicSymbolData must not draw its Image.
                                   oldData.Dispose();

                                   return data;
                               });

            // Published after the dictionary has been updated, so the new data is already in place
            // when the event goes out.
            _publisher.Publish(typeof(object),
                               new GraphicSymbolDataInMemoryCacheChangedEventArgs(data,
                                                                                  oldHierarchy,
                                                                                  oldPath));
        }

        public Task OnRaise(EventPack<GraphicSymbolMetaDataCacheEntryUpdatedEventArgs> pack)
        {
            Guard.ThrowIf.Argument.IsNull(pack, nameof(pack));

            foreach (EventMessage<GraphicSymbolMetaDataCacheEntryUpdatedEventArgs> message in pack)
            {
                // TryProvide returns false when the metadata or preview file is missing or older
                // than the symbol; the current entry, if any, is then left as it is.
                if (_provider.TryProvide(message.EventArgs.DocumentPath, out GraphicSymbolData? data))
                {
                    AddOrUpdate(data);
                }
            }

            return Task.CompletedTask;
        }

        public Task OnRaise(EventPack<GraphicSymbolRemovedEventArgs> pack)
        {
            Guard.ThrowIf.Argument.IsNull(pack, nameof(pack));

            foreach (EventMessage<GraphicSymbolRemovedEventArgs> eventMessage in pack)
            {
                // The event path is used as the key unchanged, without GetFullPath.
                if (_cache.TryRemove(eventMessage.EventArgs.Path, out GraphicSymbolData? data))
                {
                    // A null data argument marks the event as a removal. The bitmap is disposed
                    // only after the event has been built from the entry.
                    _publisher.Publish(typeof(object),
                                       new GraphicSymbolDataInMemoryCacheChangedEventArgs(null,
                                                                                          data.Hierarchy,
                                                                                          data.Path.Path));
                    data.Dispose();
                }
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Disposes every stored bitmap but leaves the dictionary entries in place.
        /// </summary>
        protected override void FreeManagedResources()
        {
            foreach (GraphicSymbolData data in _cache.Values)
            {
                data.Dispose();
            }
        }

        /// <summary>
        /// Rooted paths are returned unchanged; a relative one is taken to be inside the model
        /// folder, so Valve.dwg becomes &lt;ModelFolder&gt;\Valve.dwg.
        /// </summary>
        private string GetFullPath(string path)
        {
            if (Path.IsPathRooted(path))
            {
                return path;
            }

            return Path.Combine(_folderProvider.ModelFolder, path);
        }
    }
}
