/*
 * Dialog that chooses the device a box's contact group connects to. SetData fills the tree with
 * one root per given loop socket holding that loop's devices, followed by a root holding the given
 * boxes, and then expands all of them. The selection handler enables Choose only when the selected
 * node is an OpsObjectWrapper whose Device is not null, and keeps SelectedDevice in step with it.
 * After DialogResult.OK, the caller reads SelectedDevice.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Galmeria.SCS;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Tree;

namespace Galmeria.OPS.Box
{
	/// <summary>
	/// Выбор устройства, к которому подключается контактная группа коробки: the devices on the loops the box
	/// serves (one root per loop) and the other boxes. Only a device can be chosen.
	/// </summary>
	public class OpsContactGroupDeviceSelectionForm : Form
	{
		/// <summary>
		/// Heading nodes for a loop and for the boxes group. They are not OpsObjectWrapper, so
		/// selecting one clears SelectedDevice and disables Choose.
		/// </summary>
		private sealed class SocketWrp : ItemComposite
		{
			public SocketWrp(OpsSlotSocket slotSocket)
			{
				Text = slotSocket.TitleName;
				Image = slotSocket.Image;
			}
		}

		private sealed class GroupWrp : ItemComposite
		{
			public GroupWrp(string text)
			{
				Text = text;
			}
		}

		private SaveFormPosition _saveFormPosition;
		private Button _chooseBtn;
		private Button _cancelBtn;
		private TreeControl _treeControl;
		private System.ComponentModel.IContainer components;

		public OpsContactGroupDeviceSelectionForm()
		{
			InitializeComponent();
		}

		public IBusDevice SelectedDevice { get; private set; }

		/// <summary>
		/// Fills the tree: each served loop with the devices on it in their order, then the boxes.
		/// </summary>
		public void SetData(List<OpsSlotSocket> sockets, List<OpsBox> boxes)
		{
			// Clearing first keeps a second SetData call from adding its roots after the earlier
			// ones.
			_treeControl.ClearTree();
			foreach (OpsSlotSocket socket in sockets)
			{
				var socketWrp = new SocketWrp(socket);
				foreach (OpsDevice device in socket.GetSlaveDevicesByNumberDeep())
				{
					// Null entries in the loop's device list are skipped and get no node.
					if (device != null)
						socketWrp.Children.Add(new OpsObjectWrapper(device));
				}
				_treeControl.AddRoot(socketWrp);
			}

			var boxesWrp = new GroupWrp("Коробки");
			foreach (OpsBox box in boxes)
				boxesWrp.Children.Add(new OpsObjectWrapper(box));
			_treeControl.AddRoot(boxesWrp);

			_treeControl.ExpandAll();
		}

		private void _treeControl_SelectedItemChanged(object sender, System.EventArgs e)
		{
			var selectedItem = _treeControl.SelectedItem as OpsObjectWrapper;
			// A wrapper whose Device is null also leaves SelectedDevice null and Choose disabled.
			SelectedDevice = selectedItem != null ? selectedItem.Device : null;
			_chooseBtn.Enabled = SelectedDevice != null;
		}

		private void _chooseBtn_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
		}

		private void _cancelBtn_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._saveFormPosition = new SaveFormPosition(this.components);
			this._chooseBtn = new Button();
			this._cancelBtn = new Button();
			this._treeControl = new TreeControl();
			this.SuspendLayout();
			this._saveFormPosition.OwnerForm = this;
			this._chooseBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this._chooseBtn.Enabled = false;
			this._chooseBtn.Location = new Point(361, 360);
			this._chooseBtn.Name = "_chooseBtn";
			this._chooseBtn.Size = new Size(75, 23);
			this._chooseBtn.TabIndex = 1;
			this._chooseBtn.Text = "Выбрать";
			this._chooseBtn.UseVisualStyleBackColor = true;
			this._chooseBtn.Click += new System.EventHandler(this._chooseBtn_Click);
			this._cancelBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this._cancelBtn.Location = new Point(442, 360);
			this._cancelBtn.Name = "_cancelBtn";
			this._cancelBtn.Size = new Size(75, 23);
			this._cancelBtn.TabIndex = 2;
			this._cancelBtn.Text = "Отмена";
			this._cancelBtn.UseVisualStyleBackColor = true;
			this._cancelBtn.Click += new System.EventHandler(this._cancelBtn_Click);
			this._treeControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this._treeControl.Location = new Point(1, 1);
			this._treeControl.Name = "_treeControl";
			this._treeControl.ShowImages = true;
			this._treeControl.Size = new Size(516, 353);
			this._treeControl.TabIndex = 0;
			this._treeControl.SelectedItemChanged += new System.EventHandler(this._treeControl_SelectedItemChanged);
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(520, 388);
			this.Controls.Add(this._chooseBtn);
			this.Controls.Add(this._cancelBtn);
			this.Controls.Add(this._treeControl);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OpsContactGroupDeviceSelectionForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Выбор подключаемого устройства";
			this.ResumeLayout(false);
		}
	}
}
