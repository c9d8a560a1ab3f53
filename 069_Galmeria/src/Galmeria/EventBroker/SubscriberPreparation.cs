/*
 * Holds one subscriber handle created by the broker until the subscriber instance is known. It
 * then attaches the instance to the handle and registers removal of the handle with the
 * subscriber's lifetime. The broker that the preparer passes in is used both to create the handle
 * and, here, to remove it.
 */
using Galmeria.Container;

namespace Galmeria.EventBroker;

/// <summary>
/// Подготовка подписчика шины событий
/// </summary>
/// <typeparam name="TEventTopic">Тема события</typeparam>
/// <typeparam name="TEventArgs">Тип аргументов события</typeparam>
/// <typeparam name="TPublishStrategy">Тип стратегии публикации</typeparam>
/// <typeparam name="TRaiseExecutorStrategy">Тип стратегии исполнения подписанных на событие делегатов</typeparam>
internal sealed class SubscriberPreparation<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy> : ISubscriberPreparation
    where TEventArgs : EventArgs where TPublishStrategy : class, IPublishStrategy where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy
{
    private readonly IConcurrentEventBroker _eventBroker;
    private readonly ISubscriberHandle<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy> _subscriberHandle;

    internal SubscriberPreparation(IConcurrentEventBroker eventBroker, ISubscriberHandle<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy> subscriberHandle)
    {
        Guard.ThrowIf.Argument.IsNull(eventBroker);
        Guard.ThrowIf.Argument.IsNull(subscriberHandle);

        _eventBroker = eventBroker;
        _subscriberHandle = subscriberHandle;
    }

    /// <inheritdoc />
    public void SetSubscriber(IConcurrentEventSubscriber subscriber, ILifetime lifetime)
    {
        Guard.ThrowIf.Argument.IsNull(subscriber);
        Guard.ThrowIf.Argument.IsNull(lifetime);

        // The cast to the exact four-argument subscriber interface can throw if the instance does
        // not implement that construction. The finally block still registers removal, so the
        // prepared handle is removed when the lifetime is disposed even after a failed attach.
        try
        {
            _subscriberHandle.SetSubscriber((IConcurrentEventSubscriber<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>)subscriber);
        }
        finally
        {
            lifetime.AddDisposeAction(() => _eventBroker.RemoveSubscriberAsync(_subscriberHandle));
        }
    }
}
