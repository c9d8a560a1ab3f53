using Galmeria.Studio.Tree;

namespace Galmeria.Reflection {
    /// <summary>
    /// Интерфейс объекта, который содержит рефлексию
    /// </summary>
    public interface IItemObject: IItem {
        /// <summary>
        /// Вернуть тип рефлексированного объекта
        /// </summary>
        IItemType ItemType { get; }

        /// <summary>
        /// Сохранить экземпляр объекта
        /// </summary>
        /// <param name="objectToSave">Экземпляр объекта</param>
        void SaveObject(object objectToSave);

        /// <summary>
        /// Получить объект
        /// </summary>
        object Object { get; }
        /// <summary>
        /// Pair with BeginUpdate to suspend change handling while properties are being set in bulk.
        /// </summary>
        void StopUpdate();
        void BeginUpdate();
    }
}
