/*
 * Shows a port as a tree node whose children are its sub-ports and, unless the port hides them,
 * its slaves, and keeps those children in step with the port afterwards. Build sets the image,
 * colour and children, then sets the text, and only for an AcadMasterSlaveObject port subscribes
 * four collection handlers that FreeEvents later detaches. Each handler adds or removes one child
 * node in ETNodes and then recomputes the text. A context-menu command detaches everything from
 * the port and saves the net.
 */
using System;
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Tree;
using Galmeria.Utils;
using static GalvaRio.Utils;

namespace Galmeria.Et {
    [Studio.Reflection.ItemSerializable]
    class EtNodePort : EtNode {
        /// <summary>
        /// The handlers are kept in fields so FreeEvents removes the same delegates Build added;
        /// they stay null when the port is not an AcadMasterSlaveObject.
        /// </summary>
        EventHandler<AcadMasterSlaveObject.SlaveCollectionChangedEventArgs> _onRemoveSlave;
        EventHandler<AcadMasterSlaveObject.SlaveCollectionChangedEventArgs> _onAppendSlave;
        EventHandler<AcadMasterSlaveObject.SlaveCollectionChangedEventArgs> _onRemovePort;
        EventHandler<AcadMasterSlaveObject.SlaveCollectionChangedEventArgs> _onAppendPort;
        /// <summary>
        /// The wrapped port, also exposed through EtNodeObject, Port and Object.
        /// </summary>
        IPort _port;

        public EtNodePort(IPort port) {
            _port = port;
            EtNodeObject = port;
        }

        public override void Build(List<EtNode> upNodes) {
            base.Build(upNodes);
            Image = _port.Image;
            TextColor = CwColors.Blue;
            // Children are built before SetText and before the subscriptions, so later change
            // events apply on top of a finished child list.
            BuildChildren(upNodes);
            SetText();
            // Ports of other types raise no change events here, so their children stay as built.
            var masterSlaveObject = _port as AcadMasterSlaveObject;
            if (masterSlaveObject != null) {
                _onRemoveSlave = OnMasterSlaveObjectOnRemoveSlave;
                masterSlaveObject.OnRemoveSlave += _onRemoveSlave;
                _onAppendSlave = OnMasterSlaveObjectOnAppendSlave;
                masterSlaveObject.OnAppendSlave += _onAppendSlave;
                _onRemovePort = OnMasterSlaveObjectOnRemovePort;
                masterSlaveObject.OnRemovePort += _onRemovePort;
                _onAppendPort = OnMasterSlaveObjectOnAppendPort;
                masterSlaveObject.OnAppendPort += _onAppendPort;
            }
        }

        private void SetText() {
            Text = _port.GetPortName();
        }

        /// <summary>
        /// Sub-ports come first, then slaves, then whatever the base class adds; factory results
        /// that are null are skipped, and upNodes is passed on unchanged.
        /// </summary>
        protected override void BuildChildren(List<EtNode> upNodes) {
            IPortMaster portMaster = _port as IPortMaster;
            if (portMaster != null) {
                foreach (IPort subPort in portMaster.PortList) {
                    EtNodePort childPorts = EtModelNet.CreateEtNodePort(subPort, upNodes);
                    if (childPorts != null) Children.Add(childPorts);
                }
            }
            // Slaves are shown by default; only a port implementing IEtPortEx can turn them off.
            bool isShowSlaves = true;
            if (_port is IEtPortEx) {
                isShowSlaves = (_port as IEtPortEx).IsShowSlaves;
            }
            if (isShowSlaves) {
                foreach (IPortSlave slave in _port.Slaves) {
                    EtNodeMasterSlave addMasterSlave = EtModelNet.CreateEtNodeFider(slave, upNodes);
                    if (addMasterSlave != null) {
                        // Marks children made from slaves, as opposed to sub-port children.
                        addMasterSlave.IsSlaveNode = true;
                        Children.Add(addMasterSlave);
                    }
                }
            }
            base.BuildChildren(upNodes);
        }

        public override void FreeEvents() {
            base.FreeEvents();
            var masterSlaveObject = _port as AcadMasterSlaveObject;
            if (masterSlaveObject != null) {
                masterSlaveObject.OnRemoveSlave -= _onRemoveSlave;
                masterSlaveObject.OnAppendSlave -= _onAppendSlave;
                masterSlaveObject.OnRemovePort -= _onRemovePort;
                masterSlaveObject.OnAppendPort -= _onAppendPort;
            }
        }

