using Galmeria.Utils;

namespace Galmeria.Studio.Tree {
    /// <summary>
    /// Базовый объект для контейнера, содержащего элементы дерева (IItem)
    /// </summary>
    public interface IItemContainerOwner {
        /// <summary>
        /// Сохранить свои изменения
        /// </summary>
        void SaveMe();
        
        /// <summary>
        ///  Метод вызывается при удалении дочернего элемента
        /// </summary>
        void OnChildDeleted();

        /// <summary>
        /// Get new name for creation of content
        /// </summary>
        string NewContentName { get; }

        /// <summary>
        /// Имя по умолчанию, если при создании, когда ввой имя пук пустой 
        /// Например в BasePattern ContentName = ".fbl" 
        /// </summary>
        string ContentNameDef { get; }

        /// <summary>
        ///  Логическое имя. Содержит не полную информацию  о долгом имени элемента исключает расширения 
        /// Читайте документацию на классы PersistenceContainer PersistenceItem      
        /// </summary> 
        string ContentName { get; set; }

        /// <summary>
        /// Элемент переименовывается в TreeControl например
        /// 
        /// </summary>
        bool IsRenaming { get; }
        /// <summary>
        /// Текст для дерева
        /// </summary>
        string TreeText { get; }
        /// <summary>
        /// Цвет элемента
        /// </summary>
        CwColor TextColor { get; }
        /// <summary>
        /// The icon shown for the container in the tree.
        /// </summary>
        System.Enum Image { get; }
        /// <summary>
        /// Уведомление о добаленении потомка
        /// </summary>
        /// <param name="child"></param>
        void ChildAdded(IItemContainerOwner child);
        /// <summary>
        /// Уведомление об удален !ии потомка
        /// </summary>
        /// <param name="child"></param>
        void ChildRemoved(IItemContainerOwner child);
        /// <summary>
        /// Уведомление об удалении потомков
        /// </summary>
        void ChildrenRemoved();
    }
}
