/*
 * Shows bus devices and their slot sockets in a tree so the user can pick one socket. SetData must
 * run before any selection, since it fills the tree and stores the used-socket list that the
 * selection handler checks. Picking a free socket enables the choose button and sets
 * SelectedSocket, and the buttons close the dialog with OK or Cancel.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Galmeria.Acad;
using Galmeria.Studio.Tree;
using Galmeria.Utils;

namespace Galmeria.OPS.Box
{
    public partial class OpsServeTrainSelectionForm : Form
    {
        /// <summary>
        /// A tree row that keeps the socket it shows, so the selection handler can get the socket
        /// back.
        /// </summary>
        private sealed class SocketWrp : ItemComposite
        {
            public SocketWrp(OpsSlotSocket slotSocket)
            {
                Text = slotSocket.TitleName;
                Image = slotSocket.Image;
                SlotSocket = slotSocket;
            }

            public OpsSlotSocket SlotSocket { get; private set; }
        }

        #region Fields ...........................................................

        /// <summary>
        /// The caller's list itself, not a copy. SetData sets it and each selection change reads
        /// it.
        /// </summary>
        private List<GlobalId> _usedSockets;

        #endregion ................................................................

        #region Construction and Destruction .....................................

        public OpsServeTrainSelectionForm()
        {
            InitializeComponent();
        }

        #endregion ................................................................

        public void SetData(IEnumerable<Galmeria.SCS.IBusDevice> devList, List<GlobalId> usedSocket)
        {
            _treeControl.ClearTree();
            _usedSockets = usedSocket;

            foreach (Galmeria.SCS.IBusDevice device in devList)
            {
                var busWrp = new OpsObjectWrapper(device);
                foreach (OpsSlotSocket socket in device.GetChildren<OpsSlotSocket>(typeof(OpsSlotSocket)))
                {
                    var socketWrp = new SocketWrp(socket);
                    busWrp.Children.Add(socketWrp);
                    // Used sockets stay in the tree and are marked green. They can still be
                    // selected but never chosen.
                    if (usedSocket.Contains(socket.AcId))
                    {
                        socketWrp.TextColor = CwColors.Green;
                    }
                }

                _treeControl.AddRoot(busWrp);
            }

            _treeControl.ExpandAll();
        }

        private void _cancelBtn_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void _chooseBtn_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void _treeControl_SelectedItemChanged(object sender, System.EventArgs e)
        {
            var selectedItem = _treeControl.SelectedItem as SocketWrp;
            // Device rows are not SocketWrp, so selecting a device, nothing, or a used socket
            // disables the button and clears SelectedSocket.
            if (selectedItem == null ||  _usedSockets.Contains(selectedItem.SlotSocket.AcId))
            {
                _chooseBtn.Enabled = false;
                SelectedSocket = null;
            }
            else
            {
                _chooseBtn.Enabled = true;
                SelectedSocket = selectedItem.SlotSocket;
            }
        }

        /// <summary>
        /// Read after the dialog returns OK. It is null unless the last selection was a free
        /// socket.
        /// </summary>
        public OpsSlotSocket SelectedSocket { get; set; }
    }
}