        public IPort Port {
            get { return _port; }
        }

        public override object Object {
            get { return _port; }
        }

        /// <summary>
        /// Only the port's slave list is changed here; the node's children are not touched.
        /// </summary>
        public void AttachObj(List<AcadMasterSlaveObject> roomSlaveList) {
            Port.AddSlave(roomSlaveList);
        }

        protected override List<ContextMenuCommandItem> BuildContextMenu() {
            var result = base.BuildContextMenu();
            ContextMenuCommandItem item1 = new ContextMenuCommandItem("Отключить все") {
                ClickDelegate = OnDetachAllMenuItemClick
            };
            result.Add(item1);
            return result;
        }

        private void OnDetachAllMenuItemClick(MenuItemClickEventArgs eventArgs) {
            AcadMasterSlaveObject port = Port as AcadMasterSlaveObject;
            if (port == null) return;
            // The tree update is bracketed around the removal, and the finally block makes sure
            // EndUpdate runs even if RemoveAll or SaveAcadNet throws, before the wait cursor is
            // restored.
            if (_treeControl != null) _treeControl.BeginUpdate();
            using (GalvaRio.Utils.Cursor.SetCursor(BvCursors.WaitCursor)) {
                try {
                    port.RemoveAll();
                    SaveAcadNet();
                }
                finally {
                    if (_treeControl != null) _treeControl.EndUpdate();
                }
            }
        }

        protected override void OnAcadObjectChanged(object sender, EventArgs e) {
            base.OnAcadObjectChanged(sender, e);
            Text = _port.GetPortName();
            Image = _port.Image;
        }

        /// <summary>
        /// Uses the same IsShowSlaves test as BuildChildren; when slaves are hidden it returns
        /// before SetText, so the text is not refreshed either.
        /// </summary>
        void OnMasterSlaveObjectOnAppendSlave(object sender, AcadMasterSlaveObject.SlaveCollectionChangedEventArgs e) {
            bool isShowSlaves = true;
            if (_port is IEtPortEx) {
                isShowSlaves = (_port as IEtPortEx).IsShowSlaves;
            }
            if (!isShowSlaves) return;

            // A fresh empty list stands in for upNodes, since the node is built outside a full
            // tree build.
            EtNodeMasterSlave addMasterSlave = EtModelNet.CreateEtNodeFider(e.Object as IPortMasterSlave, new List<EtNode>());
            if (addMasterSlave != null) {
                addMasterSlave.IsSlaveNode = true;
                ETNodes.Add(addMasterSlave);
            }
            SetText();
        }

        /// <summary>
        /// Removes the first child whose PortMasterSlave is the same object as the removed one, and
        /// stops right after, so the loop does not go on over the collection it just changed.
        /// </summary>
        void OnMasterSlaveObjectOnRemoveSlave(object sender, AcadMasterSlaveObject.SlaveCollectionChangedEventArgs e) {
            foreach (EtNode node in ETNodes) {
                EtNodeMasterSlave addMasterSlaveObject = node as EtNodeMasterSlave;
                if (addMasterSlaveObject != null && addMasterSlaveObject.PortMasterSlave == e.Object) {
                    ETNodes.Remove(addMasterSlaveObject);
                    break;
                }
            }
            SetText();
        }

        /// <summary>
        /// Unlike slaves, appended ports are always shown.
        /// </summary>
        void OnMasterSlaveObjectOnAppendPort(object sender, AcadMasterSlaveObject.SlaveCollectionChangedEventArgs e) {
            EtNodePort addPort = EtModelNet.CreateEtNodePort(e.Object as IPort, new List<EtNode>());
            if (addPort != null) ETNodes.Add(addPort);
            SetText();
        }

        /// <summary>
        /// Matches children by reference to the removed port, removing at most one node.
        /// </summary>
        void OnMasterSlaveObjectOnRemovePort(object sender, AcadMasterSlaveObject.SlaveCollectionChangedEventArgs e) {
            foreach (EtNode node in ETNodes) {
                EtNodePort addMasterSlaveObject = node as EtNodePort;
                if (addMasterSlaveObject != null && addMasterSlaveObject.Port == e.Object) {
                    ETNodes.Remove(addMasterSlaveObject);
                    break;
                }
            }
            SetText();
        }
    }
}
