/*
 * Shows a net's devices and the port structure of one device, and tracks which drawing object is
 * selected. SetWizard must come before SetCurrent, because SetCurrent asks the wizard for the
 * net's devices through GetDD to fill the drop-down. Choosing a different device in the drop-down
 * rebuilds the tree from a PortMasterNode of that device. Selecting a tree node stores its RealObj
 * and raises SelectedItemChanged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Galmeria.Acad;
using Galmeria.CAE.AttacherComponent;
using Galmeria.Studio.Forms;

namespace Galmeria.CAE
{
    /// <summary>
    /// The connecting master's left side: the devices the wizard offers (all objects of the root's type) in a drop-down,
    /// the chosen device's port structure as a tree, and the button to pick a device on the drawing.
    /// </summary>
    public class TreeObjStructureControl : UserControl
    {
        private readonly ComboBox _devices = new ComboBox();
        private readonly TreeControl _tree = new TreeControl();
        private readonly Button _selectButton = new Button();
        private IMasterDeviceConnecting _wizard;
        private AcadObject _selectedObject;

        public TreeObjStructureControl()
        {
            _devices.Dock = DockStyle.Top;
            _devices.DropDownStyle = ComboBoxStyle.DropDownList;
            _devices.SelectedIndexChanged += (s, e) =>
            {
                var device = _devices.SelectedItem as AcadObject;
                // CurrentRoot is set before ShowRoot selects the root in the drop-down, so that
                // selection fails this check and does not rebuild the tree again.
                if (device != null && device != CurrentRoot && device is IPortArchitecture)
                    ShowRoot(new PortMasterNode((IPortArchitecture)device));
            };
            _selectButton.Dock = DockStyle.Bottom;
            _selectButton.Text = "Указать на чертеже";
            _tree.Dock = DockStyle.Fill;
            _tree.SelectedItemChanged += (s, e) =>
            {
                var node = _tree.SelectedItem as NodeBase;
                // A selection that is not a NodeBase, or no selection, clears SelectedObject to
                // null.
                _selectedObject = node == null ? null : node.RealObj;
                if (SelectedItemChanged != null)
                    SelectedItemChanged(this, EventArgs.Empty);
            };
            // The Fill control is added first so that the later Top and Bottom controls dock first
            // and the tree takes only the space left between them.
            Controls.Add(_tree);
            Controls.Add(_devices);
            Controls.Add(_selectButton);
        }

        public event EventHandler SelectedItemChanged;

        public Button SelectButton
        {
            get { return _selectButton; }
        }

        public TreeControl Tree
        {
            get { return _tree; }
        }

        /// <summary>The drawing object of the selected node.</summary>
        public AcadObject SelectedObject
        {
            get { return _selectedObject; }
            set { _selectedObject = value; }
        }

        private AcadObject CurrentRoot { get; set; }

        public void SetWizard(IMasterDeviceConnecting wizard)
        {
            _wizard = wizard;
        }

        /// <summary>Shows the container's structure, and in the drop-down the wizard's devices of the net.</summary>
        public void SetCurrent(NodeBase container, AcadNet acadNet)
        {
            // Clearing on every call drops the previous net's devices; with no wizard or no net
            // the list stays empty.
            _devices.Items.Clear();
            if (_wizard != null && acadNet != null)
            {
                List<AcadObject> devices;
                _wizard.GetDD(out devices, acadNet);
                if (devices != null)
                    foreach (AcadObject device in devices)
                        _devices.Items.Add(device);
            }
            ShowRoot(container);
        }

        public void ClearData()
        {
            _devices.Items.Clear();
            _tree.ClearTree();
            CurrentRoot = null;
            _selectedObject = null;
        }

        private void ShowRoot(NodeBase container)
        {
            _tree.ClearTree();
            CurrentRoot = container.RealObj;
            _tree.AddRoot(container);
            _tree.ExpandAll();
            // The drop-down follows the tree only when the root is one of the listed devices;
            // otherwise its old selection is kept.
            if (CurrentRoot != null && _devices.Items.Contains(CurrentRoot))
                _devices.SelectedItem = CurrentRoot;
        }
    }
}
