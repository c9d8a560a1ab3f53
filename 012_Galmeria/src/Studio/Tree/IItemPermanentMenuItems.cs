using System.Collections.Generic;

namespace Galmeria.Studio.Tree {
    /// <summary>
    /// Интерфейс предоставления возможности перед началом формирования контекстного меню,
    /// чтобы создать меню результата, которое не может быть стерто и появляется в любом случае
    /// оно перед другими меню в начале списка меню.
    /// </summary>
    public interface IItemPermanentMenuItems {
        /// <param name="isReadOnly">режим only read</param>
        List<ContextMenuCommandItem> GetPermanentMenuItems(bool isReadOnly);
    }
}
