/*
 * Builds concurrent repositories for a project location, taking every collaborator except the
 * location and its configuration from the application-wide container. OpenRepository and
 * OpenNewRepository each run the same null check, then build a ProjectConfiguration that differs
 * only in its first argument, and hand off to CreateRepository. The factory keeps no state, so
 * each call resolves the collaborators from the container again.
 */
using Galmeria.Api.Repository.Components;
using Galmeria.Core.Container.ProjectScope;
using Galmeria.Container;
using Galmeria.ModelsRepository;
using Galmeria.ModelsRepository.DataProviderAccess;
using Galmeria.ModelsRepository.Implementation;
using Galmeria.ModelsRepository.Implementation.Events;
using Galmeria.Collections.WriteProtected;
using Guard;
using Galmeria.Common.Logging;

namespace Galmeria.Api.Repository
{
    public sealed class ApiConcurrentRepositoryFactory
    {
        public IConcurrentRepository OpenRepository(IProjectLocation projectLocation)
        {
            // The guard runs before projectLocation.FullPath is read, so a null location raises an
            // argument exception rather than a null reference.
            Guard.ThrowIf.Argument.IsNull(projectLocation, nameof(projectLocation));

            // The first configuration argument is true here and false in OpenNewRepository; the
            // path, the later false and both nulls are the same in the two methods.
            return CreateRepository(projectLocation, new ProjectConfiguration(true, projectLocation.FullPath, false, null, null));
        }

        public IConcurrentRepository OpenNewRepository(IProjectLocation projectLocation)
        {
            Guard.ThrowIf.Argument.IsNull(projectLocation, nameof(projectLocation));

            return CreateRepository(projectLocation, new ProjectConfiguration(false, projectLocation.FullPath, false, null, null));
        }

        private IConcurrentRepository CreateRepository(IProjectLocation projectLocation, IProjectConfiguration projectConfiguration)
        {
            // The arguments are positional, so their order must follow the ConcurrentRepository
            // constructor, with the location and configuration between the model-changes factory
            // and the temporary repository.
            return new ConcurrentRepository(
                ApplicationScope.Instance.Resolve<ILifetime>(),
                ApplicationScope.Instance.Resolve<IConcurrentConnectionDataAccessProvider>(),
                ApplicationScope.Instance.Resolve<IConcurrentRepositoryDataProviderCreator>(),
                ApplicationScope.Instance.Resolve<IFactory<IRepositoryDataProvider, IModelChangesProcessor>>(),
                projectLocation, 
                projectConfiguration,
                ApplicationScope.Instance.Resolve<IConcurrentTemporaryRepositoryWithCommonDataProvider>(),
                ApplicationScope.Instance.Resolve<ILogger>());
        }
    }
}
