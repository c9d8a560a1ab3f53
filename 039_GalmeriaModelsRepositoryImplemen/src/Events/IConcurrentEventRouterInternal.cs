using Galmeria.EventBroker;
using System;

namespace Galmeria.ModelsRepository.Implementation.Events
{
    /// <summary>
    /// Предоставляет возможность подписываться на события без явного указания источника.
    /// </summary>
    internal interface IConcurrentEventRouterInternal
    {
        /// <summary>
        /// Зарегистрировать метод обработки событий с помощью патерна Observer c явным указанием 
        /// шаблонов поведения при публикации и вызове обработчика события.
        /// </summary>
        /// <typeparam name="TEventTopic">Тип источник событий, порядок регистрации событий от данного источника будет сохранен.</typeparam>
        /// <typeparam name="TEventArgs">Тип обрабатываемых событий.</typeparam>
        /// <typeparam name="TPublishStrategy">Тип переопределителя матрицы зависимостей событий (чтобы изменить матрицу зависимостей на свой лад).</typeparam>
        /// <typeparam name="TRaiseExecutorStrategy">Тип переопределителя стратегии обработки событий (чтобы изменить поведение обработки событий на свой лад).</typeparam>
        /// <param name="filterPredicate">Фильтр событий для подписчика (будет вызван для всех событий публикуемых данным декларатором типа <typeparamref name="TEventArgs"/>).</param>
        /// <param name="action">Метод подписчик на событие.</param>
        void Subscribe<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>(Predicate<EventMessage<TEventArgs>> filterPredicate, Action<EventPack<TEventArgs>> action)
            where TEventArgs : EventArgs
            where TPublishStrategy : class, IPublishStrategy
            where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy;
    }
}
