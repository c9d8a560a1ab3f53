/*
 * Supplies the program-wide symbols folder under the local application data folder, plus a cache
 * folder for each of its symbols that is kept apart from the symbols themselves. Both base paths
 * are built once at construction.
 */
using Galmeria.Application;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using System.IO;

namespace Galmeria.GraphicSymbol
{
    [InstancePerRequest(typeof(IApplicationLifetimeTag))]
    internal sealed class ProgramGraphicSymbolsFolderProvider : IProgramGraphicSymbolsFolderProvider
    {
        private const string ProgramGraphicSymbolFolder = "ProgramUgoBase";
        private const string CacheFolderName = "GraphicSymbolsCache";
        private readonly string _globalCacheFolder;

        public ProgramGraphicSymbolsFolderProvider(IApplicationInformation applicationInformation)
        {
            Guard.ThrowIf.Argument.IsNull(applicationInformation, nameof(applicationInformation));

            GraphicSymbolsFolder = Path.Combine(applicationInformation.LocalAppDataFolder, ProgramGraphicSymbolFolder);
            _globalCacheFolder = Path.Combine(applicationInformation.LocalAppDataFolder, CacheFolderName);
        }

        public string GraphicSymbolsFolder { get; }

        public string GetGraphicSymbolsCacheFolder(string originalFileName)
        {
            Guard.ThrowIf.Argument.IsNull(originalFileName, nameof(originalFileName));

            // For example, Tank.dwg maps to
            // <LocalAppData>\GraphicSymbolsCache\ProgramUgoBase\Tank; the extra ProgramUgoBase
            // level is the same constant used as the symbols folder name.
            return Path.Combine(_globalCacheFolder,
                                ProgramGraphicSymbolFolder,
                                Path.GetFileNameWithoutExtension(originalFileName));
        }
    }
}
