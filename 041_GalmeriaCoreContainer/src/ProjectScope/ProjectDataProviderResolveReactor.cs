/*
 * Reacts when an IProjectDataProvider is resolved under the data-provider lifetime tag: the
 * injected project configuration decides whether the provider opens existing data or starts blank.
 * Preparing does nothing, so all work happens in OnResolving, before the provider is handed out.
 */
using Galmeria.Container;
using Galmeria.Core.Container.Attributes;

using Guard;

namespace Galmeria.Core.Container.ProjectScope
{
    [ResolveReactor(typeof(IDataProviderLifetimeTag))]
    internal sealed class ProjectDataProviderResolveReactor : ResolveReactor<IProjectDataProvider>
    {
        private readonly IProjectConfiguration _projectConfiguration;
        
        public ProjectDataProviderResolveReactor(IProjectConfiguration projectConfiguration)
        {
            Guard.ThrowIf.Argument.IsNull(projectConfiguration);
            
            _projectConfiguration = projectConfiguration;
        }

        /// <summary>
        /// Left empty because the choice depends only on the configuration, not on the component
        /// type.
        /// </summary>
        public override void OnPreparing(IComponentContext context, Type componentType)
        {
        }

        public override void OnResolving(IComponentContext context, ILifetime lifetime,
            IProjectDataProvider projectDataProvider)
        {
            Guard.ThrowIf.Argument.IsNull(projectDataProvider);
            
            // Exactly one of the two data methods runs on each OnResolving call.
            if (_projectConfiguration.OpenExisting)
            {
                projectDataProvider.OpenExistingData();
            }
            else
            {
                projectDataProvider.InitializeBlankData();
            }
        }
    }
}
