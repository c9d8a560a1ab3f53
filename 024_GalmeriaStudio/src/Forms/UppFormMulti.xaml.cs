/*
 * Shows a set of objects in a tree grouped by type and edits whichever objects are selected there
 * in a shared property grid. SelectObjects builds the tree (root, one group per type, then one
 * leaf per object), records the descriptor type and hooks the tree's selection event. Each
 * selection change gathers the objects under the selected nodes and passes them, with that
 * descriptor type, to the property grid. SelectObjects must run before the tree holds anything,
 * and the model it updates is the window's data context.
 */
namespace Galmeria.Studio.Forms
{
    using System;
    using System.Collections.Generic;
    using System.Windows;

    using Studio.WPF.PropertyGrid;
    using Studio.WPF.TreeControl;
    using Tree;
    using Images = Galmeria.Platform.Images;

    /// <summary>
    /// Работа с группами объектов.
    /// </summary>
    public partial class UppFormMulti : System.Windows.Window
    {
        /// <summary>
        /// <see cref="GetImageForObjectDelegate"/>.
        /// </summary>
        /// <param name="obj">Объект.</param>
        /// <returns>Изображение.</returns>
        public delegate System.Enum GetImageForObjectDelegate(object obj);

        /// <summary>
        /// <see cref="GetTextForObjectDelegate"/>.
        /// </summary>
        /// <param name="obj">Объект.</param>
        /// <returns>Текст.</returns>
        public delegate string GetTextForObjectDelegate(object obj);

        /// <summary>
        /// <see cref="GetTextForTypeDelegate"/>.
        /// </summary>
        /// <param name="type">Тип.</param>
        /// <returns>Текст.</returns>
        public delegate string GetTextForTypeDelegate(Type type);
        
        /// <summary>
        /// Set by SelectObjects from its type argument and read by every selection change, so
        /// SelectObjects has to run first.
        /// </summary>
        private Type _typeDescriptor;

        /// <summary>
        /// Initializes a new instance of the <see cref="UppFormMulti"/> class.
        /// </summary>
        public UppFormMulti()
        {
            // The model is set as DataContext before InitializeComponent, so bindings made while
            // the XAML loads find it already present.
            this.Model = new UppFormMultiModel();
            this.DataContext = this.Model;

            this.InitializeComponent();
        }

        private UppFormMultiModel Model { get; set; }

        private void OkButtonClick(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult to true is what a ShowDialog caller sees as confirmation. The
            // Close call follows it.
            this.DialogResult = true;
            this.Close();
        }

        /// <summary>
        /// Выделить объекты.
        /// </summary>
        /// <typeparam name="T"> <see cref="ObjectTypeDescriptor"/>.</typeparam>
        /// <param name="objs">Набор объектов.</param>
        /// <param name="getTextForType">Метод получения текста для типа объекта.</param>
        /// <param name="getTextForObject">Метод получения текста для объекта.</param>
        /// <param name="getImageForObject">Метод получения иконки для объекта.</param>
        public void SelectObjects<T>(
            object[] objs,
            GetTextForTypeDelegate getTextForType = null,
            GetTextForObjectDelegate getTextForObject = null,
            GetImageForObjectDelegate getImageForObject = null) where T : Galmeria.Reflection.ObjectTypeDescriptor
        {
            // Clearing first keeps nodes from an earlier call out of the new tree.
            _treeControl.ClearTree();

            this._typeDescriptor = typeof(T);
            // Group captions come from getTextForType and leaf captions come from getTextForObject
            // when they are given. Null delegates fall back to the type descriptor's text and to
            // ToString.
            MultiPropGridItem root = MultiPropGridItem.Build(objs, getTextForType, getTextForObject, getImageForObject);

            _treeControl.AddRoot(root);
            _treeControl.ExpandRoot();

            // The handler is attached before the root is selected, so a SelectionChanged raised by
            // SelectItem already reaches it.
            _treeControl.SelectionChanged += this.TreeControlSelectionChanged;
            _treeControl.SelectItem(root);

            // objs.Length here, so a null array throws.
            this.Model.ObjCount = objs.Length;
        }
        
        private void TreeControlSelectionChanged(object sender, EventArgs e)
        {
            // The grid is cleared first, so it stays empty when the new selection holds no
            // objects.
            this._propertyGrid.Select(null);
            List<IItem> items = new List<IItem>();
            // Passing false to GetItemsInSelected is taken as is. Only MultiPropGridItem nodes are
            // requested.
            items.AddRange(this._treeControl.GetItemsInSelected<MultiPropGridItem>(false));

            List<object> objs = new List<object>();
            foreach (MultiPropGridItem item in items)
            {
                objs.AddRange(item.GetObjects());
            }

            // An empty selection, or one under which no node has an object, leaves the grid
            // cleared.
            if (objs.Count == 0)
            {
                return;
            }

            this._propertyGrid.SelectObjects(objs.ToArray(), this._typeDescriptor);
        }

