/*
 * Supplies the current project's model symbols folder, computed once at construction, and the
 * per-symbol cache folder inside it.
 */
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.Core.Container.ProjectScope;
using System.IO;

namespace Galmeria.GraphicSymbol
{
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class ModelGraphicSymbolsFoldersProvider : IModelGraphicSymbolsFoldersProvider
    {
        public ModelGraphicSymbolsFoldersProvider(IProjectLocation projectLocation,
                                                  IProjectGraphicSymbolsFoldersProvider projectGraphicSymbolsFoldersProvider)
        {
            Guard.ThrowIf.Argument.IsNull(projectLocation, nameof(projectLocation));
            Guard.ThrowIf.Argument.IsNull(projectGraphicSymbolsFoldersProvider, nameof(projectGraphicSymbolsFoldersProvider));

            GraphicSymbolsFolder = projectGraphicSymbolsFoldersProvider.Provide(projectLocation);
        }

        public string GraphicSymbolsFolder { get; }

        public string GetGraphicSymbolsCacheFolder(string originalFileName)
        {
            Guard.ThrowIf.Argument.IsNull(originalFileName, nameof(originalFileName));

            // Only the file name without its extension counts. So C:\Proj\ModelUgoBase\Pump.dwg
            // and a bare Pump.dwg both map to <GraphicSymbolsFolder>\Pump, and two files named
            // Pump.dwg in different places share one folder.
            return Path.Combine(GraphicSymbolsFolder, Path.GetFileNameWithoutExtension(originalFileName));
        }
    }
}
