/*
 * Tells model symbols apart from program symbols and routes each to its cache folder. ModelFolder
 * and ProgramFolder are read from the two underlying providers on every access. GetMetadataFolder
 * relies on IsModelGraphicSymbol to pick which provider builds the cache path.
 */
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using System;
using System.IO;

namespace Galmeria.GraphicSymbol
{
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class GraphicSymbolFolderProvider : IGraphicSymbolFolderProvider
    {
        private readonly IModelGraphicSymbolsFoldersProvider _modelGraphicSymbolsFoldersProvider;
        private readonly IProgramGraphicSymbolsFolderProvider _programGraphicSymbolsFolderProvider;

        public GraphicSymbolFolderProvider(IModelGraphicSymbolsFoldersProvider modelGraphicSymbolsFoldersProvider,
                                           IProgramGraphicSymbolsFolderProvider programGraphicSymbolsFolderProvider)
        {
            Guard.ThrowIf.Argument.IsNull(modelGraphicSymbolsFoldersProvider,
                                          nameof(modelGraphicSymbolsFoldersProvider));

            Guard.ThrowIf.Argument.IsNull(programGraphicSymbolsFolderProvider,
                                          nameof(programGraphicSymbolsFolderProvider));

            _modelGraphicSymbolsFoldersProvider = modelGraphicSymbolsFoldersProvider;
            _programGraphicSymbolsFolderProvider = programGraphicSymbolsFolderProvider;
        }

        public string ModelFolder => _modelGraphicSymbolsFoldersProvider.GraphicSymbolsFolder;
        public string ProgramFolder => _programGraphicSymbolsFolderProvider.GraphicSymbolsFolder;

        public string GetMetadataFolder(string filePath)
        {
            Guard.ThrowIf.Argument.IsNull(filePath, nameof(filePath));

            // A program symbol such as <LocalAppData>\ProgramUgoBase\Tank.dwg maps to
            // <LocalAppData>\GraphicSymbolsCache\ProgramUgoBase\Tank, and a model symbol Pump.dwg
            // maps to <ModelFolder>\Pump.
            if (!IsModelGraphicSymbol(filePath))
            {
                return _programGraphicSymbolsFolderProvider.GetGraphicSymbolsCacheFolder(filePath);
            }

            return _modelGraphicSymbolsFoldersProvider.GetGraphicSymbolsCacheFolder(filePath);
        }

        public bool IsModelGraphicSymbol(string path)
        {
            Guard.ThrowIf.Argument.IsNull(path, nameof(path));

            // A relative path always counts as a model symbol, which matches how the global file
            // cache and the in-memory cache keep model symbols by file name alone. A rooted path
            // counts only if it contains the model folder text anywhere, compared
            // case-insensitively, so C:\Proj\ModelUgoBase\Pump.dwg is a model symbol and a path
            // under the program folder is not.
            return !Path.IsPathRooted(path) || path.Contains(ModelFolder, StringComparison.OrdinalIgnoreCase);
        }
    }
}
