using System.Collections.Generic;
using System.ComponentModel;
using Galmeria.Utils;

namespace Galmeria.Studio.Tree {
    
    /// <summary>
    /// Интерфейс базового элемента
    /// </summary>
    public interface IItem: ICategoryProvider, INotifyPropertyChanged {
        /// <summary>
        /// Наименование элемента
        /// </summary>
        string Name { set; get; }
		/// <summary>
		/// Текст в дереве и Property grid
		/// </summary>
		string Text { get; set; }
        /// <summary>
        /// Расширенное описание элемента
        /// </summary>
        string Description { get; set; }
        /// <summary>
        /// Нормальные иконка
        /// </summary>
        System.Enum Image { get; set; }

        /// <summary>
        /// Раскрытая иконка
        /// </summary>
        System.Enum ExpandedImage { get; set; }

        /// <summary>
        /// Цвет объекта
        /// </summary>
        CwColor TextColor { get; set; }
		/// <summary>
		/// Ключ-идентификатор закладки Property grid
		/// </summary>
		string Tab { get; set; }
        /// <summary>
        /// Показывать в Application
        /// </summary>
        ApplicationTypeEnum[] Application { get; set; }
        /// <summary>
        /// Убрать из показа в Application
        /// </summary>
        ApplicationTypeEnum[] ExceptApplication { get; set; }
        /// <summary>
        /// Версония объекта
        /// </summary>
        int Version { get; }
        /// <summary>
        /// Ссылка на родительский объект
        /// </summary>
        IItemComposite Parent { set; get; }
        /// <summary>
        /// Копировать объект
        /// </summary>
        /// <returns></returns>
        IItem Copy();
        /// <summary>
        /// При сборке мусора
        /// </summary>
        void OnFree();
        /// <summary>
        /// Ссылка на корневой объект
        /// </summary>
        IItemComposite MainParent { get; }
        /// <summary>
        /// Метод вызывает GetMenuItems(bool isReadOnly, string category)
        /// </summary>
        /// <returns></returns>
        List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly);
        /// <summary>
        /// The text path of the item through its parents, as used by SelectItemByPath.
        /// </summary>
        string FullPathText { get; }
        /// <summary>
        /// Whether the item is shown under the current application type, given Application and
        /// ExceptApplication.
        /// </summary>
        bool IsApplicationVisible { get; }
        /// <summary>
        /// Получить список меню из объекта для режима  отображения
        /// Документация находится в TreeItem или TreeItemComposite
        /// 
        /// </summary>
        /// <param name="isReadOnly">разрешить модификацию дерева</param>
        /// <param name="category">категория развертываемого меню</param>
        /// <returns></returns>
        IEnumerable<ContextMenuCommandItem> GetMenuItems(bool isReadOnly, string category);
    }
}
