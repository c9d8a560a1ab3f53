/*
 * Builds event subscriptions in two steps: a strategy object picks the object kind (products,
 * instances, views or families), and the returned router offers subscription methods for that
 * kind. Each subscription method returns its own router type, so several subscriptions can be
 * chained in one expression. Handlers receive an EventPack wrapping the data-provider event-args
 * type, which separates changed, added and removed collection items. The routers differ in what
 * they expose: products cover family and instance collections, instances and views cover families
 * only, and families cover property order.
 */
namespace Galmeria.ModelsRepository.Events;

/// <summary>
/// Each For method leads to a different router interface, so only the subscriptions valid for that
/// object kind can be called.
/// </summary>
public interface IEventRouterStrategy
{
  IProductEventRouter     ForProducts();
  IInstanceEventRouter    ForInstances();
  IViewEventRouter        ForViews();
  IFamilyEventRouter      ForFamilies();
}

/// <summary>
/// Covers two reference collections on a product, families and instances, each with changed, added
/// and removed variants.
/// </summary>
public interface IProductEventRouter
{
    IProductEventRouter                SubscribeOnChangeFamilyCollection(Action<EventBroker.EventPack<ModelsRepository.DataProvider.Events.ReferenceCollectionFieldItemChangedEventArgs>> action);
    IProductEventRouter                SubscribeOnAddFamilies(Action<EventBroker.EventPack<ModelsRepository.DataProvider.Events.ReferenceCollectionFieldItemAddedEventArgs>> action);
    IProductEventRouter                SubscribeOnRemoveFamilies(Action<EventBroker.EventPack<ModelsRepository.DataProvider.Events.ReferenceCollectionFieldItemRemovedEventArgs>> action);
    
    IProductEventRouter                SubscribeOnChangeInstanceCollection(Action<EventBroker.EventPack<ModelsRepository.DataProvider.Events.ReferenceCollectionFieldItemChangedEventArgs>> action);
    IProductEventRouter                SubscribeOnAddInstances(Action<EventBroker.EventPack<ModelsRepository.DataProvider.Events.ReferenceCollectionFieldItemAddedEventArgs>> action);
    IProductEventRouter                SubscribeOnRemoveInstances(Action<EventBroker.EventPack<ModelsRepository.DataProvider.Events.ReferenceCollectionFieldItemRemovedEventArgs>> action);
    
    /// <summary>
    /// Takes the changed-item args type, the same as the per-collection change subscriptions above.
    /// </summary>
    IProductEventRouter                SubscribeOnChangeAnyCollections(Action<EventBroker.EventPack<ModelsRepository.DataProvider.Events.ReferenceCollectionFieldItemChangedEventArgs>> action);

}

/// <summary>
/// Offers only add and remove subscriptions for families, with no changed-item variant.
/// </summary>
public interface IInstanceEventRouter
{
    IInstanceEventRouter               SubscribeOnAddFamilies(Action<EventBroker.EventPack<ModelsRepository.DataProvider.Events.ReferenceCollectionFieldItemAddedEventArgs>> action);
    IInstanceEventRouter               SubscribeOnRemoveFamilies(Action<EventBroker.EventPack<ModelsRepository.DataProvider.Events.ReferenceCollectionFieldItemRemovedEventArgs>> action);
   
}
/// <summary>
/// Has the same three family-collection subscriptions as the product router, but returns
/// IViewEventRouter for chaining.
/// </summary>
public interface IViewEventRouter
{
    IViewEventRouter                SubscribeOnChangeFamilyCollection(Action<EventBroker.EventPack<ModelsRepository.DataProvider.Events.ReferenceCollectionFieldItemChangedEventArgs>> action);
    IViewEventRouter                SubscribeOnAddFamilies(Action<EventBroker.EventPack<ModelsRepository.DataProvider.Events.ReferenceCollectionFieldItemAddedEventArgs>> action);
    IViewEventRouter                SubscribeOnRemoveFamilies(Action<EventBroker.EventPack<ModelsRepository.DataProvider.Events.ReferenceCollectionFieldItemRemovedEventArgs>> action);
}

public interface IFamilyEventRouter
{
    /// <summary>
    /// Handles a property change event rather than a collection-item event.
    /// </summary>
    IFamilyEventRouter              SubscribeOnChangePropertiesOrder(Action<EventBroker.EventPack<ModelsRepository.DataProvider.Events.PropertyChangedEventArgs>> action);
}
