namespace Galmeria.ModelsRepository.Implementation.Events
{
    /// <summary>
    /// Подписка на события.
    /// </summary>
    internal interface IEventSubscription
    {
        /// <summary>
        /// Расторгнуть подписку.
        /// </summary>
        void Unsubscribe();
    }
}
