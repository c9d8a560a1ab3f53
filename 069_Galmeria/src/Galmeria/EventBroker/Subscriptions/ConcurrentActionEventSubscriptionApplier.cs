/*
 * Lets a plain Action subscribe to events without a container-resolved component. The action is
 * wrapped in a ConcurrentActionSubscriber and then goes through the same prepare and attach steps
 * that the resolve reactor uses.
 */
namespace Galmeria.EventBroker.Subscriptions;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentActionEventSubscriptionApplier : IConcurrentActionEventSubscriptionApplier
{
    private readonly IConcurrentEventSubscriptionPreparer _eventSubscriptionPreparer;

    public ConcurrentActionEventSubscriptionApplier(IConcurrentEventSubscriptionPreparer eventSubscriptionPreparer)
    {
        Guard.ThrowIf.Argument.IsNull(eventSubscriptionPreparer);

        _eventSubscriptionPreparer = eventSubscriptionPreparer;
    }

    /// <inheritdoc />
    public void Subscribe<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>(ILifetime lifetime, Action<EventPack<TEventArgs>> action)
        where TEventArgs : EventArgs where TPublishStrategy : class, IPublishStrategy where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy
    {
        Guard.ThrowIf.Argument.IsNull(lifetime);
        Guard.ThrowIf.Argument.IsNull(action);

        // The wrapper's concrete type implements exactly one closed subscriber interface, built
        // from this method's type arguments. Prepare therefore returns one preparation with a
        // single handle.
        var concurrentActionSubscriber = new ConcurrentActionSubscriber<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>(action);

        foreach (ISubscriberPreparation subscriberPreparation in _eventSubscriptionPreparer.Prepare(concurrentActionSubscriber.GetType()))
        {
            // Unsubscription is tied to the given lifetime by SetSubscriber, so there is no
            // separate unsubscribe call.
            subscriberPreparation.SetSubscriber(concurrentActionSubscriber, lifetime);
        }
    }
}
