using Galmeria.EventBroker;
using System;

namespace Galmeria.ModelsRepository.Implementation.Events
{
    /// <summary>
    /// Роутер подписок на определенный тип событий.
    /// </summary>
    /// <typeparam name="TEventTopic">Тип источник событий, порядок регистрации событий от данного источника будет сохранен.</typeparam>
    /// <typeparam name="TEventArgs">Тип обрабатываемых событий.</typeparam>
    /// <typeparam name="TPublishStrategy">Тип переопределителя матрицы зависимостей событий (чтобы изменить матрицу зависимостей на свой лад).</typeparam>
    /// <typeparam name="TRaiseExecutorStrategy">Тип переопределителя стратегии обработки событий (чтобы изменить поведение обработки событий на свой лад).</typeparam>
    internal interface IConcurrentEventSubscriberRouter<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy> : IConcurrentEventSubscriber
        where TEventArgs : EventArgs
        where TPublishStrategy : class, IPublishStrategy
        where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy
    {
        /// <summary>
        /// Зарегистрировать метод обработки событий с помощью патерна Observer c явным указанием 
        /// шаблонов поведения при публикации и вызове обработчика события.
        /// </summary>
        /// <param name="filterPredicate">Фильтр событий для подписчика (будет вызван для всех событий публикуемых данным декларатором типа <typeparamref name="TEventArgs"/>).</param>
        /// <param name="action">Метод подписчик на событие.</param>
        /// <returns>Подписка на события.</returns>
        IEventSubscription Subscribe(Predicate<EventMessage<TEventArgs>> filterPredicate, Action<EventPack<TEventArgs>> action);
    }
}
