/*
 * Models a document pattern as a tree node that is its own MainParent. It owns a document item and
 * a structure item as children, resolves its DocSchema lazily from SchemaName, and loads and saves
 * itself through ItemSerializer at Path. Loading sets Path and then walks the whole subtree once,
 * clearing IsLoading and running each pattern item's checks. When nested under a PatternGroupItem,
 * the pattern also carries a field mask. Setting Mask reparses it into MaskParts, resolves each
 * value part against the group's schema table or its sub-groups' fields, and passes the outcome
 * into IsMaskValid and IsPatternValid.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Galmeria.Platform;
using Galmeria.Studio.Reflection;
using Galmeria.Studio.Utils;
using Galmeria.Studio.Core;
using Galmeria.Studio.Tree;
using Galmeria.Reflection;
using Galmeria.Design;

namespace Galmeria.Studio.DocCore
{
    [ItemSerializable]
    public class DocPattern : PatternItem, IPattern
    {
        /// <summary>
        /// Cache filled on the first DocSchema read from the SchemaName current at that moment;
        /// changing SchemaName later does not refresh it.
        /// </summary>
        private DocSchema _docSchema;
        private bool _doGroupByTables = true;
        private string _mask = String.Empty;
        /// <summary>
        /// Rebuilt in place by ParseFieldMask on every Mask assignment, and MaskParts hands out
        /// this same instance.
        /// </summary>
        private List<MaskPart> _maskParts = new List<MaskPart> { };

        public DocPattern()
        {
            Text = "Шаблон документа";
            Image = Images.dlgHlp;
            // Stays true for new instances, including those from CreateNew, until DoDelayChecking
            // runs through Load or Check.
            IsLoading = true;
            Category = "Структура записи";
        }

        [ItemPropertySerializable]
        [PropertyOrder(1)]
        [PropertyAttribute(Text = "Имя")]
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }

        [PropertyOrder(1)]
        [ItemPropertySerializable]
        [PropertyAttribute(Text = "Выполнять группировку строк по типам")]
        public bool DoGroupByTables
        {
            get { return _doGroupByTables; }
            set { _doGroupByTables = value; }
        }

        public DocSchema DocSchema
        {
            get
            {
                if (_docSchema == null)
                {
                    _docSchema = DocSchema.GetSchema(SchemaName);
                }
                return _docSchema;
            }
        }

        [ItemPropertySerializable]
        public string SchemaName { get; set; }

        public PatternDocumentItem Document
        {
            get
            {
                // A pattern with no document child of its own, such as one made by
                // CreateSubDefault, uses the Document of the DocPattern that its Parent reports as
                // MainParent.
                PatternDocumentItem document = GetChild<PatternDocumentItem>();
                if (document != null)
                {
                    return document;
                }
                return (Parent.MainParent as DocPattern).Document;
            }
        }

        public PatternStructureItem Structure
        {
            get
            {
                return GetChild<PatternStructureItem>();
            }
        }

        private PatternDocumnetRecordListItem Data
        {
            get
            {
                // Reading this property adds an empty record list child the first time, so even a
                // read changes Children.
                PatternDocumnetRecordListItem data = GetChild<PatternDocumnetRecordListItem>();
                if (data == null)
                {
                    data = new PatternDocumnetRecordListItem();
                    Children.Add(data);
                }
                return data;
            }
        }

        /// <summary>
        /// Instantiates the schema's document item type and adds it, then adds an empty structure;
        /// document and structure end up in that child order. Failures are logged with context and
        /// not rethrown.
        /// </summary>
        public void CreateDefault()
        {
            PatternDocumentItem doc = null;
            try
            {
                doc = Activator.CreateInstance(DocSchema.DocumentItemType) as PatternDocumentItem;
            }
            catch (Exception ex)
            {
                // The log records the schema name, whether the schema resolved, and whether it
                // names a document item type, which is enough to tell which lookup failed.
                StringBuilder builder = new StringBuilder();
                builder.AppendLine(String.Format("SchemaName=={0}", SchemaName));
                builder.AppendLine(String.Format("DocSchema==null ({0})", DocSchema == null));
                if (DocSchema != null)
                {
                    builder.AppendLine(String.Format("DocSchema.DocumentItemType==null ({0})", DocSchema.DocumentItemType == null));
                }
                ExceptionLogger.Log(ex, builder.ToString());
            }

            // Runs even when the first block failed, and its log records whether doc was null at
            // that point.
            try
            {
                doc.Text = "Документ";
                Children.Add(doc);

                PatternStructureItem structure = new PatternStructureItem();
                Children.Add(structure);
            }
            catch (Exception ex)
            {
                StringBuilder builder = new StringBuilder();
                builder.AppendLine(String.Format("doc==null:{0}", doc == null));
                ExceptionLogger.Log(ex, builder.ToString());
            } 
        }

        /// <summary>
        /// Adds only a structure; the document then comes from the enclosing pattern through
        /// Document.
        /// </summary>
        public void CreateSubDefault()
        {
            PatternStructureItem structure = new PatternStructureItem();
            Children.Add(structure);
        }

        /// <summary>
        /// A file that does not load as a DocPattern gives null, with no Path set and no checking
        /// run.
        /// </summary>
        public static DocPattern Load(string path)
        {
            DocPattern docPattern = ItemSerializer.Serializer.Load(path) as DocPattern;
            if (docPattern != null)
            {
                docPattern.Path = path;
                DoDelayChecking(docPattern);
            }

            return docPattern;
        }

        public void Save()
        {
            // Saves nothing until a path was set by Load, CreateNew or SaveAs.
            if (!String.IsNullOrEmpty(Path))
            {
                ItemSerializer.Serializer.Save(Path, this);
            }
        }

        public string Path { get; private set; }

        /// <summary>
        /// Path changes before saving, so it keeps the new value even if Save throws.
        /// </summary>
        public void SaveAs(string path)
        {
            Path = path;
            ItemSerializer.Serializer.Save(Path, this);
        }

        /// <summary>
        /// Writes to filePath and sets Path, so a plain Save afterwards writes there.
        /// </summary>
        public static DocPattern CreateNew(string filePath, string schemaName)
        {
            // Children are built before Path is set and the file is written; IsLoading stays true
            // because no checking pass runs here.
            DocPattern docPat = new DocPattern();
            docPat.SchemaName = schemaName;
            docPat.CreateDefault();
            docPat.Path = filePath;

            ItemSerializer.Serializer.Save(filePath, docPat);
            return docPat;
        }

        public bool IsLoading { get; set; }

        /// <summary>
        /// Depth-first and pre-order: each node has IsLoading cleared if it is a DocPattern and
        /// DoChecking run if it is a PatternItem, and only then are its composite children visited.
        /// For a root with a group holding a nested pattern, the order is root, group, then the
        /// nested pattern, which also gets IsLoading cleared.
        /// </summary>
        private static void DoDelayChecking(IItemComposite composite)
        {
            DocPattern doc = composite as DocPattern;
            if (doc != null)
            {
                doc.IsLoading = false;
            }

            PatternItem patternItem = composite as PatternItem;
            if (patternItem != null)
            {
                patternItem.DoChecking();
            }
            
            foreach (IItem item in composite.Children)
            {
                if (item is IItemComposite)
                {
                    DoDelayChecking(item as IItemComposite);
                }
            }
        }

        /// <summary>
        /// Returning this makes every pattern, nested or not, the MainParent that its own subtree
        /// sees.
        /// </summary>
        public override IItemComposite MainParent
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// A root pattern, having no Parent, gets an empty menu; a nested one gets a single remove
        /// command.
        /// </summary>
        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            List<ContextMenuCommandItem> items = new List<ContextMenuCommandItem>();
            if (Parent == null)
            {
                return items;
            }

            ContextMenuCommandItem removeCommand = new ContextMenuCommandItem("Удалить");
            removeCommand.Image = Images.page_delete;
            removeCommand.ClickDelegate = RemoveClick;
            items.Add(removeCommand);

            return items;
        }

        void RemoveClick(MenuItemClickEventArgs eventArgs)
        {
            Parent.Children.Remove(this);
        }

        /// <summary>
        /// Reruns the full checking pass over the subtree; it also clears IsLoading on this and any
        /// nested pattern.
        /// </summary>
        public void Check()
        {
            DoDelayChecking(this);    
        }

        /// <summary>
        /// The setter parses immediately, so MaskParts, IsMaskValid and IsPatternValid follow every
        /// assignment, including those made while deserializing.
        /// </summary>
        [DynamicPropertyFilter("IsMaskVisible", "True")]
        [ItemPropertySerializable]
        [PropertyOrder(1)]
        [PropertyAttribute(
            Text = "Маска",            
            EditorType = typeof(SelectObjectEditor),
            Category = "3. Маска"
            )]
        public string Mask
        {
            get
            {
                return _mask;
            }
            set
            {
                _mask = value;
                ParseFieldMask();
            }
        }

        [PropertyAttribute(Visible = false)] 
        public bool IsMaskVisible
        {
            // True only when the direct Parent is a PatternGroupItem.
            get
            {
                return (Parent as PatternGroupItem) != null;
            }
        }

        [PropertyAttribute(
            Text = "Корректный ввод:",
            Category = "3. Маска",
            ReadOnly = true
           )]
        [PropertyOrder(2)]
        [DynamicPropertyFilter("IsMaskVisible", "True")]
        public bool IsMaskValid { get; set; }

        /// <summary>
        /// Opens the mask editor in one of two modes, depending on whether the parent group has a
        /// table item. With a table, the group's SchemaTable is the single root, and if it is
        /// missing the current mask is returned without showing the editor. Without a table, the
        /// columns shared by all sub-groups become the roots. That path returns String.Empty when
        /// the group does no category grouping, and the current mask when no columns are shared.
        /// The editor is disposed on every path.
        /// </summary>
        public string SelectMask()
        {
            PatternGroupItem groupImte = Parent as PatternGroupItem;

            using (IDocPatternMaskEditor maskEditor = DocCoreUtils.PatternMaskEditorFactory.CreateEditor())
            {
                maskEditor.Mask = Mask;

                IItemComposite root = null;
                PatternTableItem tableItem = groupImte.GetTableItem();
                if (tableItem != null)
                {
                    root = groupImte.SchemaTable;
                    if (root == null)
                    {
                        return Mask;
                    }
                    maskEditor.SetRoot(root);
                }
                else
                {
                    if (!groupImte.DoCategoryGrouping)
                    {
                        return String.Empty;
                    }
                    List<PatternTableColumnItem> columns = GetColumnsIntersection();
                    if (columns.Count == 0)
                    {
                        return Mask;
                    }
                    foreach (PatternTableColumnItem column in columns)
                    {
                        maskEditor.AddRoot(column);
                    }                
                }


                maskEditor.ShowEditor();

                return maskEditor.Mask;
            }
        }

        /// <summary>
        /// Keeps the columns of the first sub-group whose Text also appears in every other
        /// sub-group, in the first group's order. With sub-groups {A,B,C}, {B,C,D} and {C,B}, the
        /// first pass leaves B,C and the second keeps B,C. The returned objects belong to the first
        /// sub-group.
        /// </summary>
        List<PatternTableColumnItem> GetColumnsIntersection()
        {
            PatternGroupItem parentGroup = Parent as PatternGroupItem;
            if (parentGroup == null)
            {
                return new List<PatternTableColumnItem>();
            }

            List<PatternGroupItem> subGroups = parentGroup.GetChildren<PatternGroupItem>();
            if (subGroups.Count == 0)
            {
                return new List<PatternTableColumnItem>();
            }

            List<PatternTableColumnItem> intersection =
                subGroups[0].GetChildren<PatternTableColumnItem>();

            for (int i = 1; i < subGroups.Count; i++)
            {

                // Copied first because intersection is cleared and refilled inside this pass.
                List<PatternTableColumnItem> columns = new List<PatternTableColumnItem>(intersection);
                intersection.Clear();
                List<PatternTableColumnItem> subGroupColumns = subGroups[i].GetChildren<PatternTableColumnItem>();
                foreach (PatternTableColumnItem column in columns)
                {
                    foreach (PatternTableColumnItem subGroupColumn in subGroupColumns)
                    {
                        if (subGroupColumn.Text == column.Text)
                        {
                            intersection.Add(column);
                        }
                    }
                }
            }

            return intersection;
        }

        /// <summary>
        /// Starts out valid, splits Mask with '&lt;' and '&gt;' passed as delimiters, and resolves
        /// each value part to a field stored in its Tag. Any value part left unresolved marks the
        /// mask invalid, but parsing continues over the remaining parts.
        /// </summary>
        void ParseFieldMask()
        {
            IsMaskValid = true;
            PatternGroupItem groupItem = Parent as PatternGroupItem;
            _maskParts.Clear();
            _maskParts.AddRange(MaskPart.ParseMask(Mask, "<", ">"));

            foreach (MaskPart maskPart in _maskParts)
            {
                if (maskPart.IsValue)
                {
                    PatternTableItem tableItem = groupItem.GetTableItem();
                    DocSchemaTableField tableField = null;

                    if (tableItem != null)
                    {
                        // A table item without a schema table makes the mask invalid, and continue
                        // leaves Tag unset for this part.
                        if (groupItem.SchemaTable == null)
                        {
                            IsMaskValid = false;
                            continue;
                        }
                        tableField = groupItem.SchemaTable.GetTableField(maskPart.Part);
                    }
                    else if (groupItem.CheckSubGroupFields(maskPart.Part))
                    {
                        Dictionary<Type, List<MaskPart>> maskParts = groupItem.GetSubGroupFields(maskPart.Part);
                        tableField = new DocSchemaCategoryField(maskParts);
                    }

                    if (tableField == null)
                    {
                        IsMaskValid = false;
                    }

                    maskPart.Tag = tableField;
                }
            }

            SetIsPatternValid();
        }

        /// <summary>
        /// Overwrites IsPatternValid with the mask validity alone.
        /// </summary>
        private void SetIsPatternValid()
        {
            IsPatternValid = IsMaskValid;
        }

        public List<MaskPart> MaskParts
        {
            get
            {
                return _maskParts;
            }
        }
    }
}
