using Galmeria.Utils;

namespace Galmeria.Studio.Tree {
    /// <summary>
    /// Интерфейс, реализуемый объектом, способным генерировать контекстные меню, который при уборке мусора
    /// освобождает events элементов меню.
    /// </summary>
    public interface IContextMenuWrapper {

        /// <summary>
        ///  Освободить events
        /// </summary>
        void FreeEvents();
    }
}
