/*
 * Lets callers subscribe handlers to product-view events about the view's family collection. Each
 * method checks the handler, registers it through a RepositoryEventRouter whose overload is chosen
 * by the handler's event-args type, and returns this for chaining.
 */
using Galmeria.EventBroker;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.DataProvider.Events;
using Galmeria.ModelsRepository.Events;
using Galmeria.ModelsRepository.Objects;
using Galmeria.ModelsRepository.Views;

namespace Galmeria.ModelsRepository.Implementation.Events;

internal sealed class ViewEventRouter<TPublishStrategy, TRaiseExecutorStrategy>
  : IViewEventRouter
  where TPublishStrategy : class, IPublishStrategy
  where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy
{
  private readonly RepositoryEventRouter<
    IProductView, TPublishStrategy, TRaiseExecutorStrategy
  > _eventRouter;

  internal ViewEventRouter(IConcurrentEventRouterInternal eventRouterInternal)
  {
    Guard.ThrowIf.Argument.IsNull(eventRouterInternal, nameof(eventRouterInternal));

    // Subscriptions are registered on eventRouterInternal under the IProductView topic rather than
    // IProduct.
    _eventRouter = new RepositoryEventRouter<IProductView, TPublishStrategy, TRaiseExecutorStrategy>(
      eventRouterInternal);
  }

  public IViewEventRouter SubscribeOnChangeFamilyCollection(
    Action<EventPack<ReferenceCollectionFieldItemChangedEventArgs>> action)
  {
    Guard.ThrowIf.Argument.IsNull(action, nameof(action));

    _eventRouter.OnReferenceCollection(action, ProductViewDataFieldIds.Families);

    return this;
  }

  public IViewEventRouter SubscribeOnAddFamilies(
    Action<EventPack<ReferenceCollectionFieldItemAddedEventArgs>> action)
  {
    Guard.ThrowIf.Argument.IsNull(action, nameof(action));

    // This call binds to the Added overload, so the handler gets only item-added events whose
    // ToFieldId equals ProductViewDataFieldIds.Families.
    _eventRouter.OnReferenceCollection(action, ProductViewDataFieldIds.Families);

    return this;
  }

  public IViewEventRouter SubscribeOnRemoveFamilies(
    Action<EventPack<ReferenceCollectionFieldItemRemovedEventArgs>> action)
  {
    Guard.ThrowIf.Argument.IsNull(action, nameof(action));

    // This call binds to the Removed overload, so the handler gets only item-removed events for
    // the same field.
    _eventRouter.OnReferenceCollection(action, ProductViewDataFieldIds.Families);

    return this;
  }
}
