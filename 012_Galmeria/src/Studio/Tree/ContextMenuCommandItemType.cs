namespace Galmeria.Studio.Tree {
    
    /// <summary>
    /// Перечисление для  типов контекстного меню в Galmeria TreeControl.
    /// </summary>
    public enum ContextMenuCommandItemType {

        /// <summary>
        /// MenuItem
        /// </summary>
        MenuItem,
        
        /// <summary>
        /// SeparatorItem
        /// </summary>
        SeparatorItem,
        
        /// <summary>
        /// DropDownItem
        /// </summary>
        DropDownItem
    }
}
