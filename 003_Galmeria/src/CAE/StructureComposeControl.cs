/*
 * A WinForms user control that shows an Acad object structure as a tree on the left and a WPF
 * property page for the selected object on the right, with a toolbar placed in the tree's top tool
 * strip panel. A change of tree selection sends the object to the property page, raises
 * SelectetItemChanged, and enables the toolbar buttons from the object's IStructureCompose flags.
 * Objects that also provide menu items get extra buttons, which are rebuilt on every selection
 * change. Button clicks raise static events, so a subscriber hears clicks from every instance of
 * the control; erase, up and down fall back to the parent object's own operations when not
 * handled. Property edits save the selected object only while IsSaveOnValueChange is true.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Galmeria.Studio.Forms;
using System.Windows.Forms.Integration;
using Galmeria.Acad;
using ITreeControl = Galmeria.Studio.Forms.ITreeControl;
using Galmeria.Studio.Tree;
using Galmeria.Studio.WPF.TreeControl;
using Galmeria.Studio;
using Galmeria.Controls.UI;
using Galmeria.CAE.GUI.TreeAcadObject;
using System.Security.Cryptography;

namespace Galmeria.CAE
{
    /// <summary>&amp;lang ru-RU
    ///Элемент управления для теребения структуры сварной конструкции
    ///</summary>
    ///<overloads>&amp;lang ru-RU</overloads>
	[System.ComponentModel.DesignerCategoryAttribute("code")]
    public class StructureComposeControl : UserControl
    {
        #region Designer

        private IContainer components;
        private SplitContainer splitContainer1;
        /// <summary>
        /// Holds the displayed structure; its SelectedItem is the single source of the current
        /// object for every button handler and for saving.
        /// </summary>
        private AcadObjectTreeControl _treeControl;
        private ElementHost _elementHost;
        private GroupBox groupBox1;
        private StructureComposePropertyPageControl _structureComposePropertyPageControl;

        /// <summary>&amp;lang ru-RU
        ///Панель инструментов контрола
        ///</summary>
        ///<overloads>&amp;lang ru-RU</overloads>
        public ToolStrip Strip;

        /// <summary>
        /// Disposes the designer container, when one exists, before the base control releases its
        /// own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: a group box fills the control, a split container fills the group box,
        /// the tree sits in the left panel and the element host in the right panel shows the
        /// property page; the tree's selection handler is wired only here.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainer1 = new SplitContainer();
            this._treeControl = new AcadObjectTreeControl();
            this._elementHost = new ElementHost();
            this._structureComposePropertyPageControl = new StructureComposePropertyPageControl();
            this.groupBox1 = new GroupBox();
            ((ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Location = new Point(3, 16);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this._treeControl);
            this.splitContainer1.Panel2.Controls.Add(this._elementHost);
            this.splitContainer1.Size = new Size(476, 363);
            this.splitContainer1.SplitterDistance = 210;
            this.splitContainer1.TabIndex = 0;
            // 
            // _treeControl
            // 
            this._treeControl.CheckBoxes = false;
            this._treeControl.Dock = DockStyle.Fill;
            this._treeControl.Filter = null;
            this._treeControl.Location = new Point(0, 0);
            this._treeControl.Name = "_treeControl";
            this._treeControl.SelectedItem = null;
            this._treeControl.ShowImages = false;
            this._treeControl.ShowItemImage = false;
            this._treeControl.Size = new Size(210, 363);
            this._treeControl.TabIndex = 0;
            this._treeControl.SelectedItemChanged += new EventHandler(this._treeControl_SelectedItemChanged);
            // 
            // _elementHost
            // 
            this._elementHost.Dock = DockStyle.Fill;
            this._elementHost.Location = new Point(0, 0);
            this._elementHost.Name = "_elementHost";
            this._elementHost.Size = new Size(262, 363);
            this._elementHost.TabIndex = 0;
            this._elementHost.Child = this._structureComposePropertyPageControl;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.splitContainer1);
            this.groupBox1.Dock = DockStyle.Fill;
            this.groupBox1.Location = new Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(482, 382);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Структура";
            // 
            // StructureComposeControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "StructureComposeControl";
            this.Size = new Size(482, 382);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #region Properties

        /// <summary>&amp;lang ru-RU
        ///Кнопка добавления в контрол инструментов
        ///</summary>
        ///<overloads>&amp;lang ru-RU</overloads>
        public ToolStripItem AddButton { get;private set; }

        /// <summary>&amp;lang ru-RU
        ///Кнопка удаления в контрол инструментов
        ///</summary>
        ///<overloads>&amp;lang ru-RU</overloads>
        public ToolStripItem EraseButton { get; private set; }

        /// <summary>&amp;lang ru-RU
        ///Кнопка вверх в контрол инструментов
        ///</summary>
        ///<overloads>&amp;lang ru-RU</overloads>
        public ToolStripItem UpButton { get; private set; }

        /// <summary>&amp;lang ru-RU
        ///Кнопка вниз в контрол инструментов
        ///</summary>
        ///<overloads>&amp;lang ru-RU</overloads>
        public ToolStripItem DownButton { get; private set; }

        /// <summary>&amp;lang ru-RU
        ///Кнопка добавления индивидуальной комплектации в контрол инструментов
        ///</summary>
        ///<overloads>&amp;lang ru-RU</overloads>
        public ToolStripItem AddUtilitySetButton { get; private set; }

        /// <summary>&amp;lang ru-RU
        ///Если истина, то кнопка удаления доступна,
        ///иначе - недоступна(серая)
        ///</summary>
        ///<overloads>&amp;lang ru-RU</overloads>
        public bool ActiveEraseBtn
        {
            // Write-only; the value lasts only until the next selection change, because the
            // selection handler recomputes EraseButton.Enabled.
            set
            {
                EraseButton.Enabled = value;
            }
        }

        /// <summary>&amp;lang ru-RU
        ///Захват события когда происходит добавление нового объекта а дерево
        ///</summary>
        /// <overloads>&amp;lang ru-RU</overloads>
        public static event EventHandler DragAndDrop;

        /// <summary>&amp;lang ru-RU
        ///Захват события когда происходит изменение выделения в дереве
        ///</summary>
        /// <overloads>&amp;lang ru-RU</overloads>
        public event EventHandler SelectetItemChanged;

        /// <summary>&amp;lang ru-RU
        ///Захват события когда кликают на кнопку добавить
        ///</summary>
        /// <overloads>&amp;lang ru-RU</overloads>
        public static event EventHandler<ObjectArg> AddItem;

        /// <summary>&amp;lang ru-RU
        ///Захват события когда кликают на кнопку удалить
        ///</summary>
        /// <overloads>&amp;lang ru-RU</overloads>
        public static event EventHandler<ObjectArg> DeleteItem;

        /// <summary>&amp;lang ru-RU
        ///Захват события когда кликают на кнопку вверх
        ///</summary>
        /// <overloads>&amp;lang ru-RU</overloads>
        public static event EventHandler UpItem;

        /// <summary>&amp;lang ru-RU
        ///Захват события когда кликают на кнопку вниз
        ///</summary>
        /// <overloads>&amp;lang ru-RU</overloads>
        public static event EventHandler DownItem;

        /// <summary>&amp;lang ru-RU
        ///Захват события когда кликают на кнопку добавить комплект индивидуального оборудования
        ///</summary>
        /// <overloads>&amp;lang ru-RU</overloads>
        public static event EventHandler AddUtilitySetItem;

        /// <summary>&amp;lang ru-RU
        ///Признак того, что при изменении значения происходт сохранение объекта
        ///</summary>
        /// <overloads>&amp;lang ru-RU</overloads>
        public bool IsSaveOnValueChange
        {
            get
            {
                return _isSaveOnValueChange;
            }
            set
            {
                _isSaveOnValueChange = value;
            }
        }
        /// <summary>
        /// Buttons added for the current selection's menu items; tracking them lets
        /// DeleteExtraButtons remove only these and keep the five fixed buttons.
        /// </summary>
        private List<ToolStripItem> _extraButtons = new List<ToolStripItem>();

        #endregion

        #region Constructors

        /// <summary>&amp;lang ru-RU
        ///Конструктор контрола
        ///</summary>
        ///<overloads>&amp;lang ru-RU</overloads>
        public StructureComposeControl()
        {
            // Must run first, because the next lines use _treeControl and its toolbar, which
            // InitializeComponent creates.
            InitializeComponent();
            Strip = new ToolStrip();
            _treeControl.ToolBar.TopToolStripPanel.Controls.Add(Strip);
            // Called after Strip exists, since InitToolbar adds every button to it.
            InitToolbar();

            // Lets property page edits reach PropertyValueChanged, which may save the selected
            // object.
            _structureComposePropertyPageControl.PropertyValueChanged += PropertyValueChanged;
            _treeControl.ShowItemImage = true;

            // Custom sorting with StructureSorter keeps utility-set containers after their
            // siblings and leaves the other items in their relative order.
            _treeControl.Sorting = Galmeria.Studio.WPF.TreeControl.SortOrder.Custom;
            _treeControl.ItemSorter = new StructureSorter();
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            // The parent form is only known once the control is placed, so it is passed on at each
            // parent change; it is null while the control is not on a form.
            _structureComposePropertyPageControl.ParentForm = ParentForm;
        }

        private void TreeControlDragAndDrop(object sender, Galmeria.Studio.WPF.TreeControl.TreeControl.DragAndDropEventArgs e)
        {
            // Only the first dragged item is used, so an empty array has nothing to report.
            if (e.DragedItem.Length == 0)
            {
                return;
            }

            Galmeria.Studio.Tree.IItem target = e.TargetItem;
            Galmeria.Studio.Tree.IItem dragged = e.DragedItem[0];

            // The event fires only when both ends are present and someone subscribes; the pair is
            // built target first, then dragged item.
            if (target != null && dragged != null)
            {
                if (DragAndDrop != null)
                {
                    ObjectPairArg objectPairArg = new ObjectPairArg(target, dragged);
                    DragAndDrop(this, objectPairArg);
                }
            }
        }

        /// <summary>
        /// Every button starts disabled until a selection enables it; the order of the
        /// Strip.Items.Add calls below is the order on the toolbar, and extra buttons are appended
        /// after these five.
        /// </summary>
        private void InitToolbar()
        {
            AddButton = new ToolStripButton();
            CreateButton.Add(AddButton);
            AddButton.Click += AddButtonClick;
            AddButton.Enabled = false;

            EraseButton = new ToolStripButton();
            CreateButton.Erase(EraseButton);
            EraseButton.Click += EraseButtonClick;
            EraseButton.Enabled = false;

            UpButton = new ToolStripButton();
            CreateButton.Up(UpButton);
            UpButton.Click += UpButtonClick;
            UpButton.Enabled = false;

            DownButton = new ToolStripButton();
            CreateButton.Down(DownButton);
            DownButton.Click += DownButtonClick;
            DownButton.Enabled = false;

            AddUtilitySetButton = new ToolStripButton
                                      {
                                          Text = "Добавить индивидуальную комплектацию",
                                          Image = ImageCache.GetImage(Images.Add),
                                          Name = "addUtilitySetButton",
                                          ToolTipText = "Добавить индивидуальную комплектацию",
                                          DisplayStyle = ToolStripItemDisplayStyle.Image,
                                      };
            AddUtilitySetButton.Click += AddUtilitySetButtonClick;
            AddUtilitySetButton.Enabled = false;


            Strip.Items.Add(AddButton);
            Strip.Items.Add(EraseButton);
            Strip.Items.Add(UpButton);
            Strip.Items.Add(DownButton);
            Strip.Items.Add(AddUtilitySetButton);
        }

        private void OnTreeControlShowContextMenu(object sender, ShowContextMenuEventArgs e)
        {
        }

        #endregion

        /// <summary>&amp;lang ru-RU
        ///Задает корневой объект отображаемой структуры
        ///</summary>
        ///<overloads>&amp;lang ru-RU</overloads>
        public void SetData(AcadObject obj)
        {
            // The old structure is cleared even when obj is null, which leaves an empty tree and
            // hands null to the property page.
            _treeControl.ClearTree();
            if (obj != null)
            {
                _treeControl.AddRoot(obj);
                _treeControl.SelectedItem = obj;
            }
            _treeControl.ExpandAll();
            // The property page gets obj directly, not whatever the tree reports as selected.
            _structureComposePropertyPageControl.SelectObject(obj);
        }

        /// <summary>
        /// There is no built-in add action: without a subscriber a click does nothing.
        /// </summary>
        private void AddButtonClick(object sender, EventArgs e)
        {
            if (SelectedObject == null)
            {
                return;
            }
            ObjectArg objectArg = new ObjectArg(SelectedObject);
            if (AddItem != null)
            {
                AddItem(this, objectArg);
            }
        }

        /// <summary>
        /// Subscribers can set Handled to suppress the built-in removal below.
        /// </summary>
        private void EraseButtonClick(object sender, EventArgs e)
        {
            if (SelectedObject == null)
            {
                return;
            }
            ObjectArg objectArg = new ObjectArg(SelectedObject);
            if (DeleteItem != null)
            {
                DeleteItem(this, objectArg);
            }
            // The built-in path reads SelectedObject again, so it acts on the current selection
            // after the subscribers ran.
            if (!objectArg.Handled)
            {
                IStructureCompose structure = SelectedObject as IStructureCompose;
                if (structure != null)
                {
                    // Only objects implementing IStructureCompose are checked; any other object is
                    // removed without a permission check.
                    if (!structure.IsCanRemoveObj)
                    {
                        return;
                    }
                }
                IAcadObject parentObject = SelectedObject.ParentObject;
                // The root has no parent and so is never removed here.
                if (parentObject == null)
                {
                    return;
                }
                parentObject.RemoveChild(SelectedObject);
            }
        }

        private void UpButtonClick(object sender, EventArgs e)
        {
            // The object is captured before the event, so reselecting it afterwards keeps the
            // selection on the moved item.
            IAcadObject obj = SelectedObject;
            if (obj == null) return;
            // Any subscriber replaces the built-in move entirely; there is no Handled check as in
            // the erase path.
            if (UpItem != null)
            {
                ObjectArg arg = new ObjectArg(obj);
                UpItem(this, arg);
            }
            else
            {
                IAcadObject parent = obj.ParentObject;
                // An object without a parent cannot move, so the handler returns without
                // reselecting.
                if (parent == null) return;

                parent.UpChild(obj);
            }
            // Reselecting keeps the moved object selected and refreshes the button states for its
            // new position.
            _treeControl.SelectedItem = obj;
        }

        private void DownButtonClick(object sender, EventArgs e)
        {
            // Same flow as UpButtonClick, moving the item down through DownChild instead.
            IAcadObject obj = SelectedObject;
            if (obj == null) return;
            if (DownItem != null)
            {
                ObjectArg arg = new ObjectArg(obj);
                DownItem(this, arg);
            }
            else
            {
                IAcadObject parent = obj.ParentObject;
                if (parent == null) return;

                parent.DownChild(obj);
            }
            // Puts the selection back on the moved object.
            _treeControl.SelectedItem = obj;
        }

        /// <summary>
        /// Like AddButtonClick, it only raises its event and has no built-in action.
        /// </summary>
        private void AddUtilitySetButtonClick(object sender, EventArgs e)
        {
            if (SelectedObject == null)
            {
                return;
            }
            ObjectArg objectArg = new ObjectArg(SelectedObject);
            if (AddUtilitySetItem != null)
            {
                AddUtilitySetItem(this, objectArg);
            }
        }

        private IAcadObject SelectedObject
        {
            get
            {
                // Null when nothing is selected; every button handler returns early in that case.
                return _treeControl.SelectedItem;
            }
        }

        private void _treeControl_SelectedItemChanged(object sender, EventArgs e)
        {
            // Buttons from the previous selection go first, so they don't pile up across
            // selections.
            DeleteExtraButtons();

            // The four structure buttons are reset before being recomputed, so an object that
            // isn't IStructureCompose leaves all four disabled.
            AddButton.Enabled = false;
            EraseButton.Enabled = false;
            UpButton.Enabled = false;
            DownButton.Enabled = false;


            IAcadObject selectedObject = _treeControl.SelectedItem;

            if (selectedObject == null)
            {
                // With no selection, the page and subscribers receive null.
                _structureComposePropertyPageControl.SelectObject(_treeControl.SelectedItem);

                if (SelectetItemChanged != null)
                {
                    ObjectArg objArg = new ObjectArg(_treeControl.SelectedItem);
                    SelectetItemChanged(this, objArg);
                }
            }
            else
            {
                _structureComposePropertyPageControl.SelectObject(selectedObject);

                if (SelectetItemChanged != null)
                {
                    ObjectArg objArg = new ObjectArg(selectedObject);
                    SelectetItemChanged(this, objArg);
                }

                // A selected object that doesn't implement IStructureCompose gives null here,
                // which disables the buttons and adds no extras.
                UpdateToolStripButtons(selectedObject as IStructureCompose);

                // The utility-set button depends only on the object's type, not on the
                // IStructureCompose flags.
                AddUtilitySetButton.Enabled = selectedObject is ICaePersonalUtilitySet;
            }
        }

        
        private void DeleteExtraButtons()
        {
            // The matches are copied to a list before removal, because removing items while
            // enumerating Strip.Items would change the collection mid-loop.
            var toDelete = Strip.Items
                .OfType<ToolStripItem>()
                .Where(toolStripItem => _extraButtons.Contains(toolStripItem))
                .ToList();
            
            foreach (var toolStripItem in toDelete) Strip.Items.Remove(toolStripItem);
            
            _extraButtons.Clear();
        }

        
        /// <summary>
        /// Each fixed button follows one IStructureCompose flag; for example, an object with
        /// IsCanAddToObj true and IsCanRemoveObj false enables Add and disables Erase.
        /// </summary>
        private void UpdateToolStripButtons(IStructureCompose obj)
        {
            if (obj == null)
            {
                AddButton.Enabled = false;
                EraseButton.Enabled = false;
                UpButton.Enabled = false;
                DownButton.Enabled = false;
            }
            else
            {
                AddButton.Enabled = obj.IsCanAddToObj;
                EraseButton.Enabled = obj.IsCanRemoveObj;
                UpButton.Enabled = obj.IsCanUpObj;
                DownButton.Enabled = obj.IsCanDownObj;
            }

            // The provider cast is made on the IStructureCompose reference, so only objects
            // implementing both interfaces get extra buttons.
            var menuProvider = obj as IContainerMenuItemsProvider;
            if (menuProvider != null)
            {
                foreach (var command in menuProvider.GetMenuItems())
                {
                    // A command of an unknown type throws NotSupportedException, which propagates
                    // out of the selection handler.
                    var toolStripButton = GetToolStripButton(command);
                    if (toolStripButton != null)
                    {
                        _extraButtons.Add(toolStripButton);
                        Strip.Items.Add(toolStripButton);
                    }
                }
            }
        }

        public ToolStripItem GetToolStripButton(ContextMenuCommandItem menuItem)
        {
            // Passing no parent collection makes the result a top-level item that the caller
            // places itself.
            return CreateToolStripMenuItem(menuItem, null);
        }

        /// <summary>
        /// Builds the item recursively: each child is created with the new item's drop-down
        /// collection and adds itself there. A Menu holding two Commands, for example, becomes a
        /// drop-down button with two menu items.
        /// </summary>
        private static ToolStripItem CreateToolStripMenuItem(ContextMenuCommandItem contextMenuItem, ToolStripItemCollection dropDownItems)
        {
            ToolStripItem toolStripItem = null;

            switch (contextMenuItem.CommandType)
            {
                case ContextMenuCommandItemType.Command:
                    {
                        toolStripItem = new ToolStripMenuItem(contextMenuItem.Text, ImageUtils.BitmapSourceToBitmap(GalvaRio.UI.Platform.Images.GetImage(contextMenuItem.Image)))
                        {
                            DisplayStyle = ToolStripItemDisplayStyleConverter.ConvertDisplayStyle(contextMenuItem.DisplayStyle)
                        };
                        // The lambda captures this command item; on a click it passes an empty
                        // item list and null, not the tree selection.
                        toolStripItem.Click += (sender, e) => contextMenuItem.ClickDelegate(new MenuItemClickEventArgs(new List<IItem>(), null));
                        toolStripItem.Tag = contextMenuItem;
                        toolStripItem.ToolTipText = contextMenuItem.ToolTip;

                        foreach (ContextMenuCommandItem item in contextMenuItem.CommandItems)
                        {
                            CreateToolStripMenuItem(item, ((ToolStripMenuItem)toolStripItem).DropDownItems);
                        }
                        break;
                    }
                case ContextMenuCommandItemType.Separator:
                    {
                        toolStripItem = new ToolStripSeparator();
                        break;
                    }
                // Menu items only group their children: they get no click handler, Tag or tooltip.
                case ContextMenuCommandItemType.Menu:
                    {
                        toolStripItem = new ToolStripDropDownButton(
                            contextMenuItem.Text,
                            ImageUtils.BitmapSourceToBitmap(GalvaRio.UI.Platform.Images.GetImage(contextMenuItem.Image)))
                        {
                            DisplayStyle =
                                ToolStripItemDisplayStyleConverter.ConvertDisplayStyle(contextMenuItem.DisplayStyle)
                        };

                        foreach (ContextMenuCommandItem item in contextMenuItem.CommandItems)
                        {
                            CreateToolStripMenuItem(item, ((ToolStripDropDownButton)toolStripItem).DropDown.Items);
                        }
                        break;
                    }
                default:
                    {
                        throw new NotSupportedException();
                    }
            }

            // When a parent collection is given, the new item is added to it; it is returned in
            // either case.
            if (dropDownItems != null)
            {
                dropDownItems.Add(toolStripItem);
            }

            return toolStripItem;
        }

        /// <summary>
        /// Sorts the tree so utility-set containers come after their siblings, using only the
        /// ordering set out in Compare.
        /// </summary>
        class StructureSorter : IComparer<IItem>
        {
            /// <summary>
            /// A container owned by an AcadUtilitySet is ordered after any other item; every other
            /// pair compares as equal.
            /// </summary>
            public int Compare(IItem x, IItem y)
            {
                ItemContainer container = x as ItemContainer;
                if (container != null)
                {
                    AcadUtilitySet utilitySet = container.ContainerOwner as AcadUtilitySet;
                    if (utilitySet != null)
                    {
                        // With x a utility-set container: y also one gives 0, y anything else
                        // gives 1, so x sorts later.
                        return IsUtilitySetContainer(y) ? 0 : 1; 
                    }
                }

                // With x not a utility-set container: y one gives -1, so y sorts later; two
                // ordinary items give 0 and keep their order.
                return IsUtilitySetContainer(y) ? -1 : 0;
            }

            private static bool IsUtilitySetContainer(IItem item)
            {
                ItemContainer container = item as ItemContainer;
                return container != null && container.ContainerOwner is AcadUtilitySet;
            }
        }

        /// <summary>
        /// Exposes the inner tree so callers can work with it directly.
        /// </summary>
        public AcadObjectTreeControl TreeControl { get { return _treeControl; } }

        private void _treeControl_TreeView_DragEnter(object sender, DragEventArgs e)
        {
            // Accepts whatever effect the drag source allows.
            e.Effect = e.AllowedEffect;
        }

        private void _treeControl_TreeView_DragLeave(object sender, EventArgs e)
        {

        }

        private void PropertyValueChanged(object sender, EventArgs arg)
        {
            // Edits are saved only while the flag is on; it starts false.
            if (!_isSaveOnValueChange)
            {
                return;
            }

            // Saving needs a concrete AcadObject; an IAcadObject of another type isn't saved.
            AcadObject selectedObject = _treeControl.SelectedItem as AcadObject;

            if (selectedObject == null)
            {
                return;
            }
            // Each property change event causes its own save.
            selectedObject.SaveMe();
        }
        /// <summary>
        /// Backs IsSaveOnValueChange and defaults to false, so no save happens until a caller turns
        /// it on.
        /// </summary>
        private bool _isSaveOnValueChange;
    }
}
