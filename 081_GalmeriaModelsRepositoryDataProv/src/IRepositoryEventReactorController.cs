namespace Galmeria.ModelsRepository.DataProviderAccess
{
    /// <summary>
    /// Интерфейс для управления объектами, которые должны отслеживать изменения.
    /// </summary>
    public interface IRepositoryEventReactorController
    {
        /// <summary>
        /// Добавляет объект в список тех, которые реагируют на изменения.
        /// </summary>
        /// <param name="reactor">Реактор, объект, котрый будет добавлен в список.</param>
        void AddReactor(IDataProviderChangeReactor reactor);

        /// <summary>
        /// Открепляет объект от списка реакторов.
        /// </summary>
        /// <param name="reactor">Реактор, открепляемый от провайдера.</param>
        /// <returns>значение true в случае успеха; значение false в случае, если данный объект-реактор невозможно отсоединить</returns>
        bool RemoveReactor(IDataProviderChangeReactor reactor);
    }
}
