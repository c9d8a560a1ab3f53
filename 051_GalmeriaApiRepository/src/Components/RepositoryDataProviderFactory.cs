/*
 * Assembles a RepositoryDataProvider by hand from a RepositoryScope instead of through a
 * container. It first resolves the project data provider resolve reactor and runs its OnResolving
 * hook on six collaboration project data providers, then resolves every constructor argument from
 * the same scope. Because the scope caches one instance per type, the providers handled by the
 * reactor are the same instances that any later resolution from this scope returns.
 */
using Galmeria.Collaboration.VCS.Utils.Commits;
using Galmeria.Container;
using Galmeria.Core.Container.ProjectScope;
using Galmeria.ModelsRepository;
using Galmeria.ModelsRepository.CollaborationDataProvider;
using Galmeria.ModelsRepository.CollaborationDataProvider.BranchesProvider;
using Galmeria.ModelsRepository.CollaborationDataProvider.Commits;
using Galmeria.ModelsRepository.CollaborationDataProvider.LocalChangesProvider;
using Galmeria.ModelsRepository.CollaborationDataProvider.RemoteServer;
using Galmeria.ModelsRepository.CollaborationDataProvider.TransactionsProvider;
using Galmeria.ModelsRepository.CollaborationDataProvider.WorkingCopy;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.DataProviderAccess;

namespace Galmeria.Api.Repository.Components;

internal static class RepositoryDataProviderFactory
{
    public static IRepositoryDataProvider Create(RepositoryScope repositoryScope)
    {
        Guard.ThrowIf.Argument.IsNull(repositoryScope, nameof(repositoryScope));

        // ********** Инициализация ResolveReactor'ов **********///
        var projectDataProviderResolveReactor = repositoryScope.Resolve<ProjectDataProviderResolveReactor>();

        // группа провайдеров Collaboration
        projectDataProviderResolveReactor.OnResolving(new FakeComponentContext(), repositoryScope.Resolve<ILifetime>(),
            repositoryScope.Resolve<IBranchesProjectDataProvider>());
        projectDataProviderResolveReactor.OnResolving(new FakeComponentContext(), repositoryScope.Resolve<ILifetime>(),
            repositoryScope.Resolve<ICommitsProjectDataProvider>());
        projectDataProviderResolveReactor.OnResolving(new FakeComponentContext(), repositoryScope.Resolve<ILifetime>(),
            repositoryScope.Resolve<ILocalChangesProjectDataProvider>());
        projectDataProviderResolveReactor.OnResolving(new FakeComponentContext(), repositoryScope.Resolve<ILifetime>(),
            repositoryScope.Resolve<IRemoteServerProjectDataProvider>());
        projectDataProviderResolveReactor.OnResolving(new FakeComponentContext(), repositoryScope.Resolve<ILifetime>(),
            repositoryScope.Resolve<ITransactionsProjectDataProvider>());
        projectDataProviderResolveReactor.OnResolving(new FakeComponentContext(), repositoryScope.Resolve<ILifetime>(),
            repositoryScope.Resolve<IWorkingCopyProjectDataProvider>());

        // The reactor calls come first, so all six providers have been through OnResolving before
        // RepositoryDataProvider is constructed. If any of these types is missing from the scope
        // chain, Resolve throws InvalidOperationException.
        return new RepositoryDataProvider(
            repositoryScope.Resolve<IProjectConfiguration>(),
            repositoryScope.Resolve<IWorkingCopyController>(),
            repositoryScope.Resolve<IConcurrentTypeDefinitionSchema>(),
            repositoryScope.Resolve<IConcurrentRepositoryDataSchema>(),
            repositoryScope.Resolve<IRepositoryEventPublisher>(),

            repositoryScope.Resolve<ICommitsProvider>(),
            repositoryScope.Resolve<ILocalChangesProvider>(),
            repositoryScope.Resolve<ITransactionsProvider>(),
            repositoryScope.Resolve<IBranchesProvider>(),

            repositoryScope.Resolve<IRepositoryEventReactorController>(),

            repositoryScope.Resolve<ITransientModel>(),
            repositoryScope.Resolve<IConcurrentGuidCreator>());
    }
}
