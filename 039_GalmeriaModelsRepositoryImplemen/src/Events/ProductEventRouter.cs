/*
 * Lets callers subscribe handlers to product events about the product's reference collections.
 * Each public method checks the handler, passes it to a RepositoryEventRouter bound to the
 * IProduct topic, and returns this so calls can be chained. The handler's delegate type selects
 * which OnReferenceCollection overload runs, and so whether Changed, Added or Removed events are
 * received. The field id then filters those events by their ToFieldId. Subscriptions go straight
 * to the router given to the constructor, so nothing must be called first.
 */
using Galmeria.EventBroker;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.DataProvider.Events;
using Galmeria.ModelsRepository.Events;
using Galmeria.ModelsRepository.Objects;
using Galmeria.ModelsRepository.Products;
using Galmeria.Collections.WriteProtected.Constant.List;

namespace Galmeria.ModelsRepository.Implementation.Events;

internal sealed class ProductEventRouter<TPublishStrategy, TRaiseExecutorStrategy>
  : IProductEventRouter
  where TPublishStrategy : class, IPublishStrategy
  where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy
{
  /// <summary>
  /// Holds the field ids matched by SubscribeOnChangeAnyCollections. Because this is a static field
  /// of a generic class, one list exists per closed generic type and is shared by all its
  /// instances. Views appears only here, so no single-collection method of this class subscribes to
  /// it.
  /// </summary>
  private static readonly ConstantList<DataReferenceCollectionFieldId> AllCollectionFields =
    ConstantList.Create(
      ProductDataFieldIds.ProductInstances, ProductDataFieldIds.Families, ProductDataFieldIds.Views);

  private readonly RepositoryEventRouter<
    IProduct, TPublishStrategy, TRaiseExecutorStrategy
  > _eventRouter;

  internal ProductEventRouter(IConcurrentEventRouterInternal eventRouterInternal)
  {
    Guard.ThrowIf.Argument.IsNull(eventRouterInternal, nameof(eventRouterInternal));

    // The inner router keeps only this reference, so every subscription made through this object
    // is registered on eventRouterInternal.
    _eventRouter = new RepositoryEventRouter<IProduct, TPublishStrategy, TRaiseExecutorStrategy>(
      eventRouterInternal);
  }

  public IProductEventRouter SubscribeOnChangeFamilyCollection(
    Action<EventPack<ReferenceCollectionFieldItemChangedEventArgs>> action)
  {
    Guard.ThrowIf.Argument.IsNull(action, nameof(action));

    // This call binds to the Changed overload, so the handler fires only when the event's
    // ToFieldId equals Families.
    _eventRouter.OnReferenceCollection(action, ProductDataFieldIds.Families);

    return this;
  }

  public IProductEventRouter SubscribeOnAddFamilies(
    Action<EventPack<ReferenceCollectionFieldItemAddedEventArgs>> action)
  {
    Guard.ThrowIf.Argument.IsNull(action, nameof(action));

    // This call binds to the Added overload, so the handler receives only item-added events for
    // Families.
    _eventRouter.OnReferenceCollection(action, ProductDataFieldIds.Families);

    return this;
  }

  public IProductEventRouter SubscribeOnRemoveFamilies(
    Action<EventPack<ReferenceCollectionFieldItemRemovedEventArgs>> action)
  {
    Guard.ThrowIf.Argument.IsNull(action, nameof(action));

    _eventRouter.OnReferenceCollection(action, ProductDataFieldIds.Families);

    return this;
  }

  public IProductEventRouter SubscribeOnChangeInstanceCollection(
    Action<EventPack<ReferenceCollectionFieldItemChangedEventArgs>> action)
  {
    Guard.ThrowIf.Argument.IsNull(action, nameof(action));

    _eventRouter.OnReferenceCollection(action, ProductDataFieldIds.ProductInstances);

    return this;
  }

  public IProductEventRouter SubscribeOnAddInstances(
    Action<EventPack<ReferenceCollectionFieldItemAddedEventArgs>> action)
  {
    Guard.ThrowIf.Argument.IsNull(action, nameof(action));

    _eventRouter.OnReferenceCollection(action, ProductDataFieldIds.ProductInstances);

    return this;
  }

  public IProductEventRouter SubscribeOnRemoveInstances(
    Action<EventPack<ReferenceCollectionFieldItemRemovedEventArgs>> action)
  {
    Guard.ThrowIf.Argument.IsNull(action, nameof(action));

    _eventRouter.OnReferenceCollection(action, ProductDataFieldIds.ProductInstances);

    return this;
  }

  public IProductEventRouter SubscribeOnChangeAnyCollections(
    Action<EventPack<ReferenceCollectionFieldItemChangedEventArgs>> action)
  {
    Guard.ThrowIf.Argument.IsNull(action, nameof(action));

    // The list overload matches when ToFieldId is any of the three ids, so one handler sees
    // changes to instances, families and views.
    _eventRouter.OnReferenceCollection(action, AllCollectionFields);

    return this;
  }
}
