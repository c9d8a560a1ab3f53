using System.Collections.Generic;

namespace Galmeria.ModelsRepository.Implementation.Events
{
    /// <summary>
    /// Потокобезопасный синхронный слушатель событий изменений модели.
    /// </summary>
    internal interface IConcurrentModelChangeDescriptionListener
    {
        /// <summary>
        /// Получить уведомление об изменении объектов модели.
        /// </summary>
        /// <param name="changeDescriptions">Измененения объектов.</param>
        void OnModelChanged(IReadOnlyList<ModelChangeDescription> changeDescriptions);
    
        /// <summary>
        /// Получить уведомление об изменении состояния модели (изменилась текущая ревизия в VCS, вызывается после того, как все демоны обработали изменение).
        /// </summary>
        void OnVCSChanged();
        
        /// <summary>
        /// Получить уведомление об изменении списка локальных изменений (вызывается после того, как все демоны обработали изменение).
        /// </summary>
        void OnLocalChangesListChanged();
    }
}
