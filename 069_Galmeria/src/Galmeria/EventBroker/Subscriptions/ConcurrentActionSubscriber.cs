namespace Galmeria.EventBroker.Subscriptions;

/// <summary>
/// Подписчик - делегат
/// </summary>
/// <typeparam name="TEventTopic">Тема события</typeparam>
/// <typeparam name="TEventArgs">Тип аргументов события</typeparam>
/// <typeparam name="TPublishStrategy">
///     <para>Тип стратегии публикации событий</para>
///     <para>Стратегия должна быть определена в текущем ApplicationLifetime</para>
/// </typeparam>
/// <typeparam name="TRaiseExecutorStrategy">
///     <para>Тип стратегии исполнения подписанных на событие делегатов</para>
///     <para>Стратегия должна быть определена в текущем ApplicationLifetime</para>
/// </typeparam>
[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentActionSubscriber<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>
    : IConcurrentEventSubscriber<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>
    where TEventArgs : EventArgs where TPublishStrategy : class, IPublishStrategy where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy
{
    private readonly Action<EventPack<TEventArgs>> _action;

    public ConcurrentActionSubscriber(Action<EventPack<TEventArgs>> action)
    {
        Guard.ThrowIf.Argument.IsNull(action);

        _action = action;
    }

    /// <inheritdoc />
    public Task OnRaise(EventPack<TEventArgs> pack)
    {
        Guard.ThrowIf.Argument.IsNull(pack);

        // The delegate runs synchronously; its exceptions propagate directly instead of through
        // the returned task.
        _action.Invoke(pack);

        return Task.CompletedTask;
    }
}