        /// <summary>
        /// Объект контроля.
        /// </summary>
        private class MultiPropGridItem : ItemComposite
        {
            /// <summary>
            /// Null on the root and on type group nodes. Only leaves carry an object, which
            /// GetObjects relies on.
            /// </summary>
            private object Object { get; set; }

            /// <summary>
            /// A leaf whose object implements IMultiPropPageCategorized takes its category from
            /// that object. Every other node falls back to the base category.
            /// </summary>
            public override string Category
            {
                get
                {
                    IMultiPropPageCategorized cat = this.Object as IMultiPropPageCategorized;
                    if (cat != null)
                    {
                        return cat.Category;
                    }

                    return base.Category;
                }
            }

            private const string AllName = "All";
            private const string AllText = "Все";

            /// <summary>
            /// Appended to captions after the tree is built, for example "Все" becomes "Все (3)".
            /// </summary>
            private const string CountTepmplateString = " ({0})";

            /// <summary>
            /// Массовое построение.
            /// </summary>
            /// <param name="objs">Объекты.</param>
            /// <param name="getTextForType">Метод получения текста для типа объекта.</param>
            /// <param name="getTextForObject">Метод получения текста для объекта.</param>
            /// <param name="getImageForObject">Метод получения иконки для объекта.</param>
            /// <returns>Корневой объект.</returns>
            public static MultiPropGridItem Build(
                IEnumerable<object> objs,
                GetTextForTypeDelegate getTextForType = null,
                GetTextForObjectDelegate getTextForObject = null,
                GetImageForObjectDelegate getImageForObject = null)
            {
                // Each group node is found by the type descriptor's Name, so objects whose
                // descriptors share a Name land in one group.
                MultiPropGridItem root = new MultiPropGridItem()
                {
                    Text = AllText,
                    Name = AllName,
                    Image = Images.Table
                };

                foreach (object item in objs)
                {
                    Galmeria.Reflection.IItemType typeDescriptor =
                        Galmeria.Reflection.ItemTypeBuilder.GetItemType(item.GetType(), null);
                    // Looked up by name with an "as" cast. A null result means no group exists yet
                    // for this type.
                    MultiPropGridItem type = root.Children[typeDescriptor.Name] as MultiPropGridItem;
                    if (type == null)
                    {
                        string typeText = getTextForType != null ? getTextForType(item.GetType()) : typeDescriptor.Text;
                        if (string.IsNullOrEmpty(typeText))
                        {
                            // An empty string from getTextForType counts as no answer and is
                            // replaced by the descriptor's text.
                            typeText = typeDescriptor.Text;
                        }

                        type = new MultiPropGridItem()
                        {
                            Text = typeText,
                            Name = typeDescriptor.Name,
                            IsCategorized = true,
                            Image = Images.Table
                        };
                        root.Children.Add(type);
                    }

                    // Leaves have no Name. A null getImageForObject leaves the image null.
                    MultiPropGridItem objectItem = new MultiPropGridItem()
                    {
                        Text = getTextForObject == null ? item.ToString() : getTextForObject(item),
                        Object = item,
                        Image = getImageForObject != null ? getImageForObject(item) : null
                    };

                    type.Children.Add(objectItem);
                }

                // Counts are added only after all objects are placed. For two objects of type A
                // and one of type B, the groups read "A (2)" and "B (1)" and the root reads "Все
                // (3)".
                int objectsCount = 0;
                foreach (IItem child in root.Children)
                {
                    MultiPropGridItem item = child as MultiPropGridItem;
                    if (item != null)
                    {
                        item.Text += string.Format(CountTepmplateString, item.Children.Count);
                        objectsCount += item.Children.Count;
                    }
                }

                root.Text += string.Format(CountTepmplateString, objectsCount);

                return root;
            }

            /// <summary>
            /// Walks depth-first and adds this node's own object before its children's objects. On
            /// the root this returns every object passed to Build, in group order.
            /// </summary>
            public IEnumerable<object> GetObjects()
            {
                List<object> result = new List<object>();
                if (this.Object != null)
                {
                    result.Add(this.Object);
                }

                foreach (MultiPropGridItem item in this.Children)
                {
                    result.AddRange(item.GetObjects());
                }

                return result;
            }
        }
    }
}
