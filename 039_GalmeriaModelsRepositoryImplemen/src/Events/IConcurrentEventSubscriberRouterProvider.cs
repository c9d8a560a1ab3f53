using Galmeria.EventBroker;
using System;

namespace Galmeria.ModelsRepository.Implementation.Events
{
    /// <summary>
    /// Предоставляет доступ к роутеру подписок на события.
    /// </summary>
    internal interface IConcurrentEventSubscriberRouterProvider
    {
        /// <summary>
        /// Получить роутер подписок на определенный тип событий.
        /// </summary>
        /// <typeparam name="TEventTopic">Тип источник событий, порядок регистрации событий от данного источника будет сохранен.</typeparam>
        /// <typeparam name="TEventArgs">Тип обрабатываемых событий.</typeparam>
        /// <typeparam name="TPublishStrategy">Тип переопределителя матрицы зависимостей событий (чтобы изменить матрицу зависимостей на свой лад).</typeparam>
        /// <typeparam name="TRaiseExecutorStrategy">Тип переопределителя стратегии обработки событий (чтобы изменить поведение обработки событий на свой лад).</typeparam>
        /// <returns>Роутер подписок.</returns>
        IConcurrentEventSubscriberRouter<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy> GetEventRouter<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>()
            where TEventArgs : EventArgs
            where TPublishStrategy : class, IPublishStrategy
            where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy;
    }
}
