/*
 * Stands in for an isolated lifetime factory by building a new RepositoryScope on each Create call
 * and handing out that scope's repository data provider. Disposing the returned wrapper disposes
 * the whole scope, which releases the components it built in reverse creation order.
 */
using Galmeria.Container;
using Galmeria.Core.Container.ProjectScope;
using Galmeria.ModelsRepository.DataProviderAccess;

namespace Galmeria.Api.Repository.Components;

internal sealed class FakeIsolatedLifetimeFactory : IIsolatedLifetimeFactory<IDataProviderLifetimeTag, IRepositoryDataProvider>
{
    private sealed class FakeIsolatedLifetimeWrapper : IIsolatedLifetimeWrapper<IRepositoryDataProvider>
    {
        private readonly RepositoryScope _repositoryScope;
        
        public FakeIsolatedLifetimeWrapper(IRepositoryDataProvider value, RepositoryScope repositoryScope)
        {
            Guard.ThrowIf.Argument.IsNull(repositoryScope, nameof(repositoryScope));
            _repositoryScope = repositoryScope;

            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            Value = value;
        }
        
        public void Dispose()
        {
             _repositoryScope.Dispose();
        }

        public IRepositoryDataProvider Value { get; }
    }
    
    private readonly ApplicationScope _applicationScope;

    public FakeIsolatedLifetimeFactory(ApplicationScope applicationScope)
    {
        Guard.ThrowIf.Argument.IsNull(applicationScope, nameof(applicationScope));
        _applicationScope = applicationScope;
    }
    
    public IIsolatedLifetimeWrapper<IRepositoryDataProvider> Create(params object[] objects)
    {
        Guard.ThrowIf.Argument.IsNull(objects, nameof(objects));
        
        // The arguments are sorted by type. All external repository data providers are kept, but
        // only the first project location and the first project configuration are used; a call
        // that lacks either one throws InvalidOperationException from First.
        var repositoryDataProviders = objects.Where(o => o is IExternalRepositoryDataProvider).Cast<IExternalRepositoryDataProvider>().ToList();
        IProjectLocation projectLocation = objects.Where(o => o is IProjectLocation).Cast<IProjectLocation>().First();
        IProjectConfiguration projectConfiguration = objects.Where(o => o is IProjectConfiguration).Cast<IProjectConfiguration>().First();
        
        var repositoryScope = new RepositoryScope(_applicationScope, repositoryDataProviders, projectLocation, projectConfiguration); 
        // The wrapper owns the scope, so the caller must dispose it to release everything that
        // resolving the provider created.
        return new FakeIsolatedLifetimeWrapper(repositoryScope.Resolve<IRepositoryDataProvider>(), repositoryScope);
    }
}
