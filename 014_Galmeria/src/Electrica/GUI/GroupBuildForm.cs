/*
 * Shows a dialog where the user picks a device from a combo box, sees it with its nested fider
 * objects as a tree, and chooses an action. Each action button only records a Results value and
 * closes the form. The caller then reads DlgResult, SelectedTreeObj, SelectedShellId and
 * DeleteGroupBeforeBuild and does the work itself. SetData fills the combo box before the form is
 * shown. Choosing a device rebuilds the tree, and choosing a tree node enables the per-trace
 * buttons only for CaeFider nodes.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.SCS;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Tree;
using DialogResult = System.Windows.Forms.DialogResult;

#endregion

namespace Galmeria.Electrica.GUI
{
	internal class GroupBuildForm : Form
	{
		#region Results enum

		/// <summary>
		/// Set by the button handlers just before Close; NONE means the dialog was closed without
		/// picking an action.
		/// </summary>
		public enum Results
		{
			NONE,
			SELECT_DEVICE,
			BUILD_TRACE,
			REMOVE_TRACE,
			REMOVE_ALL,
			AUTO_BUILD_TRACE,
			AUTO_BUILD_BOARD
		}

		#endregion

		#region Fields

		/// <summary>
		/// NONE is the first member, so this starts as NONE and stays so if the window is closed
		/// from its title bar.
		/// </summary>
		private Results _dlgRes;

		#endregion

		#region Constructors

		public GroupBuildForm()
		{
			InitializeComponent();
		}

		#endregion

		#region Members

		/// <summary>
		/// When this changes the combo selection, _deviceList_SelectedIndexChanged rebuilds the
		/// tree for obj.
		/// </summary>
		internal void SelectDevice(AcadObject obj)
		{
			_deviceList.SelectedItem = obj;
		}

		#endregion

		#region Properties

		public Results DlgResult
		{
			get { return _dlgRes; }
			set { _dlgRes = value; }
		}

		#endregion

		#region GUI-Methods

		private void selectDev_Click(object sender, EventArgs e)
		{
			_dlgRes = Results.SELECT_DEVICE;
			Close();
		}

		#endregion

		#region Nested Types

		/// <summary>
		/// The constructor builds the whole subtree recursively; it stops at objects that implement
		/// neither interface checked below.
		/// </summary>
		private class TreeObjWrp : ItemComposite
		{
			#region Constructors

			public TreeObjWrp(AcadObject obj)
			{
				RealObject = obj;
				Image = obj.Image;

				Text = obj.TitleName;
				// Nested ICaeSubFiderObjects children win, and Fiders are used only when there are
				// none. The return keeps an object that is also an IFidersShell from getting a
				// second set of children.
				if (RealObject is ICaeSubFiderObjects)
				{
					var objs = obj.GetChildren<AcadObject>(typeof(ICaeSubFiderObjects));
					if (objs.Count > 0)
					{
						foreach (var acadObject in objs)
							Children.Add(new TreeObjWrp(acadObject));
					}
					else
					{
						foreach (var fider in (RealObject as ICaeSubFiderObjects).Fiders)
							Children.Add(new TreeObjWrp(fider));
					}
					return;
				}

				if (RealObject is IFidersShell)
				{
					var fiders = ScsWireCommonModule.ShellBusBuilder.GetOutputFiders(RealObject as IPortMaster);
					foreach (var fider in fiders)
					{
						Children.Add(new TreeObjWrp(fider));
					}

				}
			}


			#endregion

			#region Properties

			public AcadObject RealObject { get; set; }

			#endregion
		}

		#endregion

	    #region Members

		/// <summary>
		/// With an empty list, every action button and the checkbox are disabled, and the combo box
		/// is left empty. Otherwise the device whose AcId equals selectedDevice is selected.
		/// Example: with three devices and no match, the first one is selected.
		/// </summary>
		internal void SetData(List<AcadObject> deviceList, GlobalId selectedDevice)
		{
			if (deviceList.Count == 0)
			{
				_buildTrace.Enabled = false;
				_autoBuildBtn.Enabled = false;
				_deleteAll.Enabled = false;
				_deleteTrace.Enabled = false;
				_selectDev.Enabled = false;
				_deleteGroupCB.Enabled = false;
				return;
			}
			// Items are appended, not replaced, so a second call would list the devices twice.
			_deviceList.Items.AddRange(deviceList.ToArray());

			bool deviceFound = false;
			foreach (AcadObject acadObject in deviceList)
			{
				if (acadObject.AcId == selectedDevice)
				{
					deviceFound = true;
					_deviceList.SelectedItem = acadObject;
					break;
				}
			}

			if (!deviceFound && _deviceList.Items.Count != 0)
			{
				_deviceList.SelectedItem = _deviceList.Items[0];
			}
		}

		#endregion

		private void _closeBtn_Click(object sender, EventArgs e)
		{
			_dlgRes = Results.NONE;
			Close();
        }

		private void _buildTrace_Click(object sender, EventArgs e)
		{
			DlgResult = Results.BUILD_TRACE;
			Close();
		}

		/// <summary>
		/// Clears and rebuilds the tree on each change, selects the root, and stores its AcId in
		/// SelectedShellId.
		/// </summary>
		private void _deviceList_SelectedIndexChanged(object sender, EventArgs e)
		{
			var comboBox = sender as ComboBox;
            
			if (comboBox == null) return;
			var device = comboBox.SelectedItem as AcadObject;
			if (device != null)
			{
				_treeControl.ClearTree();
				var shellObj = new TreeObjWrp(device);

				_treeControl.AddRoot(shellObj);
				_treeControl.ExpandAll();
                _treeControl.SelectedItem = shellObj;

				SelectedShellId = device.AcId;
			}

		}

		private void _treeControl_SelectedItemChanged(object sender, EventArgs e)
		{
			// Both buttons are reset first, so a null or non-fider selection leaves them disabled.
			_buildTrace.Enabled = false;
			_deleteTrace.Enabled = false;

			var wrp = _treeControl.SelectedItem as TreeObjWrp;
			if ((wrp != null) && (wrp.RealObject is CaeFider))
			{
				_buildTrace.Enabled = true;
				_deleteTrace.Enabled = true;
			}
		}

		public AcadObject SelectedTreeObj
		{
			get
			{
				var selectedItem = _treeControl.SelectedItem as TreeObjWrp;
				// Null when nothing is selected, so callers must check it before a REMOVE_TRACE or
				// BUILD_TRACE action.
				return selectedItem == null ? null : selectedItem.RealObject;
			}
		}

		/// <summary>
		/// Comes from the combo box device, not the tree node, and is left unset when SetData gets
		/// an empty list.
		/// </summary>
		internal GlobalId SelectedShellId { get; private set; }

        private void _deleteTrace_Click(object sender, EventArgs e)
        {
	        DlgResult = Results.REMOVE_TRACE;
            Close();
        }

        private void _autoBuildBtn_Click(object sender, EventArgs e)
        {
            DlgResult = Results.AUTO_BUILD_TRACE;
            Close();
        }

        private void _autoBuildBoardBtn_Click(object sender, EventArgs e)
        {
            DlgResult = Results.AUTO_BUILD_BOARD;
            Close();  
        }


        private void _deleteAll_Click(object sender, EventArgs e)
        {
            DlgResult = Results.REMOVE_ALL;
            Close();
        }

        public bool DeleteGroupBeforeBuild
        {
            get { return _deleteGroupCB.Checked; }
        }

		#region Windows Form Designer generated code

		private IContainer components;
		private Button _selectDev;
		private Button _closeBtn;
		private Button _buildTrace;
		private ComboBox _deviceList;
		private Button _deleteTrace;
		private Button _autoBuildBtn;
		private Button _deleteAll;
		private CheckBox _deleteGroupCB;
		private TreeControl _treeControl;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(GroupBuildForm));
			_selectDev = new Button();
			_closeBtn = new Button();
			_buildTrace = new Button();
			_deviceList = new ComboBox();
			_deleteGroupCB = new CheckBox();
			_deleteAll = new Button();
			_autoBuildBtn = new Button();
			_deleteTrace = new Button();
			_treeControl = new TreeControl();
			SuspendLayout();
			// 
			// _selectDev
			// 
			_selectDev.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			_selectDev.Location = new Point(306, 6);
			_selectDev.Name = "_selectDev";
			_selectDev.Size = new Size(95, 21);
			_selectDev.TabIndex = 1;
			_selectDev.Text = "...";
			_selectDev.UseVisualStyleBackColor = true;
			_selectDev.Click += new EventHandler(selectDev_Click);
			// 
			// _closeBtn
			// 
			_closeBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			_closeBtn.DialogResult = DialogResult.Cancel;
			_closeBtn.Location = new Point(306, 260);
			_closeBtn.Name = "_closeBtn";
			_closeBtn.Size = new Size(95, 23);
			_closeBtn.TabIndex = 9;
			_closeBtn.Text = "Закрыть";
			_closeBtn.UseVisualStyleBackColor = true;
			_closeBtn.Click += new EventHandler(_closeBtn_Click);
			// 
			// _buildTrace
			// 
			_buildTrace.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			_buildTrace.Enabled = false;
			_buildTrace.Location = new Point(104, 231);
			_buildTrace.Name = "_buildTrace";
			_buildTrace.Size = new Size(95, 23);
			_buildTrace.TabIndex = 6;
			_buildTrace.Text = "Проложить";
			_buildTrace.UseVisualStyleBackColor = true;
			_buildTrace.Click += new EventHandler(_buildTrace_Click);
			// 
			// _deviceList
			// 
			_deviceList.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			_deviceList.DropDownStyle = ComboBoxStyle.DropDownList;
			_deviceList.Location = new Point(3, 6);
			_deviceList.Name = "_deviceList";
			_deviceList.Size = new Size(297, 21);
			_deviceList.TabIndex = 0;
			_deviceList.SelectedIndexChanged += new EventHandler(_deviceList_SelectedIndexChanged);
			// 
			// _deleteGroupCB
			// 
			_deleteGroupCB.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			_deleteGroupCB.AutoSize = true;
			_deleteGroupCB.Location = new Point(12, 208);
			_deleteGroupCB.Name = "_deleteGroupCB";
			_deleteGroupCB.Size = new Size(354, 17);
			_deleteGroupCB.TabIndex = 4;
			_deleteGroupCB.Text = "Удалить существующие кабели из трасс перед авт. прокладкой";
			_deleteGroupCB.UseVisualStyleBackColor = true;
			// 
			// _deleteAll
			// 
			_deleteAll.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			_deleteAll.Location = new Point(306, 231);
			_deleteAll.Name = "_deleteAll";
			_deleteAll.Size = new Size(95, 23);
			_deleteAll.TabIndex = 8;
			_deleteAll.Text = "Убрать всё";
			_deleteAll.UseVisualStyleBackColor = true;
			_deleteAll.Click += new EventHandler(_deleteAll_Click);
			// 
			// _autoBuildBtn
			// 
			_autoBuildBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			_autoBuildBtn.Location = new Point(3, 231);
			_autoBuildBtn.Name = "_autoBuildBtn";
			_autoBuildBtn.Size = new Size(95, 23);
			_autoBuildBtn.TabIndex = 5;
			_autoBuildBtn.Text = "Проложить авт.";
			_autoBuildBtn.UseVisualStyleBackColor = true;
			_autoBuildBtn.Click += new EventHandler(_autoBuildBtn_Click);
			// 
			// _deleteTrace
			// 
			_deleteTrace.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			_deleteTrace.Location = new Point(205, 231);
			_deleteTrace.Name = "_deleteTrace";
			_deleteTrace.Size = new Size(95, 23);
			_deleteTrace.TabIndex = 7;
			_deleteTrace.Text = "Убрать";
			_deleteTrace.UseVisualStyleBackColor = true;
			_deleteTrace.Click += new EventHandler(_deleteTrace_Click);
			// 
			// _treeControl
			// 
			_treeControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			_treeControl.EditTextOnF2 = false;
			_treeControl.ExpandFilter = null;
			_treeControl.VisibilityFilter = null;
			_treeControl.ItemSorter = null;
			_treeControl.Location = new Point(3, 33);
			_treeControl.Name = "_treeControl";
			_treeControl.PropertyGrid = null;
			_treeControl.SelectedItem = null;
			_treeControl.SelectionMode = SelectionModeEnum.Single;
			_treeControl.ShowColapseChildrenButton = false;
			_treeControl.ShowImages = true;
			_treeControl.ShowNodeToolTips = true;
			_treeControl.Size = new Size(398, 169);
			_treeControl.Sorting = Galmeria.Studio.WPF.TreeControl.SortOrder.None;
			_treeControl.TabIndex = 3;
			_treeControl.SelectedItemChanged += new EventHandler(_treeControl_SelectedItemChanged);
			// 
			// GroupBuildForm
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(406, 294);
			Controls.Add(_treeControl);
			Controls.Add(_deleteGroupCB);
			Controls.Add(_deleteAll);
			Controls.Add(_closeBtn);
			Controls.Add(_autoBuildBtn);
			Controls.Add(_selectDev);
			Controls.Add(_deleteTrace);
			Controls.Add(_deviceList);
			Controls.Add(_buildTrace);
			FormBorderStyle = FormBorderStyle.FixedSingle;
			MaximizeBox = false;
			MinimizeBox = false;
			MinimumSize = new Size(412, 322);
			Name = "GroupBuildForm";
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			Text = "Прокладка кабелей/проводов";
			ResumeLayout(false);
			PerformLayout();
		}

		#endregion
	}
}
