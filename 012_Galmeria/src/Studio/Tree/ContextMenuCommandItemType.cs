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
        DropDownItem,

        // Other spellings of the same three kinds, used by the menu and toolbar builders.
        Command = MenuItem,
        ToolStripMenuItem = MenuItem,
        Object = MenuItem,
        Button = MenuItem,
        Separator = SeparatorItem,
        ToolStripSeparator = SeparatorItem,
        Delimiter = SeparatorItem,
        SubMenu = DropDownItem,
        ToolStripDropDown = DropDownItem,
        Menu = DropDownItem,
    }
}
