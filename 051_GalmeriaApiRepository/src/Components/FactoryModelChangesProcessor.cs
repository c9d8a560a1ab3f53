/*
 * Create ignores both the lifetime and the data provider and always returns the one
 * ModelChangesProcessor built with this factory, so every caller shares that instance.
 */
using Galmeria.Container;
using Galmeria.ModelsRepository.DataProviderAccess;
using Galmeria.ModelsRepository.Implementation.Events;

namespace Galmeria.Api.Repository.Components;

internal sealed class FactoryModelChangesProcessor : IFactory<IRepositoryDataProvider, IModelChangesProcessor>
{
    public IModelChangesProcessor Create(ILifetime lifetime, IRepositoryDataProvider argument)
    {
        return _modelChangesProcessor;
    }

    private readonly IModelChangesProcessor _modelChangesProcessor = new ModelChangesProcessor();
}
