/*
 * A dialog for choosing an object in a tree, seeing the slaves linked to it and picking an action.
 * The add, remove, close and tree select buttons do no work here: each stores a Results value and
 * closes the form, and the caller then reads DlgResult and SelectedItem. Only remove-all acts at
 * once, through the IMasterDeviceConnecting instance, and the form stays open. Both SetRoot and a
 * tree selection set _selectedItem and then call UpdateView, which refills the list and turns the
 * buttons on or off.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Studio.Kit.FormsToWpf;
using Button = System.Windows.Forms.Button;

namespace Galmeria.CAE
{
    public class ObjectConnectingForm : Form
    {
        private System.ComponentModel.IContainer components;
        private Button _addBtn;
        private Button _removeBtn;
        private Button _removeAllBtn;
        private TextBox _countReference;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button closeBtn;
        private GroupBox groupBox3;
        private TreeObjStructureControl _treeAndComboBoxControl;
        private SplitContainer splitContainer1;
        private ListBox _listBox;
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel2;
        private IMasterDeviceConnecting _masterDeviceConnecting;
        private Acad.AcadNet _acadNet;
        /// <summary>
        /// Starts as Nothing, so closing the window any other way reports no action.
        /// </summary>
        private Results _dlgResult = Results.Nothing;
        /// <summary>
        /// Shared by SetRoot, the tree handler and UpdateView; when it is null, all three action
        /// buttons are disabled.
        /// </summary>
        private Acad.AcadMasterSlaveObject _selectedItem;


        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            _addBtn = new Button();
            _removeBtn = new Button();
            _removeAllBtn = new Button();
            _countReference = new TextBox();
            groupBox2 = new System.Windows.Forms.GroupBox();
            tableLayoutPanel2 = new TableLayoutPanel();
            _listBox = new ListBox();
            tableLayoutPanel1 = new TableLayoutPanel();
            closeBtn = new System.Windows.Forms.Button();
            groupBox3 = new GroupBox();
            _treeAndComboBoxControl = new TreeObjStructureControl();
            splitContainer1 = new SplitContainer();
            groupBox2.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            groupBox3.SuspendLayout();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _addBtn
            // 
            _addBtn.Dock = DockStyle.Fill;
            _addBtn.Location = new Point(3, 3);
            _addBtn.Name = "_addBtn";
            _addBtn.Size = new Size(186, 23);
            _addBtn.TabIndex = 1;
            _addBtn.Text = "Подключить";
            _addBtn.UseVisualStyleBackColor = true;
            _addBtn.Click += new EventHandler(_addBtn_Click);
            // 
            // _removeBtn
            // 
            _removeBtn.Dock = DockStyle.Fill;
            _removeBtn.Location = new Point(3, 32);
            _removeBtn.Name = "_removeBtn";
            _removeBtn.Size = new Size(186, 23);
            _removeBtn.TabIndex = 2;
            _removeBtn.Text = "Отключить";
            _removeBtn.UseVisualStyleBackColor = true;
            _removeBtn.Click += new EventHandler(_removeBtn_Click);
            // 
            // _removeAllBtn
            // 
            _removeAllBtn.Dock = DockStyle.Fill;
            _removeAllBtn.Location = new Point(3, 61);
            _removeAllBtn.Name = "_removeAllBtn";
            _removeAllBtn.Size = new Size(186, 23);
            _removeAllBtn.TabIndex = 3;
            _removeAllBtn.Text = "Отключить всё";
            _removeAllBtn.UseVisualStyleBackColor = true;
            _removeAllBtn.Click += new EventHandler(_removeAllBtn_Click);
            // 
            // _countReference
            // 
            _countReference.Dock = DockStyle.Fill;
            _countReference.Location = new Point(3, 90);
            _countReference.Name = "_countReference";
            _countReference.ReadOnly = true;
            _countReference.Size = new Size(186, 20);
            _countReference.TabIndex = 90;
            _countReference.TabStop = false;
            // 
            // groupBox2
            // 
            groupBox2.BackColor = SystemColors.Control;
            groupBox2.Controls.Add(tableLayoutPanel2);
            groupBox2.Dock = DockStyle.Fill;
            groupBox2.Location = new Point(0, 0);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new Size(204, 308);
            groupBox2.TabIndex = 6;
            groupBox2.TabStop = false;
            groupBox2.Text = "Действия";
            // 
            // tableLayoutPanel2
            // 
            tableLayoutPanel2.ColumnCount = 1;
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel2.Controls.Add(_listBox, 0, 0);
            tableLayoutPanel2.Controls.Add(tableLayoutPanel1, 0, 1);
            tableLayoutPanel2.Dock = DockStyle.Fill;
            tableLayoutPanel2.Location = new Point(3, 16);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            tableLayoutPanel2.RowCount = 2;
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel2.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 124F));
            tableLayoutPanel2.Size = new Size(198, 289);
            tableLayoutPanel2.TabIndex = 92;
            // 
            // _listBox
            // 
            _listBox.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
                        | AnchorStyles.Right));
            _listBox.FormattingEnabled = true;
            _listBox.Location = new Point(3, 3);
            _listBox.Name = "_listBox";
            _listBox.Size = new Size(192, 147);
            _listBox.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 1;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Controls.Add(_addBtn, 0, 0);
            tableLayoutPanel1.Controls.Add(_removeBtn, 0, 1);
            tableLayoutPanel1.Controls.Add(_countReference, 0, 3);
            tableLayoutPanel1.Controls.Add(_removeAllBtn, 0, 2);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new Point(3, 168);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 4;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            tableLayoutPanel1.Size = new Size(192, 118);
            tableLayoutPanel1.TabIndex = 91;
            // 
            // closeBtn
            // 
            closeBtn.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            closeBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            closeBtn.Location = new Point(356, 316);
            closeBtn.Name = "closeBtn";
            closeBtn.Size = new Size(96, 23);
            closeBtn.TabIndex = 0;
            closeBtn.Text = "Закрыть";
            closeBtn.UseVisualStyleBackColor = true;
            closeBtn.Click += new EventHandler(closeBtn_Click);
            // 
            // groupBox3
            // 
            groupBox3.Controls.Add(_treeAndComboBoxControl);
            groupBox3.Dock = DockStyle.Fill;
            groupBox3.Location = new Point(0, 0);
            groupBox3.Name = "groupBox3";
            groupBox3.Size = new Size(248, 308);
            groupBox3.TabIndex = 0;
            groupBox3.TabStop = false;
            groupBox3.Text = "Объекты";
            // 
            // _treeAndComboBoxControl
            // 
            _treeAndComboBoxControl.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            _treeAndComboBoxControl.Location = new Point(3, 16);
            _treeAndComboBoxControl.Name = "_treeAndComboBoxControl";
            _treeAndComboBoxControl.SelectedObject = null;
            _treeAndComboBoxControl.Size = new System.Drawing.Size(242, 286);
            _treeAndComboBoxControl.TabIndex = 0;
            // 
            // splitContainer1
            // 
            splitContainer1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            splitContainer1.Location = new Point(2, 2);
            splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            splitContainer1.Panel1.Controls.Add(groupBox3);
            splitContainer1.Panel1MinSize = 248;
            // 
            // splitContainer1.Panel2
            // 
            splitContainer1.Panel2.Controls.Add(groupBox2);
            splitContainer1.Size = new Size(456, 308);
            splitContainer1.SplitterDistance = 248;
            splitContainer1.TabIndex = 9;
            splitContainer1.TabStop = false;
            // 
            // ObjectConnectingForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(464, 345);
            this.Controls.Add(splitContainer1);
            this.Controls.Add(closeBtn);
            MinimumSize = new Size(480, 383);
            this.Name = "ObjectConnectingForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Мастер соединения объектов";
            groupBox2.ResumeLayout(false);
            tableLayoutPanel2.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            groupBox3.ResumeLayout(false);
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel2.ResumeLayout(false);
            splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        public ObjectConnectingForm(IMasterDeviceConnecting masterDeviceConnecting, Acad.AcadNet acadNet)
        {
            _masterDeviceConnecting = masterDeviceConnecting;

            // Must run before the tree control's events are wired below, because
            // InitializeComponent creates that control.
            InitializeComponent();
            _acadNet = acadNet;

            _treeAndComboBoxControl.SelectedItemChanged += new EventHandler(_objectTree_SelectedItemChanged);
            _treeAndComboBoxControl.SetWizard(masterDeviceConnecting);
            _treeAndComboBoxControl.SelectButton.Click += SelectBtn;
        }

        public void SetRoot(AttacherComponent.NodeBase container)
        {
            // With a null container the tree is only expanded; the selection and the list keep
            // their earlier state.
            if (container == null)
            {
                _treeAndComboBoxControl.Tree.ExpandAll();
                return;
            }

            _treeAndComboBoxControl.SetCurrent(container, _acadNet);

            // The "as" cast yields null when RealObj is not a master-slave object, and UpdateView
            // then disables the buttons.
            _selectedItem = container.RealObj as Acad.AcadMasterSlaveObject;

            UpdateView();
        }

        private void _addBtn_Click(object sender, EventArgs e)
        {
            // Nothing is connected here; the caller acts on DlgResult and SelectedItem after the
            // form closes.
            DlgResult = Results.Add;
            Close();
        }

        private void _removeBtn_Click(object sender, EventArgs e)
        {
            DlgResult = Results.Delete;

            Close();
        }

        private void _objectTree_SelectedItemChanged(object sender, EventArgs e)
        {
            Acad.AcadObject acadObject = _treeAndComboBoxControl.SelectedObject;

            // Clearing the tree selection keeps the previously selected item and the current view.
            if (acadObject == null)
            {
                return;
            }

            _selectedItem = acadObject as Acad.AcadMasterSlaveObject;
            UpdateView();
        }

        public Results DlgResult
        {
            get { return _dlgResult; }
            set { _dlgResult = value; }
        }

        public Acad.AcadMasterSlaveObject SelectedItem
        {
            get { return _selectedItem; }
        }

        private void _removeAllBtn_Click(object sender, EventArgs e)
        {
            // Removes the links at once and leaves DlgResult unchanged, so the form stays open and
            // the view refreshes.
            if (SelectedItem != null && SelectedItem is IPort)
            {
                _masterDeviceConnecting.RemoveAll(SelectedItem as IPort);
            }
            UpdateView();
        }

        /// <summary>
        /// The values skip 2; DeleteAll is never assigned anywhere in this form.
        /// </summary>
        public enum Results
        {
            Add = 0,
            Delete = 1,
            DeleteAll = 3,
            SelectWo = 4,
            Nothing=5,
        }

        public void UpdateView()
        {
            // The list is emptied on every call, but when nothing is selected the count box keeps
            // its old text.
            _listBox.Items.Clear();

            if (_selectedItem != null)
            {
                bool isPort = _selectedItem is IPort;
                _addBtn.Enabled = isPort;
                _removeBtn.Enabled = isPort;
                _removeAllBtn.Enabled = isPort;

                if (isPort)
                {
                    string[] items = _masterDeviceConnecting.GetSlavesString(_selectedItem);
                    _listBox.Items.AddRange(items);

                    // The count comes from SlaveList, not from the number of strings added to the
                    // list.
                    _countReference.Text = _selectedItem.SlaveList.Count.ToString();
                }
                else
                {
                    // A selected object that is not a port shows an empty list and a placeholder
                    // count.
                    _countReference.Text = "***";
                }
            }
            else
            {
                _addBtn.Enabled = false;
                _removeBtn.Enabled = false;
                _removeAllBtn.Enabled = false;
            }
        }

        private void closeBtn_Click(object sender, EventArgs e)
        {
            DlgResult = Results.Nothing;
            Close();
        }

        private void SelectBtn(object sender, EventArgs e)
        {
            // Writes the field directly, which has the same effect as setting DlgResult.
            _dlgResult = Results.SelectWo;
            Close();
        }

        public void ClearData()
        {
            _treeAndComboBoxControl.ClearData();
        }

        public TreeObjStructureControl TreeAndComboBoxControl
        {
            get { return _treeAndComboBoxControl; }
        }
    }
}
