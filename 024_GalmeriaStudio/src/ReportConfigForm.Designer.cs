namespace Galmeria.Studio
{
    public partial class ReportConfigForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.toolStripManageColumns = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAdd = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRemove = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUp = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDown = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripComboBoxConfig = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.addToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAddCopy = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRemoveCurrent = new System.Windows.Forms.ToolStripButton();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.propertyGridControl1 = new Galmeria.Studio.Forms.PropertyGridControl();
            this.treeControl = new Galmeria.Studio.Forms.TreeControl();
            this.buttons = new Galmeria.Studio.Forms.Buttons();
            this.toolStripManageColumns.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripManageColumns
            // 
            this.toolStripManageColumns.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAdd,
            this.toolStripButtonRemove,
            this.toolStripButtonUp,
            this.toolStripButtonDown,
            this.toolStripSeparator1});
            this.toolStripManageColumns.Location = new System.Drawing.Point(0, 25);
            this.toolStripManageColumns.Name = "toolStripManageColumns";
            this.toolStripManageColumns.Size = new System.Drawing.Size(597, 25);
            this.toolStripManageColumns.TabIndex = 5;
            this.toolStripManageColumns.Text = "toolStrip1";
            // 
            // toolStripButtonAdd
            // 
            this.toolStripButtonAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAdd.Image = global::Galmeria.Studio.Properties.Resources.Add;
            this.toolStripButtonAdd.Name = "toolStripButtonAdd";
            this.toolStripButtonAdd.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonAdd.Text = "Add";
            this.toolStripButtonAdd.Click += new System.EventHandler(this.toolStripButtonAdd_Click);
            // 
            // toolStripButtonRemove
            // 
            this.toolStripButtonRemove.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRemove.Image = global::Galmeria.Studio.Properties.Resources.Erase;
            this.toolStripButtonRemove.Name = "toolStripButtonRemove";
            this.toolStripButtonRemove.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonRemove.Text = "Удалить";
            this.toolStripButtonRemove.ToolTipText = "Удалить колонку";
            this.toolStripButtonRemove.Click += new System.EventHandler(this.toolStripButtonRemove_Click);
            // 
            // toolStripButtonUp
            // 
            this.toolStripButtonUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUp.Image = global::Galmeria.Studio.Properties.Resources.Up;
            this.toolStripButtonUp.Name = "toolStripButtonUp";
            this.toolStripButtonUp.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonUp.Text = "Вверх";
            this.toolStripButtonUp.ToolTipText = "Переместить Вверх";
            this.toolStripButtonUp.Click += new System.EventHandler(this.toolStripButtonUp_Click);
            // 
            // toolStripButtonDown
            // 
            this.toolStripButtonDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDown.Image = global::Galmeria.Studio.Properties.Resources.Down;
            this.toolStripButtonDown.Name = "toolStripButtonDown";
            this.toolStripButtonDown.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonDown.Text = "Вниз";
            this.toolStripButtonDown.ToolTipText = "Переместить Вниз";
            this.toolStripButtonDown.Click += new System.EventHandler(this.toolStripButtonDown_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripComboBoxConfig,
            this.toolStripSeparator2,
            this.addToolStripButton,
            this.toolStripButtonAddCopy,
            this.toolStripButtonRemoveCurrent});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(597, 25);
            this.toolStrip1.TabIndex = 7;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripComboBoxConfig
            // 
            this.toolStripComboBoxConfig.Name = "toolStripComboBoxConfig";
            this.toolStripComboBoxConfig.Size = new System.Drawing.Size(321, 25);
            this.toolStripComboBoxConfig.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxConfig_SelectedIndexChanged);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // addToolStripButton
            // 
            this.addToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.addToolStripButton.Image = global::Galmeria.Studio.Properties.Resources.Add;
            this.addToolStripButton.Name = "addToolStripButton";
            this.addToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.addToolStripButton.Text = "Add";
            this.addToolStripButton.Click += new System.EventHandler(this.addToolStripButton_Click);
            // 
            // toolStripButtonAddCopy
            // 
            this.toolStripButtonAddCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAddCopy.Image = global::Galmeria.Studio.Properties.Resources.Copy;
            this.toolStripButtonAddCopy.Name = "toolStripButtonAddCopy";
            this.toolStripButtonAddCopy.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonAddCopy.Text = "Новая конфигурация";
            this.toolStripButtonAddCopy.ToolTipText = "Создать копию конфигурации";
            this.toolStripButtonAddCopy.Click += new System.EventHandler(this.toolStripButtonAddCopy_Click);
            // 
            // toolStripButtonRemoveCurrent
            // 
            this.toolStripButtonRemoveCurrent.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRemoveCurrent.Image = global::Galmeria.Studio.Properties.Resources.Delete;
            this.toolStripButtonRemoveCurrent.Name = "toolStripButtonRemoveCurrent";
            this.toolStripButtonRemoveCurrent.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonRemoveCurrent.Text = "Удалить конфигурацию";
            this.toolStripButtonRemoveCurrent.ToolTipText = "Удалить текущую конфигурацию";
            this.toolStripButtonRemoveCurrent.Click += new System.EventHandler(this.toolStripButtonRemoveCurrent_Click);
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(264, 50);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 319);
            this.splitter1.TabIndex = 9;
            this.splitter1.TabStop = false;
            // 
            // propertyGridControl1
            // 
            this.propertyGridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGridControl1.HelpVisible = true;
            this.propertyGridControl1.IsReadOnly = false;
            this.propertyGridControl1.Location = new System.Drawing.Point(267, 50);
            this.propertyGridControl1.Name = "propertyGridControl1";
            this.propertyGridControl1.SelectedObject = null;
            this.propertyGridControl1.SelectedObjects = new object[] {};
            this.propertyGridControl1.ShowToolStrip = true;
            this.propertyGridControl1.Size = new System.Drawing.Size(330, 319);
            this.propertyGridControl1.TabIndex = 10;
            // 
            // treeControl
            // 
            this.treeControl.AllowDragAndDrop = false;
            this.treeControl.CheckBoxes = false;
            this.treeControl.Dock = System.Windows.Forms.DockStyle.Left;
            this.treeControl.EditTextOnF2 = false;
            this.treeControl.ExpandFilter = null;
            this.treeControl.VisibilityFilter = null;
            this.treeControl.IsReadOnly = false;
            this.treeControl.ItemSorter = null;
            this.treeControl.Location = new System.Drawing.Point(0, 50);
            this.treeControl.Name = "treeControl";
            this.treeControl.PropertyGrid = null;
            this.treeControl.SelectedItem = null;
            this.treeControl.SelectionMode = Galmeria.Studio.Forms.SelectionModeEnum.Single;
            this.treeControl.ShowColapseChildrenButton = false;
            this.treeControl.ShowImages = false;
            this.treeControl.ShowItemImage = false;
            this.treeControl.ShowNodeToolTips = true;
            this.treeControl.Size = new System.Drawing.Size(264, 319);
            this.treeControl.Sorting = Galmeria.Studio.WPF.TreeControl.SortOrder.None;
            this.treeControl.SortTable = null;
            this.treeControl.TabIndex = 8;
            this.treeControl.SelectedItemChanged += new System.EventHandler(this.treeControl_SelectedItemChanged);
            // 
            // buttons
            // 
            this.buttons.AskSaveOnFormClose = false;
            this.buttons.ButtonsFlags = Galmeria.Studio.Forms.ButtonsFlags.OK | Galmeria.Studio.Forms.ButtonsFlags.Cancel;
            this.buttons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttons.Location = new System.Drawing.Point(0, 369);
            this.buttons.Name = "buttons";
            this.buttons.Size = new System.Drawing.Size(597, 30);
            this.buttons.TabIndex = 4;
            this.buttons.OK += new System.ComponentModel.CancelEventHandler(this.buttons_OK);
            // 
            // ReportConfigForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(597, 399);
            this.Controls.Add(this.propertyGridControl1);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.treeControl);
            this.Controls.Add(this.toolStripManageColumns);
            this.Controls.Add(this.buttons);
            this.Controls.Add(this.toolStrip1);
            this.Name = "ReportConfigForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Настройки таблицы";
            this.toolStripManageColumns.ResumeLayout(false);
            this.toolStripManageColumns.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
