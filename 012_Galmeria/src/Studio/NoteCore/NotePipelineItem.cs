/*
 * Container node for note patterns that turns an object into lines of text: Process asks each
 * child in order and concatenates the lines they return. In an editable tree its menu adds
 * single-line or list children. Remove appears only when the parent permits it through
 * AllowRemoveChild.
 */
using System.Collections.Generic;
using Galmeria.Platform;
using Galmeria.Reflection;
using Galmeria.Studio.Reflection;
using Galmeria.Studio.Tree;

namespace Galmeria.Studio.NoteCore
{
    /// <summary>
    /// Базовый класс для элементов шаблона, обрабатывающих поток строк.
    /// </summary>
    public class NotePipelineItem : NoteItem
    {
        public NotePipelineItem()
        {
        }

        #region Text : string        
        [Property(Text = "Имя")]
        [PropertyOrder(0)]
        [ItemPropertySerializable]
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
        #endregion

        protected bool IsLoading
        {
            get
            {
                // Returning true when the root is not a NotePattern lets subclasses treat items
                // outside a pattern tree as still loading.
                NotePattern docPattern = MainParent as NotePattern;
                if (docPattern == null)
                {
                    return true;
                }
                return docPattern.IsLoading;
            }
        }

        /// <summary>
        /// Получить список пунктов контекстного меню элемента дерева
        /// </summary>
        public override System.Collections.Generic.List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            List<ContextMenuCommandItem> items
                = new List<ContextMenuCommandItem>();
            // A read-only tree gets an empty menu.
            if (!isReadOnly)
            {
                ContextMenuCommandItem addStringItem
                    = new ContextMenuCommandItem("Добавить строку");
                addStringItem.Image = Images.AddColumn;
                addStringItem.ClickDelegate = AddStringClick;

                items.Add(addStringItem);

                ContextMenuCommandItem addStringListItem
                    = new ContextMenuCommandItem("Добавить список строк");
                addStringListItem.Image = Images.AddColumns;
                addStringListItem.ClickDelegate += AddStringListClick;
                addStringListItem.DisplayStyle = ItemDisplayStyle.Image;

                items.Add(addStringListItem);

                if (AllowRemove)
                {
                    ContextMenuCommandItem removeItem
                        = new ContextMenuCommandItem("Удалить");
                    removeItem.Image = Images.Remove;
                    // The lambda captures this item and removes it from whatever its parent is at
                    // click time.
                    removeItem.ClickDelegate
                        = (eventArgs) => { Parent.Children.Remove(this); };
                    removeItem.DisplayStyle = ItemDisplayStyle.Image;

                    items.Add(removeItem);
                }
            }
            return items;
        }

        protected bool AllowRemove
        {
            get
            {
                // A parent that is not a NoteItem, including no parent at all, permits removal;
                // otherwise the parent's AllowRemoveChild decides.
                NoteItem itemOwner = Parent as NoteItem;
                if (itemOwner == null)
                {
                    return true;
                }
                return itemOwner.AllowRemoveChild(this);
            }
        }

        private void AddStringListClick(MenuItemClickEventArgs eventArgs)
        {
            NoteStringListItem newItem = new NoteStringListItem();
            Children.Add(newItem);
        }

        private void AddStringClick(MenuItemClickEventArgs eventArgs)
        {
            NoteStringItem newItem = new NoteStringItem();
            Children.Add(newItem);
        }

        /// <summary>
        /// Обработать поток
        /// </summary>
        public virtual List<string> Process(object obj)
        {
            List<string> list = new List<string>();
            // The foreach casts every child to NotePipelineItem, so all children must be of that
            // type. Lines keep child order: children yielding [a] and [b, c] produce [a, b, c],
            // and no children yield an empty list.
            foreach (NotePipelineItem stringItem in Children)
            {
                list.AddRange(stringItem.Process(obj));
            }
            return list;
        }
    }
}
