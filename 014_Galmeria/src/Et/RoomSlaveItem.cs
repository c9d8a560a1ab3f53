/*
 * Wraps one room slave as a tree item whose text, image, colour and port children come from that
 * slave. Build fills the item and, when the slave is an AcadObject, subscribes to its change
 * events. ObjectChanged refreshes the text and colour, while ObjectStructChanged discards and
 * rebuilds the port children. The EtModelNet property must be set before Build, because port items
 * are created through it, and Free detaches the handlers that Init attached.
 */
using System;
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.ObjectLib.WireCommon;
using Galmeria.SCS;
using Galmeria.Studio.Tree;

namespace Galmeria.Et
{
    internal class RoomSlaveItem : ItemComposite
    {
        private EventHandler _objectChanged;
        private EventHandler _objectStructChanged;
        private IRoomSlave _roomSlave;
        private EtModelNet _etModelNet;

        public RoomSlaveItem(IRoomSlave roomSlave)
        {
            _roomSlave = roomSlave;
        }

        public void Build()
        {
            Category = _roomSlave.Category;
            SetText();
            Image = _roomSlave.Image;
            SetTextColor();
            Init();

            if (_roomSlave is IRoomSlavePortsProvider)
            {
                BuildPorts(_roomSlave as IRoomSlavePortsProvider);
            }
        }

        private void SetText()
        {
            // Text is SlaveName, with the database name appended in brackets when present; for
            // example, slave "A" with database name "B" gives "A [B]", and a null or empty
            // database name gives just "A".
            Text = String.Format("{0}", _roomSlave.SlaveName);
            if (!String.IsNullOrEmpty(_roomSlave.SlaveDbName))
            {
                Text += String.Format(" [{0}]", _roomSlave.SlaveDbName);
            }
        }

        /// <summary>
        /// Each port object becomes a child item created by EtModelNet, so EtModelNet must already
        /// be assigned whenever the provider has at least one port.
        /// </summary>
        private void BuildPorts(IRoomSlavePortsProvider portsProvider)
        {
            foreach (AcadObject portObject in portsProvider.Ports)
            {
                var item = _etModelNet.CreateRoomSlavePortItem(portObject);
                Children.Add(item);
            }
        }

        private void Init()
        {
            var acadObject = _roomSlave as AcadObject;
            if (acadObject == null)
            {
                return;
            }

            // The handlers are kept in fields so that Free can remove exactly the delegates added
            // here.
            _objectChanged = OnObjectChanged;
            acadObject.ObjectChanged += _objectChanged;

            _objectStructChanged = OnAcadObjectStructChanged;
            acadObject.ObjectStructChanged += _objectStructChanged;
        }
        
        private void OnAcadObjectStructChanged(object sender, EventArgs e)
        {
            // Children are cleared first so that a rebuild replaces the port items instead of
            // appending a second set.
            Children.Clear();
            if (_roomSlave is IRoomSlavePortsProvider)
            {
                BuildPorts(_roomSlave as IRoomSlavePortsProvider);
            }
        }

        public void OnObjectChanged(object sender, EventArgs e)
        {
            SetText();
            SetTextColor();
        }

        private void SetTextColor()
        {
            TextColor = _roomSlave.TextColor;
        }
        
        public void Free()
        {
            // Slaves that are not AcadObjects never had handlers attached in Init, so there is
            // nothing to detach.
            var acadObject = _roomSlave as AcadObject;
            if (acadObject == null)
            {
                return;
            }

            acadObject.ObjectChanged -= _objectChanged;
            acadObject.ObjectStructChanged -= _objectStructChanged;
        }

        public IRoomSlave RoomSlave
        {
            get
            {
                return _roomSlave;
            }
        }

        public EtModelNet EtModelNet
        {
            get { return _etModelNet; }
            set { _etModelNet = value; }
        }

        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            var menuItems = new List<ContextMenuCommandItem>();

            // The plan command is offered only when a ShowObjectsOnPlan delegate is available and
            // the slave is an AcadNode; otherwise an empty list is returned.
            if (EtModelNet.ShowObjectsOnPlan != null && _roomSlave is AcadNode)
            {
                var showObjectsOnPlanMenuItem = new ContextMenuCommandItem("Показать на плане")
                {
                    ClickDelegate = (e) => EtModelNet.ShowObjectsOnPlan(new List<AcadNode>() {_roomSlave as AcadNode}),
                    Image = Galmeria.ObjectLib.WireCommon.Images.ShowObjectsOnPlan
                };
                menuItems.Add(showObjectsOnPlanMenuItem);
            }

            return menuItems;
        }
    }
}
