/*
 * Base for pattern tree nodes that hold child items, such as sections and tables. It stores
 * output-layout flags and a sort mask. Setting the mask or calling DoChecking parses the mask,
 * checks each value part against the direct child columns by caption, and combines that result
 * with the children's validity. GetMenuItems builds the context menu, whose handlers copy or paste
 * child structure through the item serializer, add columns, sections, tables or sub-patterns, and
 * remove the node. GetTableItem, supplied by subclasses, decides whether the node sits under a
 * table, and that answer drives IsChapter, SchemaTable and which menu commands appear.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Controls;
using System.Xml;
using Galmeria.Design;
using Galmeria.Platform;
using Galmeria.Reflection;
using Galmeria.Studio.Reflection;
using Galmeria.Studio.Tree;
using Galmeria.Studio.Utils;

namespace Galmeria.Studio.DocCore
{
    /// <summary>
    /// Абстрактный класс для элементов шаблона документа, имеющих группы подэлементов
    /// </summary>
    public abstract class PatternGroupItem : PatternItem
    {
        #region Constructors
        protected PatternGroupItem()
        {
            IsCategorized = true;
        }
        #endregion

        /// <summary>
        /// Получить таблицу шаблона, к которой относится элемент
        /// </summary>
        protected internal abstract PatternTableItem GetTableItem();

        /// <summary>
        /// Получить признак наличия пустой строки перед таблицей или категорией
        /// </summary>
        [ItemPropertySerializable]
        [PropertyOrder(2)]
        [Property(
           Text = "Пустая строка в начале таблицы/раздела",
           Category = "Вывод в документ")]
        public bool HasStartSpaceLine { get; set; }

        /// <summary>
        /// Получить признак наличия пустой строки после таблицы или категории
        /// </summary>
        [Property(
           Text = "Пустая строка после таблицы/раздела",
           Category = "Вывод в документ")]
        [PropertyOrder(3)]
        [ItemPropertySerializable]
        public bool HasEndSpaceLine { get; set; }

        /// <summary>
        /// Получить признак наличия пустой строки перед каждой записью
        /// </summary>
        [ItemPropertySerializable]
        [Property(
            Text = "Разделять записи пустой строкой", 
            Category = "Вывод в документ")]
        [PropertyOrder(4)]
        public bool HasSplitLine { get; set; }

        /// <summary>
        /// Маска сортировки
        /// </summary>
        [PropertyOrder(5)]
        [ItemPropertySerializable]
        [Property(
           Text = "Маска сортировки",
           EditorType = typeof(SelectObjectEditor),
           Category = "Вывод в документ")]
        public string SortMask
        {
            get { return _sortMask; }
            set
            {
                _sortMask = value;
                // Parsing reads the stored value, so it must follow the assignment. While the
                // pattern is loading, or when the root is not a DocPattern, the parse is skipped
                // and SortMaskParts keeps its previous list until a later assignment or DoChecking
                // call.
                ParseSortMask();
            }
        }

        /// <summary>
        /// Корректность ввода маски сортировки
        /// </summary>
        [PropertyOrder(6)]
        [DynamicPropertyFilter("IsChapter", new string[] { "False", "Нет" })]
        [Property(
            Text = "Корректный ввод:", ReadOnly = true,
            Category = "Вывод в документ")]
        public bool IsSortMaskValid { get; set; }

        /// <summary>
        /// Выбор маски сортировки
        /// </summary>
        public string SelectSortMask()
        {
            // The editor is seeded with the current mask and rooted at this item, and the using
            // block disposes it after ShowEditor returns. The caller receives editor.Mask whatever
            // the user did, and this method never assigns SortMask itself, so storing the result
            // is the caller's job.
            using (IDocPatternMaskEditor editor 
                = DocCoreUtils.PatternMaskEditorFactory.CreateEditor())
            {
                editor.Mask = SortMask;
                editor.SetRoot(this);
                // The editor offers only this item, its direct parent and column items at any
                // depth; every other node, such as a nested section or table, is filtered out.
                editor.Filter = item =>
                {
                    if (item == this)
                    {
                        return true;
                    }
                    if (item == Parent)
                    {
                        return true;
                    }
                    if (item is PatternTableColumnItem)
                    {
                        return true;
                    }
                    return false;
                };

                editor.ShowEditor();
                return editor.Mask;
            }
        }

        /// <summary>
        /// Разбор маски сортировки на составляющие ее части
        /// </summary>
        private void ParseSortMask()
        {
            // While loading, IsSortMaskValid, SortMaskParts and IsPatternValid are left as they
            // were, because a half-built tree would report missing columns.
            if (IsLoading)
            {
                return;
            }
            IsSortMaskValid = true;
            // ParseMask receives '<' and '>' as delimiters; each resulting part flagged IsValue is
            // then treated as a column caption.
            _sortMaskParts = MaskPart.ParseMask(SortMask, "<", ">");

            // Only this item's direct children are searched, not the parent table. For example, if
            // the value parts are Date and Sum and the only child column is captioned Date, the
            // lookup for Sum returns null and IsSortMaskValid becomes false.
            PatternGroupItem tableItem = this;
            foreach (MaskPart part in _sortMaskParts)
            {
                if (part.IsValue)
                {
                    PatternTableColumnItem column = tableItem.GetColumn(part.Part);
                    if (column == null)
                    {
                        IsSortMaskValid = false;
                        // One unresolved name is enough to mark the mask invalid, so the remaining
                        // parts are not checked.
                        break;
                    }
                }
            }

            // A mask with no value parts leaves IsSortMaskValid true, so validity then depends
            // only on the children.
            SetIsPatternValid();
        }

        /// <summary>
        /// Получить список частей маски сортировки
        /// </summary>
        public List<MaskPart> SortMaskParts
        {
            get { return _sortMaskParts; }
        }

        #region IsChapter : bool
        [Property(Text = "IsChapter", Visible = false)]
        public bool IsChapter
        {
            // The node counts as a chapter when no table is reachable through GetTableItem.
            // IsSortMaskValid's dynamic property filter refers to this property by name.
            get
            {
                // Если предок - таблица, то не группа
                if (GetTableItem() != null)
                {
                    return false;
                }
                return true;
            }
        }
        #endregion

        private bool IsLoading
        {
            get
            {
                // Returning true when the root is not a DocPattern makes sort-mask parsing skip
                // items that sit outside a DocPattern tree.
                DocPattern mainpattern = MainParent as DocPattern;
                if (mainpattern == null)
                {
                    return true;
                }
                return mainpattern.IsLoading;
            }
        }

        private void SetIsPatternValid()
        {
            // This combines the mask result with the children's current flags; the children are
            // read, not rechecked.
            IsPatternValid = IsSortMaskValid && IsChildrenValid();
        }

        private bool IsChildrenValid()
        {
            // Only direct children are read, and children that are not PatternItem are ignored, so
            // an empty child list counts as valid.
            foreach (IItem item in Children)
            {
                PatternItem patItem = item as PatternItem;
                if (patItem != null)
                {
                    if (!patItem.IsPatternValid)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Выполнить проверку
        /// </summary>
        public override void DoChecking()
        {
            // Checking reparses the stored mask, which also refreshes IsPatternValid; it does
            // nothing while loading.
            ParseSortMask();
        }

        /// <summary>
        /// Получить список пунктов контекстного меню
        /// </summary>
        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            // The menu runs in this order: copy and paste of structure, a separator, the column
            // commands, a separator, adding a section, a table-dependent command, a separator, the
            // base-class commands, a separator, and Remove last.
            List<ContextMenuCommandItem> items = new List<ContextMenuCommandItem>();

            ContextMenuCommandItem copyItem 
                = new ContextMenuCommandItem("Копировать структуру");
            copyItem.Image = Images.Copy;
            copyItem.ClickDelegate = CopyClick;
            copyItem.DisplayStyle = ItemDisplayStyle.Image;

            
            items.Add(copyItem);

            ContextMenuCommandItem copyItemToFile
                = new ContextMenuCommandItem("Копировать структуру в файл");
            copyItemToFile.Image = Images.Copy;
            copyItemToFile.ClickDelegate = CopyToFileClick;
            copyItemToFile.DisplayStyle = ItemDisplayStyle.Image;


            items.Add(copyItemToFile);


            ContextMenuCommandItem pasteItem
                = new ContextMenuCommandItem("Вставить структуру");
            pasteItem.Image = Images.Paste;
            pasteItem.ClickDelegate = PasteClick;
            pasteItem.DisplayStyle = ItemDisplayStyle.Image;

            items.Add(pasteItem);

            ContextMenuCommandItem pasteFromFileItem
                = new ContextMenuCommandItem("Вставить структуру из файла");
            pasteFromFileItem.Image = Images.Paste;
            pasteFromFileItem.ClickDelegate = PasteFromFileClick;
            pasteFromFileItem.DisplayStyle = ItemDisplayStyle.Image;

            items.Add(pasteFromFileItem);
            
            items.Add(new ContextMenuCommandItem() 
                { CommandType = ContextMenuCommandItemType.SeparatorItem });

            ContextMenuCommandItem addColumnItem
                = new ContextMenuCommandItem("Добавить поле");
            addColumnItem.Image = Images.AddColumn;
            addColumnItem.ClickDelegate = AddColumnClick;
            addColumnItem.DisplayStyle = ItemDisplayStyle.Image;

            items.Add(addColumnItem);

            ContextMenuCommandItem addAllColumnItem
                = new ContextMenuCommandItem("Добавить все поля");
            addAllColumnItem.Image = Images.AddColumns;
            addAllColumnItem.ClickDelegate = AddAllColumnsClick;
            addAllColumnItem.DisplayStyle = ItemDisplayStyle.Image;

            items.Add(addAllColumnItem);

            items.Add(new ContextMenuCommandItem()
                { CommandType = ContextMenuCommandItemType.SeparatorItem });

            ContextMenuCommandItem addGroupItem
                = new ContextMenuCommandItem("Добавить раздел/группу");
            addGroupItem.Image = Images.AddCategory;
            addGroupItem.ClickDelegate = AddGroupClick;
            addGroupItem.DisplayStyle = ItemDisplayStyle.Image;

            items.Add(addGroupItem);

            // Outside a table the node can add a table. Inside one, "set structure" appears only
            // when the table's schema table exists and has a substructure, which SetStructureClick
            // relies on.
            PatternTableItem tableItem = GetTableItem();
            if (tableItem == null)
            {
                ContextMenuCommandItem addTableItem
                    = new ContextMenuCommandItem("Добавить таблицу");
                addTableItem.Image = Images.Table;
                // AddTableClick is static and takes its owner as a parameter, so the lambda passes
                // this item.
                addTableItem.ClickDelegate = eventArgs => AddTableClick(this);
                addTableItem.DisplayStyle = ItemDisplayStyle.Image;
                items.Add(addTableItem);
            }
            else
            {
                if (tableItem.SchemaTable != null)
                {
                    if (tableItem.SchemaTable.HasSubstructure)
                    {
                        ContextMenuCommandItem setStructureItem
                            = new ContextMenuCommandItem("Задать структуру");
                        setStructureItem.Image = Images.Column;
                        setStructureItem.ClickDelegate = SetStructureClick;
                        setStructureItem.DisplayStyle = ItemDisplayStyle.Image;

                        items.Add(setStructureItem);
                    }
                }
            }

            items.Add(new ContextMenuCommandItem()
                { CommandType = ContextMenuCommandItemType.SeparatorItem });

            items.AddRange(base.GetMenuItems(isReadOnly));

            items.Add(new ContextMenuCommandItem()
                { CommandType = ContextMenuCommandItemType.SeparatorItem });
            
            ContextMenuCommandItem removeItem
                = new ContextMenuCommandItem("Удалить");
            removeItem.Image = Images.Remove;
            removeItem.ClickDelegate = RemoveCategoryClick;
            removeItem.DisplayStyle = ItemDisplayStyle.Image;

            items.Add(removeItem);
            return items;
        }

        /// <summary>
        /// Cancelling the dialog, or loading a file whose root is not a PatternGroupItem, adds
        /// nothing. Otherwise the loaded wrapper is discarded and only its children are added under
        /// this node, which pairs with CopyToFileClick saving the whole node.
        /// </summary>
        private void PasteFromFileClick(MenuItemClickEventArgs eventArgs)
        {
            string fileName;
            if (!GalvaRio.Utils.FileDialog.ShowOpenDialog(
                out fileName, "*.xml | *.xml", null, null))
            {
                return;
            }

            PatternGroupItem pasted = ItemSerializer.Serializer.Load(fileName) as PatternGroupItem;
            if (pasted == null)
            {
                return;
            }

            
            foreach (IItem child in pasted.Children)
            {
                Children.Add(child);
            }
        }

        /// <summary>
        /// This saves the whole node, not only its children, and suggests its Text as the file
        /// name.
        /// </summary>
        private void CopyToFileClick(MenuItemClickEventArgs eventArgs)
        {
            string fileName;
            if (!GalvaRio.Utils.FileDialog.ShowSaveDialog(
                out fileName, "*.xml | *.xml", Text, null))
            {
                return;
            }

            ItemSerializer.Serializer.Save(fileName, this);
        }

        /// <summary>
        /// The clipboard is static, so it is shared by every group item in the process whatever its
        /// concrete type; a section's copy can be pasted into a table and the reverse.
        /// </summary>
        private static PatternGroupItem _currentCopy;

        private void PasteClick(MenuItemClickEventArgs eventArgs)
        {
            if (_currentCopy == null)
            {
                return;
            }

            // Each paste clones the stored copy again, so it inserts new child objects rather than
            // those held by _currentCopy, and one copy can be pasted many times.
            IItemComposite pasted = _currentCopy.CopyGroupItem();
            foreach (IItem child in pasted.Children)
            {
                Children.Add(child);
            }
        }

        private void CopyClick(MenuItemClickEventArgs eventArgs)
        {
            // The clone is taken at click time, so later edits to this node do not change what
            // gets pasted.
            _currentCopy = CopyGroupItem();
        }

        /// <summary>
        /// The deep copy is a serialize and deserialize round trip. The node is saved as XML into
        /// an in-memory string, parsed into an XmlDocument and loaded into a fresh instance of the
        /// same runtime type. Activator needs that type to have a public parameterless constructor.
        /// </summary>
        private PatternGroupItem CopyGroupItem()
        {
            System.Text.StringBuilder xmlString = new StringBuilder();
            XmlWriter xmlWriter = System.Xml.XmlWriter.Create(xmlString);
            if (xmlWriter != null)
            {
                ItemSerializer.Serializer.Save(xmlWriter, this);
                // Close flushes the writer; reading xmlString before it could yield incomplete
                // XML.
                xmlWriter.Close();
            }

            string xml = xmlString.ToString();

            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(xml);

            PatternGroupItem newGroupItem = Activator.CreateInstance(GetType()) as PatternGroupItem;
            ItemSerializer.Serializer.Load(xmlDocument, newGroupItem);

            return newGroupItem;
        }

        /// <summary>
        /// The sub-pattern becomes a child of this node. A new DocPattern is initialised by
        /// CreateSubDefault and then gets the schema name of the chosen attribute and a caption
        /// resolved through ResourceExtractor.
        /// </summary>
        private void SetStructureClick(MenuItemClickEventArgs eventArgs)
        {
            // Найти таблицу
            PatternTableItem tableItem = GetTableItem();

            // Получить подшаблон
            DocSubPatternAttribute subStructure = GetSubStructure(tableItem);
            if (subStructure == null)
            {
                return;
            }
            
            DocPattern newPattern = new DocPattern();
            newPattern.CreateSubDefault();
            newPattern.SchemaName = subStructure.SchemaName;
            newPattern.Text = ResourceExtractor.ExtractString(subStructure.Text);
            Children.Add(newPattern);
        }

        private DocSubPatternAttribute GetSubStructure(PatternTableItem tableItem)
        {
            // With exactly one sub-pattern it is used without asking; otherwise the UI service
            // chooses, and a null result makes SetStructureClick return without adding anything.
            if (tableItem.SchemaTable.SubPatternAttributes.Count == 1)
            {
                return tableItem.SchemaTable.SubPatternAttributes[0];
            }
            DocSubPatternAttribute subStructure
                = DocCoreUtils.DocCoreUIService.SelectSubStructure(
                    tableItem.SchemaTable.SubPatternAttributes);
            return subStructure;
        }

        private void AddGroupClick(MenuItemClickEventArgs eventArgs)
        {
            PatternGroupItem newItem = new PatternDocCategoryItem();
            Children.Add(newItem);
        }

        /// <summary>
        /// The schema is read from the owner's DocPattern root. If it has no tables nothing
        /// happens; a single table is used directly, and with several the UI service picks one. The
        /// new item's type comes from the table's attribute, so a null selection, or a type that is
        /// not a PatternTableItem, adds nothing.
        /// </summary>
        internal static void AddTableClick(PatternItem owner)
        {
            DocSchema schema = (owner.MainParent as DocPattern).DocSchema;
            if (schema.SchemaTables.Count == 0)
            {
                return;
            }

            DocSchemaTable table = null;
            if (schema.SchemaTables.Count == 1)
            {
                table = schema.SchemaTables[0];
            }
            else
            {
                DocCoreUtils.DocCoreUIService.SelectTables(out table, schema.SchemaTables);
            }

            if (table == null)
            {
                return;
            }
            PatternTableItem newPatternTable
                = Activator.CreateInstance(table.TableAttribute.PatternTableItemType)
                            as PatternTableItem;
            if (newPatternTable != null)
            {
                newPatternTable.Text = ResourceExtractor.ExtractString(table.TableAttribute.Text);
                // Name links the pattern table to its schema table, because SchemaTable later
                // looks the table up by this name.
                newPatternTable.Name = table.Name;
                
                owner.Children.Add(newPatternTable);
            }
        }

        private void AddColumnClick(MenuItemClickEventArgs eventArgs)
        {
            PatternTableColumnItem newColumn = new PatternTableColumnItem();
            Children.Add(newColumn);
        }

        /// <summary>
        /// One table column is added per PatternDocumentColumnItem in the root pattern's Document.
        /// The document column's caption is copied into both the new column's caption and its
        /// DocumentColumn link. Existing columns are not checked, so running the command twice adds
        /// each column twice.
        /// </summary>
        private void AddAllColumnsClick(MenuItemClickEventArgs eventArgs)
        {
            DocPattern docPattern = MainParent as DocPattern;
            foreach (IItem item in docPattern.Document.Children)
            {
                PatternDocumentColumnItem dataItem = item as PatternDocumentColumnItem;
                if (dataItem != null)
                {
                    PatternTableColumnItem newColumn = new PatternTableColumnItem();
                    Children.Add(newColumn);
                    newColumn.DocumentColumn = newColumn.Text = dataItem.Text;
                }
            }
        }

        private void RemoveCategoryClick(MenuItemClickEventArgs eventArgs)
        {
            // This removes the node, and with it the subtree below it, from its parent's children.
            Parent.Children.Remove(this);
        }

        /// <summary>
        /// This is a linear search of direct children by exact string comparison of the caption. It
        /// returns the first match, so among duplicate captions later columns are never found, and
        /// it returns null when nothing matches.
        /// </summary>
        public PatternTableColumnItem GetColumn(string part)
        {
            foreach (IItem item in Children)
            {
                PatternTableColumnItem column = item as PatternTableColumnItem;
                if (column != null)
                {
                    if (column.Text == part)
                    {
                        return column;
                    }
                }
            }
            return null;
        }

        private DocSchemaTable _schemaTable;
        public DocSchemaTable SchemaTable
        {
            get
            {
                // The schema table is looked up by the table item's Name in the root pattern's
                // schema and cached once found. While no table item or no schema table is found
                // nothing is cached, so the lookup is retried on the next access.
                if (_schemaTable == null)
                {
                    DocPattern pattern = MainParent as DocPattern;
                    PatternTableItem table = GetTableItem();
                    if (table == null)
                    {
                        return null;
                    }
                    _schemaTable 
                        = pattern.DocSchema.GetTable(table.Name);
                }
                return _schemaTable;
            }
        }

        /// <summary>
        /// Получить категорию элемента для вывода в грид.
        /// </summary>
        public override string Category
        {
            get { return "Структура строк"; }
        }

        private string _sortMask;

        /// <summary>
        /// Получить описание ближайшей таблицы, содержащей поле с именем part
        /// вместе с фильтрами. При совпадении фильтров, форматы объединяются
        /// </summary>
        public virtual Dictionary<Type, List<MaskPart>> GetSubGroupFields(string part)
        {
            // Results of the child groups returned by GetChildren are merged by type. When two
            // children report the same type, the first child's list is kept and later ones are
            // dropped, so child order matters. A node with no child groups returns an empty
            // dictionary; overrides can add their own entries.
            Dictionary<Type, List<MaskPart>> fields = new Dictionary<Type, List<MaskPart>>();
            List<PatternGroupItem> children = this.GetChildren<PatternGroupItem>();
            foreach (PatternGroupItem child in children)
            {
                Dictionary<Type, List<MaskPart>> subfields
                    = child.GetSubGroupFields(part);
                foreach (KeyValuePair<Type, List<MaskPart>> pair in subfields)
                {
                    if (!fields.ContainsKey(pair.Key))
                    {
                        fields.Add(pair.Key, pair.Value);
                    }
                }
            }
            return fields;
        }

        /// <summary>
        /// Проверить наличие данных элемента в секции АО,НО или сообщений
        /// Возвращает true при проверке всех частей маски
        /// </summary>
        public virtual bool CheckSubGroupFields(string part)
        {
            // This succeeds only if every child group succeeds, and it stops at the first failure.
            // With no child groups it returns true.
            List<PatternGroupItem> children = this.GetChildren<PatternGroupItem>();
            foreach (PatternGroupItem child in children)
            {
                if (!child.CheckSubGroupFields(part))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The list starts empty rather than null, so SortMaskParts yields a list before the first
        /// parse.
        /// </summary>
        private List<MaskPart> _sortMaskParts = new List<MaskPart>();

        /// <summary>
        /// For groups the default reads false and ignores writes; PatternDocCategoryItem overrides
        /// it with a stored value.
        /// </summary>
        public virtual bool DoCategoryGrouping
        {
            get { return false; }
            set { }
        }
    }
}
