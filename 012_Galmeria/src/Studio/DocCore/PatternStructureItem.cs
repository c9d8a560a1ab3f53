/*
 * Shows the structure node of a pattern with its own text and icon. In edit mode its context menu
 * has two commands: one adds a new section/group item to its children, and the other passes the
 * node to PatternGroupItem.AddTableClick to add a table. As a PatternItem, the node is valid only
 * while all its pattern-item children are.
 */
using System.Collections.Generic;
using Galmeria.Platform;
using Galmeria.Studio.Reflection;
using Galmeria.Studio.Tree;

namespace Galmeria.Studio.DocCore
{
    /// <summary>
    /// The record structure of a pattern: the top-level sections and tables, each turned into
    /// one union of records by DocBuilder.
    /// </summary>
    [ItemSerializable]
    public class PatternStructureItem : PatternItem
    {
        public PatternStructureItem()
        {
            Text = "Структура";
            Image = Images.TreeView;
        }

        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            List<ContextMenuCommandItem> items = new List<ContextMenuCommandItem>();
            // In read-only mode the empty list comes back, so the node offers no editing commands
            // at all.
            if (isReadOnly)
                return items;

            ContextMenuCommandItem addGroupItem = new ContextMenuCommandItem("Добавить раздел/группу");
            addGroupItem.Image = Images.AddCategory;
            addGroupItem.ClickDelegate = eventArgs => Children.Add(new PatternDocCategoryItem());
            addGroupItem.DisplayStyle = ItemDisplayStyle.Image;
            items.Add(addGroupItem);

            ContextMenuCommandItem addTableItem = new ContextMenuCommandItem("Добавить таблицу");
            addTableItem.Image = Images.Table;
            addTableItem.ClickDelegate = eventArgs => PatternGroupItem.AddTableClick(this);
            addTableItem.DisplayStyle = ItemDisplayStyle.Image;
            items.Add(addTableItem);
            return items;
        }
    }
}
