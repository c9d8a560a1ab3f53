namespace Galmeria.EventBroker.Strategies;

/// <summary>
/// Маркер стратегии публикации событий (аргумент TPublishStrategy подписчика)
/// </summary>
public interface IPublishStrategy
{
}

/// <summary>
/// Маркер стратегии исполнения подписанных на событие делегатов (аргумент TRaiseExecutorStrategy подписчика)
/// </summary>
public interface IRaiseExecutorStrategy
{
}

/// <summary>
/// Events are collected and handed to the subscribers in packs, once per timer tick.
/// </summary>
public interface IPublicationByTimerStrategy : IPublishStrategy
{
}

/// <summary>
/// Subscribers are raised on any thread (the thread pool).
/// </summary>
public interface IAnyThreadExecutorStrategy : IRaiseExecutorStrategy
{
}
