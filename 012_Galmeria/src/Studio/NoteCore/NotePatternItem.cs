/*
 * Models a note pattern node bound to a schema table through TypeName, whose children are
 * pipelines that turn an object into strings. Its display text combines the table and the name.
 * The context menu adds string and string-list pipelines, copies and removal. PatternType stores
 * its value in Category, and PatternTypeValues collects the categories used by its siblings.
 */
using System;
using System.Collections.Generic;
using Galmeria.Studio.DocCore;
using Galmeria.Studio.Reflection;
using Galmeria.Studio.Tree;
using System.Linq;
using Galmeria.Platform;
using Galmeria.Design;
using Galmeria.Reflection;
using Galmeria.Utils;

namespace Galmeria.Studio.NoteCore
{
    [ItemSerializable()]
    public class NotePatternItem : NoteItem
    {
        /// <summary>
        /// Filled from the MainParent NotePattern's schema using TypeName. A null lookup is retried
        /// on every read, but a found table is kept even if TypeName changes later.
        /// </summary>
        private DocSchemaTable _schemaTable;
        public NotePatternItem()
        {
            AllowAddPipelines = true;
            Image = Images.cofeSmall;
        }

        public override string Text 
        {
            get
            {
                // Shown as "[table text]: name", with "-" in place of the table text when no table
                // is found.
                string typeName = "-";
                if (SchemaTable != null)
                {
                    typeName = SchemaTable.Text;
                }
                return String.Format("[{0}]: {1}", typeName, Name);
            }
        }

        [ItemPropertySerializable]
        [PropertyAttribute(Text="Имя")]
        [PropertyOrder(1)]
        public override string Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                base.Name= value;
                // Raised because Text is built from Name, so a rename changes the displayed text.
                this.OnTextChanged();
            }
        }
        
        [ItemPropertySerializable]
        public string TypeName { get; set; }

        public override DocSchemaTable SchemaTable
        {
            get
            {
                if (_schemaTable == null)
                {
                    NotePattern np = MainParent as NotePattern;
                    _schemaTable = np.DocSchema.GetTable(TypeName);
                }
                return _schemaTable;
            }
        }

        /// <summary>
        /// Read-only mode gives an empty menu. Otherwise pipeline commands depend on
        /// AllowAddPipelines, copy needs a Parent, and remove is always offered.
        /// </summary>
        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            List<ContextMenuCommandItem> menuItems = new List<ContextMenuCommandItem>();
            if (!isReadOnly)
            {
                if (AllowAddPipelines)
                {
                    ContextMenuCommandItem cmiAddString = new ContextMenuCommandItem("Добавить строку");
                    cmiAddString.Image = Images.type_Add;
                    cmiAddString.ClickDelegate = AddStringClick;
                    menuItems.Add(cmiAddString);

                    ContextMenuCommandItem cmiAddStringList = new ContextMenuCommandItem("Добавить список строк");
                    cmiAddStringList.Image = Images.type__Add;
                    cmiAddStringList.ClickDelegate = AddStringListClick;
                    menuItems.Add(cmiAddStringList);
                }


                if (Parent != null)
                {
                    ContextMenuCommandItem cmiAddCaton = new ContextMenuCommandItem("Добавить копию");
                    cmiAddCaton.Image = Images.document_page_new;
                    cmiAddCaton.ClickDelegate = AddCopy;
                    menuItems.Add(cmiAddCaton);
                }

                ContextMenuCommandItem cmiRemove = new ContextMenuCommandItem("Удалить");
                cmiRemove.Image = Images.page_delete;
                cmiRemove.ClickDelegate = (eventArgs) => Parent.Children.Remove(this);
                menuItems.Add(cmiRemove);
            }

            return menuItems;
        }

        void AddCopy(MenuItemClickEventArgs eventArgs)
        {
            IItem copy = this.Copy();
            Parent.Children.Add(copy); 
        }

        /// <summary>
        /// TypeName and AllowAddPipelines are set explicitly on the base copy; the cached table is
        /// not, so the copy resolves its own on first read.
        /// </summary>
        public override IItem Copy()
        {
            NotePatternItem copy = base.Copy() as NotePatternItem;
            copy.TypeName = TypeName;
            copy.AllowAddPipelines = AllowAddPipelines;
            return copy;
        }

        protected override IItem CreateItem()
        {
            IItem item = base.CreateItem();
            return item;
        }

        protected bool AllowAddPipelines { get; set; }

        void AddStringListClick(MenuItemClickEventArgs eventArgs)
        {
            NoteStringListItem item = new NoteStringListItem();
            this.Children.Add(item);
        }

        void AddStringClick(MenuItemClickEventArgs eventArgs)
        {
            NoteStringItem item = new NoteStringItem();
            this.Children.Add(item);
        }

        /// <summary>
        /// Every child is cast to NotePipelineItem by the foreach, so any other kind of child
        /// throws InvalidCastException; outputs are concatenated in child order.
        /// </summary>
        public List<string> Process(object obj)
        {
            List<string> strings = new List<string>();
            foreach (NotePipelineItem pipeline in Children)
            {
                strings.AddRange(pipeline.Process(obj));
            }
            return strings;
        }

        /// <summary>
        /// Empty here, and virtual so that derived items can override it.
        /// </summary>
        public virtual void CreateDefault()
        { 
            
        }

        [PropertyAttribute(Text = "Тип выноски", TypeConverter = typeof(ValueListConverter<string>))]
        public string PatternType 
        {
            get
            {
                return Category;
            }
            set
            {
                Category = value;
            }
        }

        public bool IsValidForObject(object noteObj)
        {
            // Holds when the object's runtime type is the table's TableType or derives from or
            // implements it.
            return SchemaTable.TableType.IsAssignableFrom(noteObj.GetType());
        }

        /// <summary>
        /// Gives the distinct categories of all siblings, excluding this item, in first-seen order:
        /// siblings with A, B and A give A, B.
        /// </summary>
        public List<string> PatternTypeValues
        {
            get
            {
                List<string> categories = new List<string>();
                foreach (IItem item in Parent.Children)
                {
                    if (item != this)
                    {
                        if (!categories.Contains(item.Category))
                        {
                            categories.Add(item.Category);
                        }
                    }
                }
                return categories;
            }
        }
    }
}
