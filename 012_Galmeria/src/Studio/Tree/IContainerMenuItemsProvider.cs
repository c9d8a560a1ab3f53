using System.Collections.Generic;

namespace Galmeria.Studio.Tree {
    /// <summary>
    /// Интерфейс. Для формирования контекстного меню по правой клавише мыши на container.
    /// </summary>
    public interface IContainerMenuItemsProvider {
        /// <summary>
        /// Menu items for the container's right-click menu.
        /// </summary>
        List<ContextMenuCommandItem> GetMenuItems();
    }
}
