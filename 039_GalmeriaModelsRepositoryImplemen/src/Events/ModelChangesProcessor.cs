using Galmeria.EventBroker;
using Galmeria.ModelsRepository.DataProviderAccess;

namespace Galmeria.ModelsRepository.Implementation.Events;

/// <summary>
/// Hands the model changes of one repository's data provider to the event broker: each change's event
/// is published under the write interface of the changed object's data type (the topic that the event
/// routers subscribe to), or under <see cref="IRepositoryObject"/> when the data type is not known.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class ModelChangesProcessor : IModelChangesProcessor
{
    private readonly IRepositoryDataProvider _dataProvider;
    private readonly IConcurrentEventPublisher _eventPublisher;

    public ModelChangesProcessor(IRepositoryDataProvider dataProvider, IConcurrentEventPublisher eventPublisher)
    {
        Guard.ThrowIf.Argument.IsNull(dataProvider);
        Guard.ThrowIf.Argument.IsNull(eventPublisher);

        _dataProvider = dataProvider;
        _eventPublisher = eventPublisher;
    }

    public void ModelStateChanged(IReadOnlyList<ChangeDescription> changeDescriptions)
    {
        Guard.ThrowIf.Argument.IsNull(changeDescriptions);

        foreach (var changesOfTopic in changeDescriptions.GroupBy(change => change.DataTypeId is null
                     ? typeof(IRepositoryObject)
                     : _dataProvider.DataSchema.GetData(change.DataTypeId).WriteIfaceType))
        {
            _eventPublisher.Publish(changesOfTopic.Key, changesOfTopic.Select(change => change.Event).ToList());
        }
    }

    public void VCSChanged()
    {
    }

    public void LocalChangesListChanged()
    {
    }
}
