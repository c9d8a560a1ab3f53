/*
 * Folder node in the item tree, created with no item of its own, that groups child view models
 * under one name. It counts as visible only while some child is visible, detaches itself from its
 * parent once its children run out, and re-raises visibility changes on enclosing folders so a
 * whole path re-evaluates together. Its backslash path, built from the enclosing folders' texts,
 * is passed along when menu items are requested.
 */
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Galmeria.Studio.Tree;
using System.Collections.Generic;
using global::Studio.Wpf;

namespace Galmeria.Studio.WPF.TreeControl.ViewModel
{
    class Category : ItemCompositeViewModel
    {
        public Category(TreeControl ownerTreeControl)
            : base(null, ownerTreeControl)
        {
            Children.CollectionChanged += ChildrenCollectionChanged;
        }

        private void ChildrenCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // While an update is in progress individual changes are ignored; OnEndUpdate runs the
            // same check once afterwards.
            if (IsInUpdate) return;
            ChildrenCollectionChanged();
        }

        protected override void OnEndUpdate()
        {
            base.OnEndUpdate();
            ChildrenCollectionChanged();
        }

        private void ChildrenCollectionChanged()
        {
            if (ParentViewModel == null) return;
            if (Children.Count == 0 && ParentViewModel.Children.Contains(this))
            {
                UnsubscribeEvent();
                ParentViewModel.Children.Remove(this);
            }
            OnPropertyChanged("IsVisible");
        }

        protected override void OnPropertyChanged(string propertyName)
        {
            // A folder's visibility depends on its children, so a change here is re-raised on each
            // enclosing Category up the chain.
            if (propertyName == "IsVisible")
            {
                var parentCategory = ParentViewModel as Category;
                if (parentCategory != null)
                    parentCategory.OnPropertyChanged("IsVisible");
            }
            base.OnPropertyChanged(propertyName);
        }

        public override ImageSource Image
        {
            get
            {
                if (IsExpanded) return GalvaRio.UI.Platform.Images.GetImage(global::Studio.Wpf.Images.folderopen);
                return GalvaRio.UI.Platform.Images.GetImage(global::Studio.Wpf.Images.folder);
            }
        }

        private string _text;
        public override string Text
        {
            get { return _text; }
            set { _text = value; OnPropertyChanged("Text"); }
        }

        public override Color TextColor
        {
            get { return SystemColors.ControlTextBrush.Color; }
            set { }
        }

        /// <summary>
        /// Empty, so BuildViewModel keeps the children already placed in this folder; the base
        /// version would clear them.
        /// </summary>
        protected override void CategoryInit()
        {
        }

        public override bool IsVisible
        {
            // False for an empty folder.
            get { return Children.Any(itemViewModel => itemViewModel.IsVisible);}
        }

        /// <summary>
        /// Depth-first flattening: a folder holding [a, Folder Y[b], c] yields a, b, c.
        /// </summary>
        public List<IItem> GetAllItems()
        {
            var output = new List<IItem>();
            foreach (var itemViewModel in Children)
            {
                var category = itemViewModel as Category;
                if (category != null)
                    output.AddRange(category.GetAllItems());
                else
                    output.Add(itemViewModel.GetItem());
            }
            return output;
        }

        private string CategoryVal
        {
            get
            {
                var parentCategory = ParentViewModel as Category;
                if (parentCategory == null) return Text;
                // For folder B inside folder A the value is A\B; a folder whose parent is not a
                // Category returns its own text.
                return string.Format(@"{0}\{1}", parentCategory.CategoryVal, Text);
            }
        }

        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            var list = GetAllItems();
            var items = new List<ContextMenuCommandItem>();
            // Only the first item of the flattened list contributes, with this folder's path; an
            // empty folder yields an empty list.
            foreach (var item in list)
            {
                items.AddRange(item.GetMenuItems(isReadOnly, CategoryVal));
                break;
            }

            return items;
        }
    }
}
