/*
 * Hosts the equipment tab: a tree of connected objects on the left, a room tree with its toolbar
 * in the middle, and a property grid on the right. Setting AcadNet loads the data, and SetRooms
 * fills the room tree in one of three view modes, picked by the three toggle buttons. While the
 * buildings view is active, the panel also listens to the buildings collection. Selections in
 * either tree are sent to the property grid, and grid edits to an AcadObject are saved back. The
 * attach button links the slaves and ports selected in the room tree to the port selected in the
 * connected tree, and auto-attach redistributes objects by room and then rebuilds the tree.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Galmeria.Acad;
using Galmeria.Utils;
using static Galmeria.SCS.ScsWireCommonModule;
using Galmeria.ObjectLib.WireCommon;

using Galmeria.Studio.Forms;
using Galmeria.Studio.Tree;
using Galmeria.SCS.RoomServices;
using static GalvaRio.Utils;
using Studio.Kit.FormsToWpf;

namespace Galmeria.Et
{
    /// <summary>
    /// Панель оборудования в объекте <see cref="T:Galmeria.Et.EtModelNet"/>
    /// </summary>
    internal partial class EtModelDevicePanel : UserControl, IEtTab
    {
        /// <summary>
        /// Stored flag exposed through IsVisible; nothing in this class reads it to change the
        /// control's real visibility.
        /// </summary>
        Boolean _isVisible = true;
        /// <summary>
        /// Last room-tree selection, written only by RoomTreeControlSelectedItemChanged.
        /// </summary>
        IItem _roomSelectedItem;
        /// <summary>
        /// The one delegate used for every subscribe and unsubscribe on
        /// Buildings.CollectionChanged, so removal matches what was added.
        /// </summary>
        EventHandler<ItemCollectionChangeEventArgs> _buildingsCollectionChanged;
        /// <summary>
        /// Current room-tree mode that SetRooms switches on; OnViewButtonClick sets it from the tag
        /// of the clicked button.
        /// </summary>
        RoomViewEnum _roomViewState;

        /// <summary>
        /// Конструктор
        /// </summary>
        public EtModelDevicePanel()
        {
            // Must run first, because every control wired below is created inside
            // InitializeComponent.
            InitializeComponent();
            _connectedObjTreeControl.SelectedObjectChanged += new EventHandler<ConnectedObjTreeControl.SelectedObjectChangedEventArgs>(OnConnectedObjTreeControlSelectedObjectChanged);
            _connectedObjTreeControl.TreeControl.SelectedItemChanged += new EventHandler(OnTreeControlSelectedItemChanged);
            _connectedObjTreeControl.TreeControl.ItemClick += new EventHandler(OnTreeControlSelectionChanged);

            _roomTreeControl.ItemClick += new EventHandler(OnRoomTreeControlItemClick);
            
            _propertyGridControl.PropertyGrid.PropertyValueChanged += new PropertyGridValueChangedEventHandler(OnPropertyGridPropertyValueChanged);

            // These tags are the only source of the mode in OnViewButtonClick, so every view
            // button needs a RoomViewEnum tag.
            _viewDeviceButton.Tag = RoomViewEnum.Device;
            _viewRoomButton.Tag = RoomViewEnum.Room;
            _viewBuildingButton.Tag = RoomViewEnum.Buildings;
            _buildingsCollectionChanged = OnBuildingsCollectionChanged;

    }

        /// <summary>
        /// Same text as IEtTab.Text; used as the name and caption of the single root node in the
        /// device view.
        /// </summary>
        string DeviceStr { get { return "Оборудование"; } }

        /// <summary>
        /// Radio-style toggle: clears all three buttons, checks the sender, reads its tag as the
        /// new mode and rebuilds. The buildings handler is detached before the switch and attached
        /// again only if the buildings button is checked afterwards. For example, going from
        /// Buildings to Room detaches it and does not reattach it, and going Buildings to Buildings
        /// leaves exactly one subscription.
        /// </summary>
        void OnViewButtonClick(object sender, EventArgs e)
        {
            if (_viewBuildingButton.Checked && EtModelNet != null)
                EtModelNet.Buildings.CollectionChanged -= _buildingsCollectionChanged;
            _viewBuildingButton.CheckState = CheckState.Unchecked;
            _viewDeviceButton.CheckState = CheckState.Unchecked;
            _viewRoomButton.CheckState = CheckState.Unchecked;
            (sender as ToolStripButton).CheckState = CheckState.Checked;
            _roomViewState = (RoomViewEnum)((sender as ToolStripButton).Tag);
            SetRooms();
            if (_viewBuildingButton.Checked && EtModelNet != null) EtModelNet.Buildings.CollectionChanged += _buildingsCollectionChanged;
        }

        void OnTreeControlSelectedItemChanged(object sender, EventArgs e)
        {
            // The attach button depends only on the connected tree's selection, so it is refreshed
            // whenever that selection changes.
            SetAttachButtonEnable();
        }

        void OnTreeControlSelectionChanged(object sender, EventArgs e)
        {
            // Only EtNode items carry an Object to show; a click on any other item leaves the grid
            // unchanged.
            var selectedItem = _connectedObjTreeControl.TreeControl.SelectedItem as EtNode;
            if (selectedItem != null)
                UpdateTreeControlSelection(selectedItem.Object);
        }

        /// <summary>
        /// Обработчик события изменения параметра в таблице свойств
        /// </summary>
        void OnPropertyGridPropertyValueChanged(object s, PropertyGridValueChangedEventArgs e)
        {
            // The grid holds the edited object wrapped in an ObjectTypeDescriptor; only a wrapped
            // AcadObject is saved with SaveMe, and anything else is edited in memory only.
            var desc = _propertyGridControl.SelectedObject as Galmeria.Reflection.ObjectTypeDescriptor;
            if (desc == null)
                return;
            var obj = desc.Object as AcadObject;
            if (obj == null)
                return;
            obj.SaveMe();
        }

        private void RoomTreeControlSelectedItemChanged(object sender, EventArgs e)
        {
            _roomSelectedItem = _roomTreeControl.SelectedItem;
            OnRoomTreeSelectedItem(_roomTreeControl.SelectedItem);
        }

        #region IsVisible

        /// <summary>
        /// <see cref="IsVisible"/>
        /// </summary>
        public Boolean IsVisible
        {
            get
            {
                return _isVisible;
            }
            set
            {
                _isVisible = value;
            }
        }

        #endregion

        void OnRoomTreeControlItemClick(object sender, EventArgs e)
        {
            // When the sender is the WPF tree, the first of its selected items is shown; otherwise
            // the sender itself is treated as the item, which yields null for a non-IItem sender
            // and so clears the grid.
            var tc = sender as Galmeria.Studio.WPF.TreeControl.TreeControl;
            if (tc != null) // выбор при связывании с помещениями
            {
                OnRoomTreeSelectedItem(tc.SelectedItems[0]);

            }
            else
                OnRoomTreeSelectedItem(sender as IItem);
        }

        void OnConnectedObjTreeControlSelectedObjectChanged(object sender, ConnectedObjTreeControl.SelectedObjectChangedEventArgs e)
        {
            UpdateTreeControlSelection(e.SelectedObject);
        }

        void UpdateTreeControlSelection(object selectedObject)
        {
            // Objects that implement IEtPropertyObjectWrp are shown through their PropertyWrapper
            // instead of themselves; a null input ends up as SelectObject(null), which empties the
            // grid.
            var obj = selectedObject as IEtPropertyObjectWrp;
            object selected = null;
            if (obj != null)
                selected = obj.PropertyWrapper;
            else
                selected = selectedObject;
            _propertyGridControl.SelectObject(selected);
        }

        /// <summary>
        /// <see cref="EtModelNet"/>
        /// </summary>
        public EtModelNet EtModelNet
        {
            // Read through the connected tree control, so its value follows whatever AcadNet was
            // last assigned there.
            get { return _connectedObjTreeControl.EtModelNet; }
        }

        /// <summary>
        /// <see cref="AcadNet"/>
        /// </summary>
        public AcadNet AcadNet
        {
            get { return _connectedObjTreeControl.AcadNet; }
            // EtModelNet may change along with AcadNet, so the handler is detached from the old
            // Buildings collection before the assignment. After SetRooms, it is attached to the
            // collection that EtModelNet returns now.
            set
            {
                if (_viewBuildingButton.Checked && EtModelNet != null) EtModelNet.Buildings.CollectionChanged -= _buildingsCollectionChanged;
                _connectedObjTreeControl.AcadNet = value;
                SetRooms();
                if (_viewBuildingButton.Checked && EtModelNet != null) EtModelNet.Buildings.CollectionChanged += _buildingsCollectionChanged;
            }
        }

        public ShowObjectsOnPlanDelegate ShowObjectsOnPlan
        {
            get { return _connectedObjTreeControl.ShowObjectsOnPlan; }
            set
            {
                _connectedObjTreeControl.ShowObjectsOnPlan = value;
            }
        }

        void SetRooms()
        {
            // With no AcadNet nothing is built, and the room tree keeps its old contents.
            if (AcadNet == null) return;
            var items = new List<Item>();
            switch (_roomViewState)
            {
                case RoomViewEnum.Room:
                    items.AddRange(RoomSlavesService.GetRoomCircleItems(EtModelNet).ToArray());
                    _roomTreeControl.ExpandFilter = RoomExpandFilterForBuildings;
                    break;
                // Flattens the slaves of every room circle under one categorized root. With no
                // slaves at all, no root is added and ExpandFilter keeps its previous value.
                case RoomViewEnum.Device:
                    var master = new ItemComposite() { Image = Galmeria.ObjectLib.WireCommon.Images.Equipment, Name = DeviceStr, Text = DeviceStr, IsCategorized = true };
                    var rcis = RoomSlavesService.GetRoomCircleItems(EtModelNet);
                    foreach (var rci in rcis)
                    {
                        foreach (var rs in rci.RoomSlaves)
                        {
                            master.Children.Add(rs);
                        }
                    }
                    if (master.Children.Count != 0)
                    {
                        items.Add(master);
                        _roomTreeControl.ExpandFilter = RoomExpandFilterForDevices;
                    }
                    break;
                case RoomViewEnum.Buildings:
                    // Called before Buildings is read, so the collection is prepared for the
                    // snapshot taken on the next line.
                    RoomSlavesService.CreateBuildingsItem(EtModelNet);
                    items.AddRange(EtModelNet.Buildings.ToArray());
                    var witoutRoom = RoomSlavesService.GetWithoutRoomItem(EtModelNet);
                    // The catch-all item for objects without a room is shown only when it holds at
                    // least one slave.
                    if (witoutRoom.RoomSlaves.Count > 0)
                        items.Add(witoutRoom);
                    _roomTreeControl.ExpandFilter = RoomExpandFilterForBuildings;
                    break;
            }
            // Full rebuild: clears the tree, adds every collected item as a root, then expands the
            // tree as far as the current ExpandFilter allows.
            _roomTreeControl.ClearTree();
            foreach (var item in items)
                _roomTreeControl.AddRoot(item);
            _roomTreeControl.ExpandAll();
        }

        /// <summary>
        /// Keeps the buildings view in sync without a full rebuild by mirroring added and removed
        /// buildings as roots; any other action is ignored.
        /// </summary>
        void OnBuildingsCollectionChanged(object sender, ItemCollectionChangeEventArgs e)
        {
            switch (e.Action)
            {
                case ItemCollectionChangeAction.Add:
                    _roomTreeControl.AddRoot(e.Element); break;
                case ItemCollectionChangeAction.Remove:
                    _roomTreeControl.RemoveRoot(e.Element); break;
                default: break;
            }
        }

        bool RoomExpandFilterForBuildings(IItem item)
        {
            // Room contours stay collapsed, while buildings and other nodes above them expand.
            if (item is RoomContourItem) return false;
            return true;
        }

        bool RoomExpandFilterForDevices(IItem item)
        {
            // Only roots expand; in the device view this opens the single equipment root and
            // leaves each slave collapsed.
            if (item.Parent == null) return true;
            return false;
        }

        void OnAttachObjToFiderButtonClick(Object sender, EventArgs e)
        {
            // BeginUpdate is matched by EndUpdate in finally, so the connected tree is released
            // even if attaching throws.
            _connectedObjTreeControl.TreeControl.BeginUpdate();
            using (GalvaRio.Utils.Cursor.SetCursor(Galmeria.Utils.BvCursors.WaitCursor))
            {
                try
                {
                    AttachObjectsToFider();
                }
                finally
                {
                    _connectedObjTreeControl.TreeControl.EndUpdate();
                }
            }
        }
        void AttachObjectsToFider()
        {
            List<AcadMasterSlaveObject> objs = new List<AcadMasterSlaveObject>();
            // The target port comes from the connected tree. If none is selected, nothing is
            // collected, but the modified objects are still saved.
            var port = _connectedObjTreeControl.TreeControl.SelectedItem as EtNodePort;
            foreach (IItem i in _roomTreeControl.SelectedItemList)
            {
                if (port != null)
                {
                    // Only slave items and slave-port items give objects to attach; buildings,
                    // rooms and categories in the selection are skipped.
                    var item = i as RoomSlaveItem;
                    if (item != null)
                        objs.Add(item.RoomSlave as AcadMasterSlaveObject);
                    var itemPort = i as RoomSlavePortItem;
                    if (itemPort != null)
                        objs.Add(itemPort.RoomSlavePort as AcadMasterSlaveObject);
                }
            }
            if (objs.Count != 0)
                port.AttachObj(objs);
            AcadNet.SaveMeModifiedObjects();
        }

        void OnRoomTreeControlSelectedItemChanged(object sender, EventArgs e)
        {
            SetAttachButtonEnable();
        }

        void SetAttachButtonEnable()
        {
            // Enabled only for an EtNodePort, the one selection for which AttachObjectsToFider has
            // a target.
            var selectedItem = _connectedObjTreeControl.TreeControl.SelectedItem as EtNodePort;
            if (selectedItem == null)
            {
                _attachObjToFiderButton.Enabled = false;
                return;
            }
            _attachObjToFiderButton.Enabled = true;
        }

        void OnRoomTreeSelectedItem(IItem selectedItem)
        {
            // The type checks run in this order, and the first match shows its underlying object;
            // any other item, such as a building or the equipment root, clears the grid.
            var itemRoomSlave = selectedItem as RoomSlaveItem;
            if (itemRoomSlave != null)
            {
                _propertyGridControl.SelectObject(itemRoomSlave.RoomSlave);
                return;
            }
            var itemRoomContour = selectedItem as RoomContourItem;
            if (itemRoomContour != null)
            {
                _propertyGridControl.SelectObject(itemRoomContour.RoomContour);
                return;
            }
            var itemRoomSlavePort = selectedItem as RoomSlavePortItem;
            if (itemRoomSlavePort != null)
            {
                _propertyGridControl.SelectObject(itemRoomSlavePort.RoomSlavePort);
                return;
            }
            _propertyGridControl.SelectObject(null);
        }

        void OnAutoAttachButtonClick(Object sender, EventArgs e)
        {
            // Both updates begin before the work and end in reverse order in finally. The tree is
            // rebuilt and the changes saved only if AutoAttach finishes without throwing.
            _roomTreeControl.BeginUpdate();
            AcadNet.BeginUpdate();
            using (GalvaRio.Utils.Cursor.SetCursor(Galmeria.Utils.BvCursors.WaitCursor))
            {
                try
                {
                    AutoRoomAttacher.AutoAttach(true, AcadNet);
                    SetRooms();
                    AcadNet.SaveMeModifiedObjects();
                }
                finally
                {
                    AcadNet.EndUpdate();
                    _roomTreeControl.EndUpdate();
                }
            }
        }

        #region RoomViewState

        /// <summary>
        /// <see cref="RoomViewState"/>
        /// </summary>
        public RoomViewEnum RoomViewState
        {
            get
            {
                return _roomViewState;
            }
            set
            {
                // The field is set here and then again by OnViewButtonClick through PerformClick,
                // which also syncs the check marks, handles the buildings subscription and
                // rebuilds the tree.
                _roomViewState = value;
                switch (_roomViewState)
                {
                    case RoomViewEnum.Room:
                        _viewRoomButton.PerformClick();
                        break;
                    case RoomViewEnum.Device:
                        _viewDeviceButton.PerformClick();
                        break;
                    case RoomViewEnum.Buildings:
                        _viewBuildingButton.PerformClick();
                        break;
                }
            }
        }
        #endregion

        #region IEtTab Members

        String IEtTab.Text
        {
            get { return "Оборудование"; }
        }

        UserControl IEtTab.Control
        {
            get { return this; }
        }

        AcadNet IEtTab.AcadNet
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

        #region IEtTab Members

        public event EventHandler Close;

        void IEtTab.OnTabClose()
        {
            // Raised only when there are subscribers; the panel itself does nothing else on close.
            if (Close != null) Close(this, EventArgs.Empty);
        }

        #endregion

        #region IEtTab Members


        public GlobalId[] GetSelectedPath()
        {
            // Path selection is handled entirely by the connected-object tree, not by the room
            // tree.
            return _connectedObjTreeControl.GetSelectedPath();
        }

        public void SetSelectedItemByGlobalIds(GlobalId[] path)
        {
            _connectedObjTreeControl.SetSelectedItemByGlobalIds(path);
        }
        #endregion
    }
}
