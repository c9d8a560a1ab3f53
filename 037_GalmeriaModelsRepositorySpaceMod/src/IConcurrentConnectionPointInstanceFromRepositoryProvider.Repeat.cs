namespace Galmeria.ModelsRepository.SpaceModel
{
    using global::Galmeria.ModelsRepository.BasicData;
    using global::Galmeria.ModelsRepository.Connection;
    using global::Galmeria.ModelsRepository.DataProvider;
    using global::Galmeria.ModelsRepository.Products;
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Both Try methods take a predicate over connection point parameters and a family id. On false
    /// the out point may be null and must not be used. Which point wins when several match is left
    /// to the implementation.
    /// </summary>
    public interface IConcurrentConnectionPointInstanceFromRepositoryProvider
    {
        /// <summary>
        /// Получение набора точек соединения на изделии
        /// </summary>
        /// <param name="readAccess">Доступ к репозиторию</param>
        /// <param name="productInstance">изделие экземпляра объекта</param>
        /// <returns>Коллекция точек соединения</returns>
        IEnumerable<ConnectionPointInstance> GetConnectionPointsOfProductInstance(IRepositoryReadAccess readAccess,
            IReadOnlyProductInstance productInstance);

        /// <summary>
        /// Получение набора точек соединения на изделии
        /// </summary>
        /// <param name="readAccess">Доступ к репозиторию</param>
        /// <param name="product">Изделие</param>
        /// <returns>Коллекция точек соединения</returns>
        IEnumerable<ConnectionPointInstance> GetConnectionPointsOfProduct(IRepositoryReadAccess readAccess,
            IReadOnlyProduct product);

        /// <summary>
        /// Получение набора точек соединения на изделии, удовлетворяющих заранее определенному условию
        /// </summary>
        /// <param name="readAccess">Доступ к репозиторию</param>
        /// <param name="productInstance">Экземпляр объекта</param>
        /// <param name="predicate">Условие отбора</param>
        /// <param name="connectionPoint">Найденная точка подключения</param>
        /// <returns>Признак успешного поиска</returns>
        bool TryGetConnectionPointOfProductInstanceByPredicate(IRepositoryReadAccess readAccess,
            IReadOnlyProductInstance productInstance, Func<ConnectionPointParameters, FamilyId, bool> predicate,
            [MaybeNullWhen(false)] out ConnectionPointInstance connectionPoint);

        /// <summary>
        /// Получение набора точек соединения на изделии, удовлетворяющих заранее определенному условию
        /// </summary>
        /// <param name="readAccess">Доступ к репозиторию</param>
        /// <param name="product">Изделие</param>
        /// <param name="predicate">Условие отбора</param>
        /// <param name="connectionPoint">Найденная точка подключения</param>
        /// <returns>Признак успешного поиска</returns>
        bool TryGetConnectionPointOfProductByPredicate(IRepositoryReadAccess readAccess,
            IReadOnlyProduct product, Func<ConnectionPointParameters, FamilyId, bool> predicate,
            [MaybeNullWhen(false)] out ConnectionPointInstance connectionPoint);
    }
}
