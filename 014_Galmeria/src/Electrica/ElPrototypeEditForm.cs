/*
 * Lets the user browse and edit room prototype records. SetData puts a RoomRecordMaster in a tree
 * on the left, and a property grid on the right edits the record selected in that tree. File and
 * record actions (new, open, save, add, delete) go straight to the ElRoomPrototypeSrv passed to
 * the constructor. The current selection lives in _selectedPrototype, which enables delete and
 * choose and is exposed through SelectedPrototype.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Galmeria.Studio.Tree;

namespace Galmeria.Electrica
{
	internal class ElPrototypeEditForm : Form
	{
		private ElRoomPrototypeSrv _service;

		/// <summary>
		/// Null whenever the selected tree node is not a prototype record. Only the tree selection
		/// handler sets it.
		/// </summary>
		private ElRoomPrototypeRecord _selectedPrototype;

		private System.ComponentModel.IContainer components;
		private Galmeria.Studio.Forms.TreeControl _treeControl;
		private SplitContainer splitContainer1;
		private ToolStrip _newBtn;
		private ToolStripButton _addToolStripButton;
		private ToolStripButton _deleteToolStripButton;
		private Galmeria.Studio.Forms.PropertyGridControl _propertyGridControl;
		private Button _closeBtn;
		private ToolStripButton toolStripButton1;
		private ToolStripButton toolStripButton2;
		private ToolStripButton _saveToolStripButton;
		private ToolStripSeparator toolStripSeparator1;
		private Button _chooseButton;
		private Galmeria.Studio.Forms.SaveFormPosition _saveFormPosition;

		internal ElRoomPrototypeRecord SelectedPrototype { get { return _selectedPrototype; } }

		public ElPrototypeEditForm(ElRoomPrototypeSrv service)
		{
			InitializeComponent();
			_service = service;
			_selectedPrototype = null;
			// Nothing is selected yet, so the actions that need a record start disabled.
			_deleteToolStripButton.Enabled = false;
			_chooseButton.Enabled = false;
		}

		private void _addToolStripButton_Click(object sender, EventArgs e)
		{
			_service.AddNewRecord();
		}

		private void _treeControl_SelectedItemChanged(object sender, EventArgs e)
		{
			// The 'as' cast gives null for nodes that are not prototype records, such as the root
			// master, and that disables delete and choose.
			_selectedPrototype = _treeControl.SelectedItem as ElRoomPrototypeRecord;

			if (_selectedPrototype == null)
			{
				_deleteToolStripButton.Enabled = false;
				_chooseButton.Enabled = false;
			}
			else
			{
				_deleteToolStripButton.Enabled = true;
				_chooseButton.Enabled = true;
			}

			_propertyGridControl.SelectObject(_selectedPrototype);
		}

		private void _deleteToolStripButton_Click(object sender, EventArgs e)
		{
			if (_selectedPrototype != null)
			{
				_service.DeletePrototype(_selectedPrototype);
			}
		}

		internal void SetData(RoomRecordMaster roomRecordMaster)
		{
			// The tree is cleared before adding, so only the newly loaded master appears as root.
			_treeControl.ClearTree();
			_treeControl.AddRoot(roomRecordMaster);
			_treeControl.ExpandLevel(1);
		}

		private void _saveBtn_Click(object sender, EventArgs e)
		{
			_service.SaveRecords();
		}

		private void _closeBtn_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void toolStripButton1_Click(object sender, EventArgs e)
		{
			RoomRecordMaster roomRecordMaster = _service.CreateNewPrototypeFile();
			// Null from the service means no file was created, and the current tree stays as it
			// was.
			if (roomRecordMaster != null)
			{
				SetData(roomRecordMaster);
			}
		}

		private void toolStripButton2_Click(object sender, EventArgs e)
		{
			RoomRecordMaster roomRecordMaster = _service.OpenPrototypeFile();
			if (roomRecordMaster != null)
			{
				SetData(roomRecordMaster);
			}
		}

		private void _saveToolStripButton_Click(object sender, EventArgs e)
		{
			_service.SaveRecords();
		}

		private void _chooseButton_Click(object sender, EventArgs e)
		{
			// Yes, not the Cancel that the close button returns, tells the caller a prototype was
			// chosen. The button is enabled only when there is a selection.
			DialogResult = System.Windows.Forms.DialogResult.Yes;
			Close();
		}

		/// <summary>
		/// InitializeComponent hides the button, so callers set this to true when the form is used
		/// for picking.
		/// </summary>
		public bool ChooseBtnVisible { set { _chooseButton.Visible = value; } }

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The toolstrip and tree sit in the left split panel and the property grid in the right.
		/// _closeBtn is the CancelButton, so Escape closes the form with Cancel.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ElPrototypeEditForm));
			_treeControl = new Galmeria.Studio.Forms.TreeControl();
			splitContainer1 = new SplitContainer();
			_newBtn = new ToolStrip();
			toolStripButton1 = new ToolStripButton();
			toolStripButton2 = new ToolStripButton();
			_saveToolStripButton = new ToolStripButton();
			toolStripSeparator1 = new ToolStripSeparator();
			_addToolStripButton = new ToolStripButton();
			_deleteToolStripButton = new ToolStripButton();
			_propertyGridControl = new Galmeria.Studio.Forms.PropertyGridControl();
			_closeBtn = new Button();
			_chooseButton = new Button();
			_saveFormPosition = new Galmeria.Studio.Forms.SaveFormPosition(components);
			((System.ComponentModel.ISupportInitialize)splitContainer1).BeginInit();
			splitContainer1.Panel1.SuspendLayout();
			splitContainer1.Panel2.SuspendLayout();
			splitContainer1.SuspendLayout();
			_newBtn.SuspendLayout();
			SuspendLayout();
			// 
			// _treeControl
			// 
			_treeControl.AllowDragAndDrop = false;
			_treeControl.CheckBoxes = false;
			_treeControl.Dock = DockStyle.Fill;
			_treeControl.EditTextOnF2 = false;
			_treeControl.ExpandFilter = null;
			_treeControl.IsReadOnly = false;
			_treeControl.ItemSorter = null;
			_treeControl.Location = new System.Drawing.Point(0, 25);
			_treeControl.Name = "_treeControl";
			_treeControl.PropertyGrid = null;
			_treeControl.SelectedItem = null;
			_treeControl.SelectionMode = Galmeria.Studio.Forms.SelectionModeEnum.Single;
			_treeControl.ShowColapseChildrenButton = false;
			_treeControl.ShowImages = true;
			_treeControl.ShowItemImage = false;
			_treeControl.ShowNodeToolTips = true;
			_treeControl.Size = new System.Drawing.Size(370, 412);
			_treeControl.Sorting = Galmeria.Studio.WPF.TreeControl.SortOrder.None;
			_treeControl.SortTable = null;
			_treeControl.TabIndex = 0;
			_treeControl.VisibilityFilter = null;
			_treeControl.SelectedItemChanged += new EventHandler(_treeControl_SelectedItemChanged);
			// 
			// splitContainer1
			// 
			splitContainer1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			splitContainer1.Location = new System.Drawing.Point(3, 2);
			splitContainer1.Name = "splitContainer1";
			splitContainer1.Panel1.Controls.Add(_treeControl);
			splitContainer1.Panel1.Controls.Add(_newBtn);
			splitContainer1.Panel2.Controls.Add(_propertyGridControl);
			splitContainer1.Size = new System.Drawing.Size(716, 437);
			splitContainer1.SplitterDistance = 370;
			splitContainer1.TabIndex = 1;
			// 
			// _newBtn
			// 
			_newBtn.ImeMode = ImeMode.On;
			_newBtn.Items.AddRange(new ToolStripItem[] { toolStripButton1, toolStripButton2, _saveToolStripButton, toolStripSeparator1, _addToolStripButton, _deleteToolStripButton });
			_newBtn.Location = new System.Drawing.Point(0, 0);
			_newBtn.Name = "_newBtn";
			_newBtn.Size = new System.Drawing.Size(370, 25);
			_newBtn.TabIndex = 1;
			// 
			// toolStripButton1
			// 
			toolStripButton1.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButton1.Image = Galmeria.ObjectLib.WireCommon.Properties.Resources.NewDocumentHS;
			toolStripButton1.Name = "toolStripButton1";
			toolStripButton1.Size = new System.Drawing.Size(23, 22);
			toolStripButton1.Text = "Создать файл";
			toolStripButton1.Click += new EventHandler(toolStripButton1_Click);
			// 
			// toolStripButton2
			// 
			toolStripButton2.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButton2.Image = (System.Drawing.Image)resources.GetObject("toolStripButton2.Image");
			toolStripButton2.Name = "toolStripButton2";
			toolStripButton2.Size = new System.Drawing.Size(23, 22);
			toolStripButton2.Text = "Открыть файл";
			toolStripButton2.Click += new EventHandler(toolStripButton2_Click);
			// 
			// _saveToolStripButton
			// 
			_saveToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			_saveToolStripButton.Image = Galmeria.ObjectLib.WireCommon.Properties.Resources.save;
			_saveToolStripButton.Name = "_saveToolStripButton";
			_saveToolStripButton.Size = new System.Drawing.Size(23, 22);
			_saveToolStripButton.Text = "Сохранить файл";
			_saveToolStripButton.Click += new EventHandler(_saveToolStripButton_Click);
			// 
			// toolStripSeparator1
			// 
			toolStripSeparator1.Name = "toolStripSeparator1";
			toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// _addToolStripButton
			// 
			_addToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			_addToolStripButton.Image = Galmeria.ObjectLib.WireCommon.Properties.Resources.Add;
			_addToolStripButton.Name = "_addToolStripButton";
			_addToolStripButton.Size = new System.Drawing.Size(23, 22);
			_addToolStripButton.Text = "Добавить прототип помещения";
			_addToolStripButton.Click += new EventHandler(_addToolStripButton_Click);
			// 
			// _deleteToolStripButton
			// 
			_deleteToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			_deleteToolStripButton.Image = Galmeria.ObjectLib.WireCommon.Properties.Resources.Erase;
			_deleteToolStripButton.Name = "_deleteToolStripButton";
			_deleteToolStripButton.Size = new System.Drawing.Size(23, 22);
			_deleteToolStripButton.Text = "Удалить прототип помещения";
			_deleteToolStripButton.Click += new EventHandler(_deleteToolStripButton_Click);
			// 
			// _propertyGridControl
			// 
			_propertyGridControl.Dock = DockStyle.Fill;
			_propertyGridControl.HelpVisible = true;
			_propertyGridControl.IsReadOnly = false;
			_propertyGridControl.Location = new System.Drawing.Point(0, 0);
			_propertyGridControl.Name = "_propertyGridControl";
			_propertyGridControl.SelectedObject = null;
			_propertyGridControl.SelectedObjects = new object[0];
			_propertyGridControl.ShowToolStrip = false;
			_propertyGridControl.Size = new System.Drawing.Size(342, 437);
			_propertyGridControl.TabIndex = 0;
			// 
			// _closeBtn
			// 
			_closeBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			_closeBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			_closeBtn.Location = new System.Drawing.Point(644, 445);
			_closeBtn.Name = "_closeBtn";
			_closeBtn.Size = new System.Drawing.Size(75, 23);
			_closeBtn.TabIndex = 2;
			_closeBtn.Text = "Закрыть";
			_closeBtn.UseVisualStyleBackColor = true;
			_closeBtn.Click += new EventHandler(_closeBtn_Click);
			// 
			// _chooseButton
			// 
			_chooseButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			_chooseButton.Enabled = false;
			_chooseButton.Location = new System.Drawing.Point(563, 445);
			_chooseButton.Name = "_chooseButton";
			_chooseButton.Size = new System.Drawing.Size(75, 23);
			_chooseButton.TabIndex = 3;
			_chooseButton.Text = "Выбрать";
			_chooseButton.UseVisualStyleBackColor = true;
			_chooseButton.Visible = false;
			_chooseButton.Click += new EventHandler(_chooseButton_Click);
			// 
			// _saveFormPosition
			// 
			_saveFormPosition.OwnerForm = this;
			// 
			// ElPrototypeEditForm
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = _closeBtn;
			ClientSize = new System.Drawing.Size(721, 473);
			Controls.Add(_chooseButton);
			Controls.Add(_closeBtn);
			Controls.Add(splitContainer1);
			Name = "ElPrototypeEditForm";
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Прототипы помещений";
			splitContainer1.Panel1.ResumeLayout(false);
			splitContainer1.Panel1.PerformLayout();
			splitContainer1.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)splitContainer1).EndInit();
			splitContainer1.ResumeLayout(false);
			_newBtn.ResumeLayout(false);
			_newBtn.PerformLayout();
			ResumeLayout(false);
		}
	}
}
