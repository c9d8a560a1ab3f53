/*
 * Builds a GraphicSymbolData for a DWG file from its cached metadata and preview files, provided
 * they are current. The folder provider locates the cache folder, the validator checks timestamps
 * and the metadata manager reads the JSON. The preview bytes are read under the shared accessor's
 * read lock.
 */
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;

namespace Galmeria.GraphicSymbol
{
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class GraphicSymbolGlobalFileCache : IGraphicSymbolGlobalFileCache
    {
        private readonly IGraphicSymbolFolderProvider _folderProvider;
        private readonly IGraphicSymbolCacheValidator _validator;

        private readonly IGraphicSymbolMetaDataCacheManager _metaDataManager;
        private readonly IConcurrentAccessor _concurrentAccessor;

        public GraphicSymbolGlobalFileCache(IGraphicSymbolFolderProvider folderProvider,
                                            IGraphicSymbolCacheValidator validator,
                                            IGraphicSymbolMetaDataCacheManager metaDataManager,
                                            IConcurrentAccessor concurrentAccessor)
        {
            Guard.ThrowIf.Argument.IsNull(metaDataManager, nameof(metaDataManager));
            Guard.ThrowIf.Argument.IsNull(validator, nameof(validator));
            Guard.ThrowIf.Argument.IsNull(folderProvider, nameof(folderProvider));
            Guard.ThrowIf.Argument.IsNull(concurrentAccessor, nameof(concurrentAccessor));

            _folderProvider = folderProvider;
            _validator = validator;
            _metaDataManager = metaDataManager;
            _concurrentAccessor = concurrentAccessor;
        }

        public bool TryProvide(string file,
                               [MaybeNullWhen(false)]
                               out GraphicSymbolData data)
        {
            Guard.ThrowIf.Argument.IsNull(file, nameof(file));

            string metaDataFolder = _folderProvider.GetMetadataFolder(file);

            var metaDataFilePath = Path.Combine(metaDataFolder,
                                                GraphicSymbolConstants.MetaDataFileName);

            var previewFile = Path.Combine(metaDataFolder,
                                           GraphicSymbolConstants.PreviewFileName);

            // False when either cache file is missing or older than the DWG. A missing DWG makes
            // the validator throw instead, and that exception passes through.
            if (!_validator.IsUpToDate(file, metaDataFilePath, previewFile))
            {
                data = null;
                return false;
            }

            GraphicSymbolMetaData metadata = _metaDataManager.LoadMetaData(metaDataFilePath);
            
            // The bytes are read in full and the Bitmap is built from a MemoryStream that is left
            // open. A GDI+ Bitmap needs its source stream for its whole lifetime, and this way no
            // handle on the preview file is kept.
            var bitmap = new Bitmap(new MemoryStream(_concurrentAccessor.PerformWithReadAccess(() => File.ReadAllBytes(previewFile))));
            
            // Model symbols keep only the file name, so C:\Proj\ModelUgoBase\Pump.dwg becomes
            // Pump.dwg; program symbols keep the full path.
            string path = _folderProvider.IsModelGraphicSymbol(file)
                ? Path.GetFileName(file)
                : file;

            // The metadata Description becomes the symbol's Name, and Category becomes its
            // Hierarchy.
            data = new GraphicSymbolData(metadata.Description,
                                          metadata.Category,
                                          path,
                                          bitmap);

            return true;
        }
    }
}
