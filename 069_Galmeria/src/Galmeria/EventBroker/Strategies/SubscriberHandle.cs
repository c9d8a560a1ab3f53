namespace Galmeria.EventBroker.Strategies;

/// <summary>
/// Handle of a subscription kept by a publish strategy; raises its subscriber with the events it
/// takes.
/// </summary>
internal abstract class SubscriberHandle : ISubscriberHandle
{
    internal abstract Task RaiseAsync(IReadOnlyList<(Type TargetType, EventArgs Args)> events, CancellationToken cancellationToken);
}

internal sealed class SubscriberHandle<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy> : SubscriberHandle,
    ISubscriberHandle<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>
    where TEventArgs : EventArgs where TPublishStrategy : class, IPublishStrategy where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy
{
    private readonly IConcurrentRaiseExecutorStrategy _raiseExecutorStrategy;
    private volatile IConcurrentEventSubscriber<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>? _subscriber;

    public SubscriberHandle(IConcurrentRaiseExecutorStrategy raiseExecutorStrategy)
    {
        Guard.ThrowIf.Argument.IsNull(raiseExecutorStrategy);

        _raiseExecutorStrategy = raiseExecutorStrategy;
    }

    /// <inheritdoc />
    public void SetSubscriber(IConcurrentEventSubscriber<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy> subscriber)
    {
        Guard.ThrowIf.Argument.IsNull(subscriber);

        _subscriber = subscriber;
    }

    /// <summary>
    /// The subscriber takes the events of its argument type published for its topic or for a type
    /// derived from it, in publication order, as one pack; a handle without subscriber takes none.
    /// </summary>
    internal override Task RaiseAsync(IReadOnlyList<(Type TargetType, EventArgs Args)> events, CancellationToken cancellationToken)
    {
        var subscriber = _subscriber;
        var messages = events
            .Where(e => e.Args is TEventArgs && typeof(TEventTopic).IsAssignableFrom(e.TargetType))
            .Select(e => new EventMessage<TEventArgs>((TEventArgs)e.Args))
            .ToList();

        if (subscriber is null || messages.Count == 0)
        {
            return Task.CompletedTask;
        }

        return _raiseExecutorStrategy.InvokeAsync(() => subscriber.OnRaise(EventPack.Create(messages)), cancellationToken);
    }
}
