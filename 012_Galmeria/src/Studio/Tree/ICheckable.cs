using System;

namespace Galmeria.Studio.Tree {

    /// <summary>
    /// Интерфейс для объекта, который может быть чекнут в дереве
    /// </summary>
    public interface ICheckable {
        
        /// <summary>
        /// Changing this raises CheckedChanged.
        /// </summary>
        bool IsChecked { set; get; }

        event EventHandler CheckedChanged;
    }
}
