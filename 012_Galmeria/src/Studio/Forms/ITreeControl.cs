using System;
using System.Collections.Generic;
using System.ComponentModel;
using Galmeria.Studio.Tree;

namespace Galmeria.Studio.Forms {
    
    /// <summary>
    /// cадает элементы управления и поведение для иреализующего его контрола 
    /// </summary>
    public interface ITreeControl {
        /// <summary>
        /// Выбрать элемент по полному пути
        /// </summary>
        /// <param name="path">Кгаткий путь до элемента с разделителем ,</param>
        void SelectItemByPath(string path);
        /// <summary>
        ///  Краткий путь к выбранному элементу
        /// </summary>
        string SelectedItemPath { get; }

        /// <summary>
        /// Показывать или нет иконку элемента
        /// </summary>
        [Browsable(true)]
        bool ShowItemImage { get; set; }

        /// <summary>
        /// Выбранный элемент
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        IItem SelectedItem { get; set; }

        /// <summary>
        /// Orders tree items for display; left hidden from the designer because it is set at
        /// runtime.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        IComparer<IItem> ItemSorter { get; set; }

        /// <summary>
        /// Items for which the predicate returns false are left out of the tree.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        Predicate<IItem> VisibilityFilter { get; set; }

        /// <summary>
        /// Фильтр по раскрытию для химичестких объектов в категории Компонсиции
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        Predicate<IItem> ExpandFilter { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        List<IItem> RootList { get; }

        /// <summary>
        /// Holds the expand state that is kept per sorted table.
        /// </summary>
        ISortTableItem SortTable { get; set; }

        /// <summary>
        /// Показывать кнопку "заркрыть/раскрыть все категории"
        /// </summary>
        [Browsable(true)]
        bool ShowColapseChildrenButton { get; set; }

        /// <summary>
        /// Выполнять редактирование элемента в дереве по F2
        /// </summary>
        [Browsable(true)]
        bool EditTextOnF2 { get; set; }

        /// <summary>
        /// Режим выделения объектов в дереве
        /// </summary>
        SelectionModeEnum SelectionMode { get; set; }

        /// <summary>
        /// The items currently selected; how many there can be depends on SelectionMode.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        IItem[] SelectedItemList { get; }

        IPropertyGridControl PropertyGrid { get; set; }

        bool IsReadOnly { get; set; }

        event EventHandler PropertyGridChanged;

        event EventHandler DblClick;

        void AddRoot(IItem item);

        void InsertRoot(int index, IItem item);

        void AddRootAfter(IItem root, IItem addAfter);

        void MoveUpItem(IItem item);

        void MoveDownItem(IItem item);

        /// <summary>
        /// Shared form of MoveUpItem and MoveDownItem; moveUp picks the direction.
        /// </summary>
        void MoveItem(IItem item, bool moveUp);

        void MoveUpSelectedItem();

        void MoveDownSelectedItem();

        /// <summary>
        /// Pair with EndUpdate to batch changes to the tree.
        /// </summary>
        void BeginUpdate();

        void EndUpdate();

        void RemoveRoot(IItem item);

        void ClearTree();

        void ReloadTree();

        void ExpandAll();

        event EventHandler ItemClick;

        void CollapseAll();
    }

    public enum SelectionModeEnum {
        Single,
        /// <summary>
        /// Allows several items to be selected at one tree level.
        /// </summary>
        OneLayerSelect,                
        // several items anywhere in the tree (003's object trees ask for it)
        MultiExtended,
        Multitree,
    }

}
