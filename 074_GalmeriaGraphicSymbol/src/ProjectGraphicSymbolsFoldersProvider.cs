/*
 * Derives a project's model symbols folder as the ModelUgoBase subfolder of its directory. It
 * keeps no state, so one instance serves any project passed in.
 */
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.Core.Container.ProjectScope;
using System.IO;

namespace Galmeria.GraphicSymbol
{
    [InstancePerRequest(typeof(IApplicationLifetimeTag))]
    internal sealed class ProjectGraphicSymbolsFoldersProvider : IProjectGraphicSymbolsFoldersProvider
    {
        private const string ModelGraphicSymbolsFolder = "ModelUgoBase";

        public string Provide(IProjectLocation projectLocation)
        {
            Guard.ThrowIf.Argument.IsNull(projectLocation, nameof(projectLocation));

            // For example, the project directory C:\Proj gives C:\Proj\ModelUgoBase.
            return Path.Combine(projectLocation.Directory, ModelGraphicSymbolsFolder);
        }
    }
}
