namespace Galmeria.EventBroker;

/// <summary>
/// Подписчик событий параллельной шины событий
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
public interface IConcurrentEventSubscriber<in TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy> : IConcurrentEventSubscriber where TEventArgs : EventArgs where TPublishStrategy : class, IPublishStrategy where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy
{
    /// <summary>
    /// Вызывается при исполнении обработчиков события
    /// </summary>
    /// <param name="pack">Набор сообщений</param>
    Task OnRaise(EventPack<TEventArgs> pack);
}

/// <summary>
/// Подписчик событий без аргументов типа: общий вид всех подписчиков шины
/// </summary>
public interface IConcurrentEventSubscriber
{
}
