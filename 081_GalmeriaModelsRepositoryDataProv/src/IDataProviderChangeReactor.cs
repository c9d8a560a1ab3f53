using System.Collections.Generic;
using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.ModelsRepository.DataProviderAccess
{
    /// <summary>
    /// Позволяет объектам реагировать на изменения модели данных.
    ///
    /// Объекты, реализующие данный интерфейс, добавляются через IRepositoryEventReactorController.
    /// </summary>
    public interface IDataProviderChangeReactor
    {
        /// <summary>
        /// Вызывается после изменения состояния модели.
        /// </summary>
        /// <param name="changeDescriptions">Описания выполненных изменений</param>
        void ModelStateChanged(IReadOnlyList<ChangeDescription> changeDescriptions);

        /// <summary>
        /// Вызывается после изменения состояния VCS.
        /// </summary>
        void VCSChanged();

        /// <summary>
        /// Вызывается после изменения списка несохраненных изменений
        /// </summary>
        void LocalChangesListChanged();
    }
}
