/*
 * Shows, for an object picked in the left connected-object tree, its conductive connection net as
 * a tree or a flat list, a property editor for the chosen net item, and a cable table below.
 * Selecting an object calls ConnNetTreeSelectObject, which listens to that object's RebuildConnNet
 * event and rebuilds at once: BuildConnNet yields an EtConnGroupNet whose RootItem fills the
 * diagram and whose cable records fill the grid. The group net is itself watched for
 * OnBuildCableTable, which refills only the grid. The Tree/List buttons rebuild the diagram from
 * the stored _connNetItem without computing the net again. Property edits on a feeder wrapper are
 * saved straight to the feeder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Tree;
using Galmeria.Studio;
using System.Windows.Forms.Integration;
using Galmeria.Reflection;
using Galmeria.Et;
using Galmeria.SCS;
using Galmeria.Controls.UI.RectPropertyControl;

namespace Galmeria.Electrica
{
    /// <summary> Панель, содержащая диаграмму токопроводящих связей элемента схемы и его фидеров 
    /// и таблицу с информацией о кабелях
    /// </summary>
    public class EtModelConnectionPanel : UserControl, System.Windows.IWeakEventListener, Galmeria.Et.IEtTab
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.SplitContainer _splitContainer;
        private Galmeria.Et.ConnectedObjTreeControl _connectedObjTreeControl;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.ToolStrip _connNetToolStrip;
        private System.Windows.Forms.ToolStripButton _showAsTreeButton;
        private System.Windows.Forms.ToolStripButton _showAsListButton;
        private Galmeria.Studio.Forms.TreeControl _connNetTreeControl;
        private Galmeria.Studio.Forms.DataGridObjects _cabelList;
        private System.Windows.Forms.Integration.ElementHost elementHost1;
        private Galmeria.Controls.UI.RectPropertyControl.RectTabPropertyControl _rectTabPropertyControl;
        /// <summary>
        /// Last item reported by SelectedItemChanged; OnConnNetTreeControlItemClick compares the
        /// clicked item against it, so clicking the already selected item shows its properties
        /// again, for example after the property control switched to an object picked in the left
        /// tree.
        /// </summary>
        private ConnNetTreeItem _connNetTreeSelectedItem;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Left pane holds the connected-object tree; the right side splits horizontally into an
        /// upper part (net tree with its toolbar, plus the hosted property control) and the lower
        /// cable grid, whose Panel2MinSize of 0 lets it shrink fully. The Tree button starts
        /// checked to match the default _connNetTreeState.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this._splitContainer = new System.Windows.Forms.SplitContainer();
            this._connectedObjTreeControl = new Galmeria.Et.ConnectedObjTreeControl();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this._connNetTreeControl = new Galmeria.Studio.Forms.TreeControl();
            this._connNetToolStrip = new System.Windows.Forms.ToolStrip();
            this._showAsTreeButton = new System.Windows.Forms.ToolStripButton();
            this._showAsListButton = new System.Windows.Forms.ToolStripButton();
            this._cabelList = new Galmeria.Studio.Forms.DataGridObjects();
            this.elementHost1 = new System.Windows.Forms.Integration.ElementHost();
            this._rectTabPropertyControl = new Galmeria.Controls.UI.RectPropertyControl.RectTabPropertyControl();
            ((System.ComponentModel.ISupportInitialize)(this._splitContainer)).BeginInit();
            this._splitContainer.Panel1.SuspendLayout();
            this._splitContainer.Panel2.SuspendLayout();
            this._splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this._connNetToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _splitContainer
            // 
            this._splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this._splitContainer.Location = new System.Drawing.Point(0, 0);
            this._splitContainer.Name = "_splitContainer";
            this._splitContainer.Panel1.Controls.Add(this._connectedObjTreeControl);
            this._splitContainer.Panel2.Controls.Add(this.splitContainer1);
            this._splitContainer.Size = new System.Drawing.Size(695, 557);
            this._splitContainer.SplitterDistance = 187;
            this._splitContainer.TabIndex = 3;
            // 
            // _connectedObjTreeControl
            // 
            this._connectedObjTreeControl.AcadNet = null;
            this._connectedObjTreeControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._connectedObjTreeControl.Location = new System.Drawing.Point(0, 0);
            this._connectedObjTreeControl.Name = "_connectedObjTreeControl";
            this._connectedObjTreeControl.ShellPredicate = null;
            this._connectedObjTreeControl.ShowObjectsOnPlan = null;
            this._connectedObjTreeControl.Size = new System.Drawing.Size(187, 557);
            this._connectedObjTreeControl.TabIndex = 0;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            this.splitContainer1.Panel2.Controls.Add(this._cabelList);
            this.splitContainer1.Panel2MinSize = 0;
            this.splitContainer1.Size = new System.Drawing.Size(504, 557);
            this.splitContainer1.SplitterDistance = 387;
            this.splitContainer1.TabIndex = 0;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Panel1.Controls.Add(this._connNetTreeControl);
            this.splitContainer2.Panel1.Controls.Add(this._connNetToolStrip);
            this.splitContainer2.Panel2.Controls.Add(this.elementHost1);
            this.splitContainer2.Size = new System.Drawing.Size(504, 387);
            this.splitContainer2.SplitterDistance = 241;
            this.splitContainer2.TabIndex = 0;
            // 
            // _connNetTreeControl
            // 
            this._connNetTreeControl.AllowDragAndDrop = false;
            this._connNetTreeControl.CheckBoxes = false;
            this._connNetTreeControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._connNetTreeControl.EditTextOnF2 = false;
            this._connNetTreeControl.ExpandFilter = null;
            this._connNetTreeControl.IsReadOnly = false;
            this._connNetTreeControl.ItemSorter = null;
            this._connNetTreeControl.Location = new System.Drawing.Point(0, 25);
            this._connNetTreeControl.Name = "_connNetTreeControl";
            this._connNetTreeControl.PropertyGrid = null;
            this._connNetTreeControl.SelectedItem = null;
            this._connNetTreeControl.SelectionMode = default(Galmeria.Studio.Forms.SelectionModeEnum);
            this._connNetTreeControl.ShowColapseChildrenButton = false;
            this._connNetTreeControl.ShowImages = true;
            this._connNetTreeControl.ShowItemImage = false;
            this._connNetTreeControl.ShowNodeToolTips = true;
            this._connNetTreeControl.Size = new System.Drawing.Size(241, 362);
            this._connNetTreeControl.Sorting = default(Galmeria.Studio.WPF.TreeControl.SortOrder);
            this._connNetTreeControl.SortTable = null;
            this._connNetTreeControl.TabIndex = 4;
            this._connNetTreeControl.VisibilityFilter = null;
            // 
            // _connNetToolStrip
            // 
            this._connNetToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this._connNetToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._showAsTreeButton,
            this._showAsListButton});
            this._connNetToolStrip.Location = new System.Drawing.Point(0, 0);
            this._connNetToolStrip.Name = "_connNetToolStrip";
            this._connNetToolStrip.Size = new System.Drawing.Size(241, 25);
            this._connNetToolStrip.TabIndex = 2;
            this._connNetToolStrip.Text = "toolStrip1";
            // 
            // _showAsTreeButton
            // 
            this._showAsTreeButton.Checked = true;
            this._showAsTreeButton.CheckOnClick = true;
            this._showAsTreeButton.CheckState = System.Windows.Forms.CheckState.Checked;
            this._showAsTreeButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._showAsTreeButton.Name = "_showAsTreeButton";
            this._showAsTreeButton.Size = new System.Drawing.Size(23, 22);
            this._showAsTreeButton.Text = "Дерево";
            this._showAsTreeButton.Click += new System.EventHandler(this.OnShowAsTreeButtonClick);
            // 
            // _showAsListButton
            // 
            this._showAsListButton.CheckOnClick = true;
            this._showAsListButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._showAsListButton.Name = "_showAsListButton";
            this._showAsListButton.Size = new System.Drawing.Size(23, 22);
            this._showAsListButton.Text = "Список";
            this._showAsListButton.Click += new System.EventHandler(this.OnShowAsListButtonClick);
            // 
            // _cabelList
            // 
            this._cabelList.AllowUserToAddRows = false;
            this._cabelList.AllowUserToResizeColumns = true;
            this._cabelList.AllowUserToResizeRows = true;
            this._cabelList.BackgroundColor = System.Drawing.SystemColors.AppWorkspace;
            this._cabelList.ColumnHeadersVisible = true;
            this._cabelList.ColumnSizeType = default(Galmeria.Studio.Forms.DataGridObjects.ColumnSizeTypeEnum);
            this._cabelList.ConfigPath = null;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this._cabelList.DefaultCellStyle = dataGridViewCellStyle1;
            this._cabelList.Dock = System.Windows.Forms.DockStyle.Fill;
            this._cabelList.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystrokeOrF2;
            this._cabelList.HasPropertiesBtn = false;
            this._cabelList.Location = new System.Drawing.Point(0, 0);
            this._cabelList.MultiSelect = true;
            this._cabelList.Name = "_cabelList";
            this._cabelList.RowHeadersVisible = false;
            this._cabelList.RowHeadersWidth = 41;
            this._cabelList.SelectedObject = null;
            this._cabelList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.RowHeaderSelect;
            this._cabelList.ShowHeaders = true;
            this._cabelList.ShowPopupMenu = false;
            this._cabelList.ShowPropertyPage = true;
            this._cabelList.ShowToolStrip = false;
            this._cabelList.Size = new System.Drawing.Size(504, 166);
            this._cabelList.TabIndex = 0;
            // 
            // 
            // 
            this._cabelList.ToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this._cabelList.ToolStrip.Location = new System.Drawing.Point(0, 0);
            this._cabelList.ToolStrip.Name = "_toolStrip";
            this._cabelList.ToolStrip.Size = new System.Drawing.Size(200, 25);
            this._cabelList.ToolStrip.TabIndex = 0;
            this._cabelList.ToolStrip.Text = "toolStrip1";
            this._cabelList.ToolStrip.Visible = false;
            // 
            // elementHost1
            // 
            this.elementHost1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.elementHost1.Location = new System.Drawing.Point(0, 0);
            this.elementHost1.Name = "elementHost1";
            this.elementHost1.Size = new System.Drawing.Size(259, 387);
            this.elementHost1.TabIndex = 1;
            this.elementHost1.Text = "elementHost1";
            this.elementHost1.Child = this._rectTabPropertyControl;
            // 
            // EtModelConnectionPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._splitContainer);
            this.Name = "EtModelConnectionPanel";
            this.Size = new System.Drawing.Size(695, 557);
            this._splitContainer.Panel1.ResumeLayout(false);
            this._splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._splitContainer)).EndInit();
            this._splitContainer.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel1.PerformLayout();
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this._connNetToolStrip.ResumeLayout(false);
            this._connNetToolStrip.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Starts as Tree, in step with _showAsTreeButton being checked in InitializeComponent;
        /// OnSetConnNetTreeState keeps both buttons in step after each change.
        /// </summary>
        private ConnNetTreeState _connNetTreeState = ConnNetTreeState.Tree;
        private String _titleText = "Подсоединения";
        private bool _isVisible = true;

        public EtModelConnectionPanel()
        {
            InitializeComponent();
            // Images are assigned here because InitializeComponent leaves both buttons without
            // one.
            _showAsListButton.Image = Studio.ImageCache.GetImage(Galmeria.ObjectLib.WireCommon.Images.List);
            _showAsTreeButton.Image = Studio.ImageCache.GetImage(Galmeria.ObjectLib.WireCommon.Images.TreeView);
            _connNetTreeControl.ItemClick += OnConnNetTreeControlItemClick;                   //Выбор итема в дереве подсоединений
            _connNetTreeControl.SelectedItemChanged += OnConnNetTreeControlSelectedItemChanged;
            _connectedObjTreeControl.SelectedObjectChanged += OnConnectedObjTreeControlSelectedObjectChanged;   //Выбор объекта в дереве подключенных объектов
            // The grid's property requests are routed to the current group net through
            // ShowProperty.
            _cabelList.ShowProperty = ShowProperty;  
            _rectTabPropertyControl.PropertyValueChanged += OnPropertyGridPropertyValueChanged;
        }

        /// <summary>
        /// Persists edits only when the property control shows an ObjectTypeDescriptor wrapping a
        /// CaeConnGroupFiderWrapper with a non-null CaeFider; any other selection is ignored. Save
        /// runs on every single value change.
        /// </summary>
        private void OnPropertyGridPropertyValueChanged(object s, EventArgs eventArgs)
        {
            ObjectTypeDescriptor desc = _rectTabPropertyControl.SelectedObject as ObjectTypeDescriptor;
            if (desc == null)
            {
                return;
            }
            CaeConnGroupFiderWrapper netFider = desc.Object as CaeConnGroupFiderWrapper;
            if (netFider == null)
            {
                return;
            }
            CaeFider fider = netFider.CaeFider;
            if (fider == null)
            {
                return;
            }
            fider.Save();
        }

        /// <summary> Режим отображения проводящей сети: Дерево или Список
        /// </summary>
        public ConnNetTreeState ConnectionNetTreeState
        {
            get { return _connNetTreeState; }
            set
            {
                // Assigning the current value does nothing. A real change updates the buttons and
                // rebuilds the diagram from _connNetItem in the new mode; the net itself is not
                // rebuilt.
                if (value != _connNetTreeState)
                {
                    _connNetTreeState = value;
                    OnSetConnNetTreeState();
                    OnSetConnTreeItem();
                }
            }
        }

        /// <summary> КОМ проекта
        /// </summary>
        public AcadNet AcadNet
        {
            set
            {
                _connectedObjTreeControl.AcadNet = value;
            }
            get
            {
                return _connectedObjTreeControl.AcadNet;
            }
        }

        /// <summary> Функция отображения объекта на плане
        /// </summary>
        public ShowObjectsOnPlanDelegate ShowObjectsOnPlan
        {
            set
            {
                _connectedObjTreeControl.ShowObjectsOnPlan = value;
            }
            get
            {
                return _connectedObjTreeControl.ShowObjectsOnPlan;
            }
        }



        /// <summary>
        /// Does nothing while no group net has been built.
        /// </summary>
        private void ShowProperty(object target)
        {
            if (_curConnGroupNet != null)
                _curConnGroupNet.EditRecord(target);
        }
        /// <summary> Обработка события: выбран объект в дереве подсоединенных объектов 
        /// </summary>
        private void OnConnectedObjTreeControlSelectedObjectChanged(object sender, ConnectedObjTreeControl.SelectedObjectChangedEventArgs e)
        {
            // The diagram and cable grid are rebuilt before the property control changes. Feeders
            // are wrapped in CaeConnGroupFiderWrapper so that OnPropertyGridPropertyValueChanged
            // can recognise and save them; every other object is shown as it is.
            ConnNetTreeSelectObject(e.SelectedObject);                        
            CaeFider aFider = e.SelectedObject as CaeFider;
            if (aFider == null)
            {
                _rectTabPropertyControl.SelectObject(e.SelectedObject);
                return;
            }
            CaeConnGroupFiderWrapper netFider = CaeConnGroupFiderWrapper.CreateFiderWrapper(aFider);
            _rectTabPropertyControl.SelectObject(netFider);
        }

        /// <summary> Обработка события:  смена  выбранного итема в диаграмме токопроводящих связей
        /// </summary>
        private void OnConnNetTreeControlSelectedItemChanged(object sender, EventArgs e)
        {
            // Stored before being shown so that a later click on the same item is recognised by
            // OnConnNetTreeControlItemClick.
            _connNetTreeSelectedItem = _connNetTreeControl.SelectedItem as ConnNetTreeItem;
            SelectConnNetTreeItem(_connNetTreeControl.SelectedItem as ConnNetTreeItem);
        }

        /// <summary> Обработка события: клик на итеме в диаграмме токопроводящих связей
        /// </summary>
        private void OnConnNetTreeControlItemClick(object sender, EventArgs e)
        {
            // The sender is the clicked item itself, not the tree control. Only a click on the
            // item that is already selected is handled here; a click on another item is left to
            // SelectedItemChanged.
            ConnNetTreeItem clickItem = sender as ConnNetTreeItem;
            if (_connNetTreeSelectedItem == clickItem)
                SelectConnNetTreeItem(clickItem);
        }

        /// <summary> Обработчик выбора итема в диаграмме токопроводящих связей
        /// </summary>
        /// <param name="connNetTreeitem"></param>
        private void SelectConnNetTreeItem(ConnNetTreeItem connNetTreeitem)
        {
            // A null item clears the property control.
            if (connNetTreeitem != null)
            {
                _rectTabPropertyControl.SelectObject(connNetTreeitem.PropertyObject);
            }
            else
            {
                _rectTabPropertyControl.SelectObject(null);
            }
            
        }

        /// <summary> Обработчик выбора объекта в дереве подсоединенных объектов
        /// </summary>
        /// <param name="obj"></param>
        private void ConnNetTreeSelectObject(object obj)
        {
            // Unsubscribes from the previous object first, so rebuild events from an object that
            // is no longer selected stop reaching the panel.
            if (_connNetObject != null)
                RebuildConnNetEventManager.RemoveListener(_connNetObject, this);
            IConnNetObject conObj = obj as IConnNetObject;
            if (conObj == null)
            {
                // For an object that is not an IConnNetObject, the group net is released, the
                // cable grid is emptied while keeping its record type for the columns, and the
                // diagram is cleared.
                if (_curConnGroupNet != null)
                {
                    BuildCableTableEventManager.RemoveListener(_curConnGroupNet, this);
                    _cabelList.SetData(_curConnGroupNet.CabelRecordType, new System.Collections.ArrayList());
                    _curConnGroupNet = null;
                }
                SetConnNetItem(null);
                return;
            }
            _connNetObject = conObj;
            RebuildConnNetEventManager.AddListener(_connNetObject, this);
            // Called directly so the net is built immediately instead of waiting for the object's
            // first RebuildConnNet event.
            connNetObject_RebuildConnNet(null, EventArgs.Empty);            
        }

        #region IweakEventListener

        private GalmeriaWeakEventManager<IConnNetObject, EventArgs, EtModelConnectionPanel> _rebuildConnNetEventManager;
        /// <summary>
        /// Created lazily on first use; the two lambdas attach and detach the manager's handler on
        /// RebuildConnNet of each source passed to AddListener or RemoveListener.
        /// </summary>
        private GalmeriaWeakEventManager<IConnNetObject, EventArgs, EtModelConnectionPanel> RebuildConnNetEventManager
        {
            get
            {
                return _rebuildConnNetEventManager ?? (_rebuildConnNetEventManager = GalmeriaWeakEventManager<IConnNetObject, EventArgs, EtModelConnectionPanel>.GetMgr(
                    (s, h) => s.RebuildConnNet += h,
                    (s, h) => s.RebuildConnNet -= h
                    ));
            }
        }

        private GalmeriaWeakEventManager<EtConnGroupNet, EventArgs, EtModelConnectionPanel> _buildCableTableEventManager;
        /// <summary>
        /// Same lazy pattern for OnBuildCableTable of the current EtConnGroupNet.
        /// </summary>
        private GalmeriaWeakEventManager<EtConnGroupNet, EventArgs, EtModelConnectionPanel> BuildCableTableEventManager
        {
            get
            {
                return _buildCableTableEventManager ?? (_buildCableTableEventManager = GalmeriaWeakEventManager<EtConnGroupNet, EventArgs, EtModelConnectionPanel>.GetMgr(
                    (s, h) => s.OnBuildCableTable += h,
                    (s, h) => s.OnBuildCableTable -= h
                    ));
            }
        }

        /// <summary>
        /// The two generic manager types are distinct, so the manager type alone picks the handler;
        /// returning false reports an event from any other manager as not handled, following the
        /// IWeakEventListener contract.
        /// </summary>
        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (managerType == typeof(GalmeriaWeakEventManager<IConnNetObject, EventArgs, EtModelConnectionPanel>))
            {
                connNetObject_RebuildConnNet(sender, e);
                return true;
            }
            if (managerType == typeof(GalmeriaWeakEventManager<EtConnGroupNet, EventArgs, EtModelConnectionPanel>))
            {
                CurConnGroupNet_OnBuildCableTable(sender, e);
                return true;
            }
            return false;
        }
        #endregion

        private EtConnGroupNet _curConnGroupNet;
        private IConnNetObject _connNetObject;

        /// <summary> обработчик сообщения: запрошено построение токопроводящих связей объекта
        /// </summary>
        private void connNetObject_RebuildConnNet(object sender, System.EventArgs e)
        {
            // The old net's listener is removed before the net is replaced. When BuildConnNet
            // returns null, the diagram and grid keep their previous contents.
            BuildCableTableEventManager.RemoveListener(_curConnGroupNet, this);
            _curConnGroupNet = _connNetObject.BuildConnNet();
            if (_curConnGroupNet != null)
            {
                BuildCableTableEventManager.AddListener(_curConnGroupNet, this);
                SetConnNetItem(_curConnGroupNet.RootItem);
                _cabelList.SetData(_curConnGroupNet.CabelRecordType, _curConnGroupNet.CabelRecords);
            }
        }

        /// <summary> Обработчик события: Произошло построениие информации о кабельных линиях
        /// </summary>
        private void CurConnGroupNet_OnBuildCableTable(object sender, System.EventArgs e)
        {
            // Refills only the cable grid from the current net; the diagram is left as it is.
            _cabelList.SetData(_curConnGroupNet.CabelRecordType, _curConnGroupNet.CabelRecords);
        }

        public event System.EventHandler Close;

        /// <summary>
        /// Raises Close for the tab's subscribers; copying the delegate first keeps the null check
        /// and the call on the same handler list.
        /// </summary>
        void Galmeria.Et.IEtTab.OnTabClose()
        {
            System.EventHandler handler = Close;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary> Установить объект для построения проводящих связей
        /// </summary>
        private void SetConnNetItem(EtConnNetItem connNetItem)
        {
            // Kept so that a display mode change can rebuild the diagram without calling
            // BuildConnNet again.
            _connNetItem = connNetItem;
            OnSetConnTreeItem();
        }

        /// <summary> Построение диаграммы токопроводящих связей в выбранном режиме отображения
        /// </summary>
        private void OnSetConnTreeItem()
        {
            // Clearing comes first, so a null item leaves an empty diagram; both modes end fully
            // expanded.
            _connNetTreeControl.ClearTree();
            if (_connNetItem == null)
                return;
            switch (_connNetTreeState)
            {
                case ConnNetTreeState.List:
                    BuildList();
                    break;
                case ConnNetTreeState.Tree:
                    BuildTree();
                    break;
            }
            _connNetTreeControl.ExpandAll();
        }

        /// <summary> Построить диаграмму в режиме дерева
        /// </summary>
        private void BuildTree()
        {
            // Tree mode adds one root built from _connNetItem.
            ConnNetTreeItem treeItem = new ConnNetTreeItem(_connNetItem, ShowObjectsOnPlan);
            _connNetTreeControl.AddRoot(treeItem);
        }

        private EtConnNetItem _connNetItem;
        /// <summary> Построить диаграмму в режиме списка
        /// </summary>
        private void BuildList()
        {
            // List mode: each row goes in at index 0, so each item ends up above its descendants
            // and siblings appear in reverse order. Trace for root R with children A, B, where A
            // has child A1: A1 is inserted, then A above it, then B above A, then R on top, giving
            // R, B, A, A1.
            ConnNetTreeItem treeItem = new ConnNetTreeItem(_connNetItem, ShowObjectsOnPlan, false);
            BuildList(_connNetItem, treeItem);
            _connNetTreeControl.InsertRoot(0, treeItem);
        }

        private void BuildList(EtConnNetItem connNetItem, ConnNetTreeItem prevItem)
        {
            // When the item is an ElGroupCable with exactly one child whose PropertyObject is an
            // ElGroupCable, that child is added to prevItem's ConnNetItems instead of getting its
            // own row, and recursion continues with the same row. For cable C1 to cable C2 to
            // device D, C1's row collects C2, and D then gets its own row.
            if (connNetItem.Children.Count == 1 && connNetItem is ElGroupCable &&
                connNetItem.Children[0].PropertyObject is ElGroupCable)
            {
                prevItem.ConnNetItems.Add(connNetItem.Children[0]);
                BuildList(connNetItem.Children[0], prevItem);
                return;
            }
            // Every other child gets a row of its own, filled with its own subtree first and then
            // inserted at the top.
            foreach (EtConnNetItem childItem in connNetItem.Children)
            {
                ConnNetTreeItem treeItem = new ConnNetTreeItem(childItem, ShowObjectsOnPlan, false);
                BuildList(childItem, treeItem);                
                _connNetTreeControl.InsertRoot(0, treeItem);
            }
        }

        /// <summary> Выбрана кнопка отображения связей в древовидном виде
        /// </summary>
        private void OnShowAsTreeButtonClick(object sender, EventArgs e)
        {
            // Goes through ConnectionNetTreeState so that button states and the diagram rebuild
            // follow.
            ConnectionNetTreeState = ConnNetTreeState.Tree;
        }

        /// <summary> Выбрана кнопка отображения связей в виде списка
        /// </summary>
        private void OnShowAsListButtonClick(object sender, EventArgs e)
        {
            // Same path as the Tree button, with the List mode.
            ConnectionNetTreeState = ConnNetTreeState.List;
        }

        /// <summary> Устанавливает состояние кнопок, в соответствии с выбранным режимом отображения проводящей сети
        /// </summary>
        private void OnSetConnNetTreeState()
        {
            // Both buttons are set explicitly, because CheckOnClick toggles each button on its own
            // and would otherwise let both be checked or neither.
            switch (_connNetTreeState)
            {
                case ConnNetTreeState.List:
                    _showAsListButton.CheckState = CheckState.Checked;
                    _showAsTreeButton.CheckState = CheckState.Unchecked;
                    break;
                case ConnNetTreeState.Tree:
                    _showAsListButton.CheckState = CheckState.Unchecked;
                    _showAsTreeButton.CheckState = CheckState.Checked;
                    break;
            }
        }

        /// <summary> Заголовок вкладки
        /// </summary>
        public String TitleText
        {
            get { return _titleText; }
            set { _titleText = value; }
        }

        /// <summary> Предикат проверки, является ли объект - IPortmaster
        /// </summary>
        public Predicate<IPortMaster> ShellPredicate
        {
            // Passed straight to the connected-object tree; the panel keeps no copy.
            set { _connectedObjTreeControl.ShellPredicate = value; }
            get { return _connectedObjTreeControl.ShellPredicate; }
        }

        #region IEtTab
        String Galmeria.Et.IEtTab.Text
        {
            get { return TitleText; }
        }


        /// <summary>
        /// The panel itself is the control placed in the tab.
        /// </summary>
        UserControl Galmeria.Et.IEtTab.Control
        {
            get { return this; }
        }

        AcadNet Galmeria.Et.IEtTab.AcadNet
        {
            get
            {
                return AcadNet;
            }
            set
            {
                AcadNet = value;
            }
        }
        #endregion

        /// <summary>
        /// Selection paths are handled by the connected-object tree; the panel stores no path
        /// itself.
        /// </summary>
        public GlobalId[] GetSelectedPath()
        {
            return _connectedObjTreeControl.GetSelectedPath();
            
        }

        public void SetSelectedItemByGlobalIds(GlobalId[] path)
        {
            _connectedObjTreeControl.SetSelectedItemByGlobalIds(path);
        }

        /// <summary>
        /// Only stored; no code in this panel reads it.
        /// </summary>
        public bool IsVisible
        {
            set
            {
                _isVisible = value;
            }
            get
            {
                return _isVisible;
            }
        }

        /// <summary>
        /// Shows or collapses the lower cable grid pane; the getter reads the collapse state back,
        /// so the two never disagree.
        /// </summary>
        public bool IsVisibleCabelList
        {
            set
            {
                splitContainer1.Panel2Collapsed = !value;
            }
            get
            {
                return !splitContainer1.Panel2Collapsed;
            }
        }
    }

}
