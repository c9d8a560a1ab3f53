using System.Collections.Generic;
using System.Windows.Controls;

namespace Galmeria.Studio.Tree {
    
    /// <summary>
    /// Представляет коллекцию объектов ContextMenuCommandItemCollection для контекстного меню
    /// </summary>
    public interface IContextMenuCommandItemCollection {
        /// <summary>
        /// Возвращает список объектов ContextMenuCommandItem, добавленных в эту коллекцию
        /// </summary>
        List<ContextMenuCommandItem> CommandItems { get; }

        /// <summary>
        /// Добавить DropDownItem
        /// </summary>
        /// <returns>Возвращает созданный DropDownItem. Существует также два других подобных метода <seealso cref="CreateDropDownItem()"/></returns>
        ContextMenuCommandItem AddDropDownItem();

        /// <summary>
        /// Добавить DropDownItem
        /// </summary>
        /// <param name="text">Для DropDownItem не используется</param>
        /// <returns>Возвращает созданный DropDownItem. Существует также два других подобных метода <seealso cref="CreateDropDownItem(string text)"/></returns>
        ContextMenuCommandItem AddDropDownItem(string text);

        /// <summary>
        /// Добавить DropDownItem
        /// </summary>
        /// <param name="text">Для DropDownItem не используется</param>
        /// <param name="image">Иконка DropDownItem</param>
        /// <returns>Возвращает созданный DropDownItem. Существует также два других подобных метода <seealso cref="CreateDropDownItem(string, System.Enum)"/></returns>
        ContextMenuCommandItem AddDropDownItem(string text, System.Enum image);

        /// <summary>
        /// Добавить DropDownItem
        /// </summary>
        /// <param name="text">Для DropDownItem не используется</param>
        /// <param name="image">Иконка DropDownItem</param>
        /// <param name="clickDelegate">Callback метод для события Click</param>
        /// <returns>Возвращает созданный DropDownItem. Существует также два других подобных метода <see cref="CreateDropDownItem(string, System.Enum, MenuItemClickDelegate)"/></returns>
        ContextMenuCommandItem AddDropDownItem(string text, System.Enum image, MenuItemClickDelegate clickDelegate);

        /// <summary>
        /// Создать DropDownItem
        /// </summary>
        /// <returns>Возвращает созданный DropDownItem </returns>
        ContextMenuCommandItem CreateDropDownItem();

        /// <summary>
        /// Создать DropDownItem
        /// </summary>
        /// <param name="text">Для DropDownItem не используется</param>
        /// <returns>Возвращает созданный DropDownItem </returns>
        ContextMenuCommandItem CreateDropDownItem(string text);

        /// <summary>
        /// Создать DropDownItem
        /// </summary>
        /// <param name="text">Для DropDownItem не используется</param>
        /// <param name="image">Иконка DropDownItem</param>
        /// <returns>Возвращает созданный DropDownItem </returns>
        ContextMenuCommandItem CreateDropDownItem(string text, System.Enum image);

        /// <summary>
        /// Создать DropDownItem
        /// </summary>
        /// <param name="text">Для DropDownItem не используется</param>
        /// <param name="image">Иконка DropDownItem</param>
        /// <param name="clickDelegate">Callback метод для события Click</param>
        /// <returns>Возвращает созданный DropDownItem </returns>
        ContextMenuCommandItem CreateDropDownItem(string text, System.Enum image, MenuItemClickDelegate clickDelegate);

        /// <summary>
        /// Добавить MenuItem
        /// </summary>
        /// <returns>Возвращает созданный MenuItem. Существует также два других подобных метода <see cref="CreateMenuItem"/></returns>
        ContextMenuCommandItem AddMenuItem();

        /// <summary>
        /// Добавить MenuItem
        /// </summary>
        /// <param name="text">Текст MenuItem</param>
        /// <returns>Возвращает созданный MenuItem. Существует также два других подобных метода <see cref="CreateMenuItem(string)"/></returns>
        ContextMenuCommandItem AddMenuItem(string text);

        /// <summary>
        /// Добавить MenuItem
        /// </summary>
        /// <param name="text">Текст MenuItem</param>
        /// <param name="image">Иконка MenuItem</param>
        /// <param name="clickDelegate">Callback метод для события Click</param>
        /// <returns>Возвращает созданный MenuItem. Существует также два других подобных метода <seealso cref="CreateMenuItem(string, System.Enum, MenuItemClickDelegate)"/></returns>
        ContextMenuCommandItem AddMenuItem(string text, System.Enum image, MenuItemClickDelegate clickDelegate);

        /// <summary>
        /// Добавить MenuItem
        /// </summary>
        /// <param name="text">Текст MenuItem</param>
        /// <param name="image">Иконка MenuItem</param>
        /// <returns>Возвращает созданный MenuItem. Существует также два других подобных метода <see cref="CreateMenuItem(string, System.Enum)"/></returns>
        ContextMenuCommandItem AddMenuItem(string text, System.Enum image);

        /// <summary>
        /// Создать MenuItem
        /// </summary>
        /// <returns>Возвращает созданный MenuItem </returns>
        ContextMenuCommandItem CreateMenuItem();

        /// <summary>
        /// Создать MenuItem
        /// </summary>
        /// <param name="text">Текст MenuItem</param>
        /// <returns>Возвращает созданный MenuItem </returns>
        ContextMenuCommandItem CreateMenuItem(string text);

        /// <summary>
        /// Создать MenuItem
        /// </summary>
        /// <param name="text">Текст MenuItem</param>
        /// <param name="image">Иконка MenuItem</param>
        /// <returns>Возвращает созданный MenuItem </returns>
        ContextMenuCommandItem CreateMenuItem(string text, System.Enum image);

        /// <summary>
        /// Создать MenuItem
        /// </summary>
        /// <param name="text">Текст MenuItem</param>
        /// <param name="image">Иконка MenuItem</param>
        /// <param name="clickDelegate">Callback метод для события Click</param>
        /// <returns>Возвращает созданный MenuItem  </returns>
        ContextMenuCommandItem CreateMenuItem(string text, System.Enum image, MenuItemClickDelegate clickDelegate);

        /// <summary>
        /// Создать ToolStripSeparator
        /// </summary>
        /// <returns>Возвращает созданный ToolStripSeparator. Существует также еще два других подобных метода <seealso cref="AddSeparatorItem"/></returns>
        ContextMenuCommandItem CreateSeparatorItem();

        /// <summary>
        /// Добавить ToolStripSeparator
        /// </summary>
        /// <returns>Возвращает созданный ToolStripSeparator. Существует также еще два других подобных метода <seealso cref="AddSeparatorItem"/></returns>
        ContextMenuCommandItem AddSeparatorItem();

    }
}
