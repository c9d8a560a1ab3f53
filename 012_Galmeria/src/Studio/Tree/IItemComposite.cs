using System;

namespace Galmeria.Studio.Tree {
    /// <summary>
    /// Element composition
    /// </summary>
    public interface IItemComposite: IItem {

        /// <summary>
        /// List of child elements
        /// </summary>
        IItemCollection<IItem> Children { get; } 

        /// <summary>
        /// IsCategorized for property grid
        /// </summary>
        bool IsCategorized { get; set; }

        /// <summary>
        /// Raised when IsCategorized changes.
        /// </summary>
        event EventHandler IsCategorizedChanged;
        
        /// <summary>
        /// IsSorted for property grid
        /// </summary>
        bool IsSorted { get; set; }

        /// <summary>
        /// Copy composition
        /// </summary>
        /// <param name="copyChildren">Copy with children elements</param>
        
        /// <returns>Copy of composition</returns>
        IItemComposite Copy(bool copyChildren);
    }
}
