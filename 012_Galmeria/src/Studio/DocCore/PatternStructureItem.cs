using System;
using System.Collections.Generic;
using Galmeria.Platform;
using Galmeria.Reflection;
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
            if (isReadOnly)
                return items;

            ContextMenuCommandItem addGroupItem = new ContextMenuCommandItem("Добавить раздел/группу");
            addGroupItem.Image = Images.AddCategory;
            addGroupItem.ClickDelegate = eventArgs => Children.Add(new PatternDocCategoryItem());
            addGroupItem.DisplayStyle = ItemDisplayStyle.Image;
            items.Add(addGroupItem);

            ContextMenuCommandItem addTableItem = new ContextMenuCommandItem("Добавить таблицу");
            addTableItem.Image = Images.Table;
            addTableItem.ClickDelegate = AddTableClick;
            addTableItem.DisplayStyle = ItemDisplayStyle.Image;
            items.Add(addTableItem);
            return items;
        }

        /// <summary>
        /// Adds a table of the pattern's schema; with several tables the user picks one.
        /// </summary>
        private void AddTableClick(MenuItemClickEventArgs eventArgs)
        {
            DocSchema schema = (MainParent as DocPattern).DocSchema;
            if (schema.SchemaTables.Count == 0)
                return;

            DocSchemaTable table = null;
            if (schema.SchemaTables.Count == 1)
                table = schema.SchemaTables[0];
            else
                DocCoreUtils.DocCoreUIService.SelectTables(out table, schema.SchemaTables);
            if (table == null)
                return;

            PatternTableItem newPatternTable = Activator.CreateInstance(table.TableAttribute.PatternTableItemType) as PatternTableItem;
            if (newPatternTable != null)
            {
                newPatternTable.Text = ResourceExtractor.ExtractString(table.TableAttribute.Text);
                newPatternTable.Name = table.Name;
                Children.Add(newPatternTable);
            }
        }
    }
}
