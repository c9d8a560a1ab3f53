/*
 * Routes publishing and subscriber management to a set of publish strategies, keyed by marker
 * interface and built once from the injected providers. Publishing fans out: every strategy
 * receives every event, and any filtering by target type is left to the strategies. Preparing and
 * removing a subscriber go only to the strategy keyed by the TPublishStrategy type argument. A
 * handle is therefore removed through the same strategy that created it.
 */
using Galmeria.Collections.WriteProtected.Constant.Dictionary;
using Galmeria.Scaffolding;

namespace Galmeria.EventBroker;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentEventBroker : BaseDisposable, IConcurrentEventBroker
{
    /// <summary>
    /// The key is each provider's marker interface, the same Type that is later looked up as
    /// typeof(TPublishStrategy).
    /// </summary>
    private readonly ConstantDictionary<Type, IConcurrentPublishStrategy> _publishStrategies;

    public ConcurrentEventBroker(IReadOnlyList<IConcurrentPublishStrategyProvider> publishStrategyProviders)
    {
        Guard.ThrowIf.Argument.IsNull(publishStrategyProviders);

        _publishStrategies = publishStrategyProviders.ToConstantDictionary(p => p.MarkInterface, p => p.Strategy);
    }

    /// <summary>
    /// Every strategy gets the event and hands it to its own subscribers.
    /// </summary>
    public void Publish(Type targetType, EventArgs args)
    {
        Guard.ThrowIf.Argument.IsNull(targetType);
        Guard.ThrowIf.Argument.IsNull(args);

        // The loop has no exception handling. If one strategy throws, the strategies after it do
        // not receive the event.
        foreach (IConcurrentPublishStrategy strategy in _publishStrategies.Values)
        {
            strategy.Publish(targetType, args);
        }
    }

    public void Publish(Type targetType, IReadOnlyList<EventArgs> argsList)
    {
        Guard.ThrowIf.Argument.IsNull(targetType);
        Guard.ThrowIf.Argument.IsNull(argsList);

        foreach (IConcurrentPublishStrategy strategy in _publishStrategies.Values)
        {
            // The whole list goes to each strategy in one call; it is not published event by
            // event.
            strategy.Publish(targetType, argsList);
        }
    }

    /// <summary>
    /// The subscription is kept by the strategy that TPublishStrategy marks.
    /// </summary>
    public ISubscriberHandle<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy> PrepareSubscriber<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>()
        where TEventArgs : EventArgs where TPublishStrategy : class, IPublishStrategy where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy =>
        _publishStrategies[typeof(TPublishStrategy)].PrepareSubscriber<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>();

    public Task RemoveSubscriberAsync<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>(ISubscriberHandle<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy> subscriberHandle)
        where TEventArgs : EventArgs where TPublishStrategy : class, IPublishStrategy where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy
    {
        Guard.ThrowIf.Argument.IsNull(subscriberHandle);

        // The strategy is chosen from the handle's own TPublishStrategy, the same lookup
        // PrepareSubscriber uses.
        return _publishStrategies[typeof(TPublishStrategy)].RemoveSubscriberAsync(subscriberHandle);
    }
}
