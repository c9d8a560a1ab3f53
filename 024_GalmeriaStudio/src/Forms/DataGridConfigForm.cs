/*
 * Lets the user edit a data grid's named report configurations, each an item under rootItem whose
 * children are ReportConfigColumn objects. Initialize takes rootItem, the current config and the
 * column catalogue from the grid's ReportData, and fills the add drop-down with one button per
 * catalogue column plus an empty one. UpdateConfigSelector lists rootItem.Children in the combo
 * box; selecting an entry rebuilds the explorer tree around that config. The toolbar handlers then
 * add, remove or reorder columns of currentConfig, or copy or delete whole configs. Initialize
 * must run before the form is shown, because every handler reads currentConfig and rootItem.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Galmeria.Platform.UI;
using Galmeria.Platform;
using Galmeria.Studio.Reflection;
using Galmeria.Studio.WPF.TreeControl;
using Std = Galmeria.Studio.Tree;
using Galmeria.Studio.Tree;
using Galmeria.Kit;
using Galmeria.Utils;

namespace Galmeria.Studio.Forms
{
	public class DataGridConfigForm : Form
	{
		/// <summary>
		/// Supplies rootItem, currentConfig, the column catalogue and CreateConfig.
		/// </summary>
		DataGridObjects _dataGrid;
		public Std.ItemComposite rootItem;
		/// <summary>
		/// Template columns made from the catalogue; the drop-down buttons hold them in Tag and
		/// clicks copy them.
		/// </summary>
		public Std.ItemList<DataGridObjects.ReportConfigColumn> columns = new ItemList<DataGridObjects.ReportConfigColumn>();
		public DataGridObjects.ReportConfig currentConfig;
		
		public DataGridConfigForm()
		{
			InitializeComponent();
			// Moves the column toolbar off the form into the explorer tree's own toolbar panel,
			// since a control can have only one parent.
			explorer.ExplorerTree.ToolBar.TopToolStripPanel.Controls.Add(toolStripManageColumns);
		}

		public void Initialize(DataGridObjects dataGrid)
		{
			_dataGrid = dataGrid;
			rootItem = _dataGrid.ReportData.rootItem;
			currentConfig = _dataGrid.ReportData.currentConfig;

			columns = new ItemList<DataGridObjects.ReportConfigColumn>();
			foreach (var item in _dataGrid.ReportData.ColumnInfoList) {
				var column = new DataGridObjects.ReportConfigColumn(item);
				columns.Add(column);
			}

			ToolStripButton button;
			foreach (var column in columns) {
				button = new ToolStripButton();
				button.Name = column.Name;
				button.Text = column.Text;
				button.ToolTipText = column.Description;
				button.Tag = column;
				button.Click += this.button_Click;
				toolStripDropDownButtonAdd.DropDownItems.Add(button);
			}
			button = new ToolStripButton();
			// This extra entry's Tag is a blank column, so it is added through the same
			// button_Click path as catalogue columns.
			button.Name = button.Text = "Пустая колонка";
			button.ToolTipText = "Пустая колонка";
			{
				var emptyColumn = new DataGridObjects.ReportConfigColumn();
				button.Tag = emptyColumn;
				button.Click += this.button_Click;
				toolStripDropDownButtonAdd.DropDownItems.Add(button);
				// Runs last so the tree is only built once rootItem and currentConfig are set.
				UpdateConfigSelector();
			}
		}
		/// <summary>
		/// Combo index i always maps to rootItem.Children[i], which the selection handler relies
		/// on. Clearing the items drops the selection, so setting SelectedIndex on the current
		/// config raises SelectedIndexChanged and reloads the tree.
		/// </summary>
		void UpdateConfigSelector()
		{
			toolStripComboBoxConfig.Items.Clear();
			int index;
			foreach (Std.Item item in rootItem.Children) {
				index = toolStripComboBoxConfig.Items.Add(item.Text);
				if (item == currentConfig)
					toolStripComboBoxConfig.SelectedIndex = index;
			}
		}

		void button_Click(object sender, EventArgs e)
		{
			var button = sender as ToolStripItem;
			var column = button.Tag as DataGridObjects.ReportConfigColumn;
			// A new column is built from the template, so clicking one entry twice adds two
			// separate objects.
			currentConfig.Children.Add(new DataGridObjects.ReportConfigColumn(column));
		}
		void toolStripComboBoxConfig_SelectedIndexChanged(object sender, EventArgs e)
		{
			currentConfig = rootItem.Children[toolStripComboBoxConfig.SelectedIndex] as DataGridObjects.ReportConfig;
			
			explorer.ExplorerTree.ClearTree();
			explorer.ExplorerTree.AddRoot(currentConfig);
			explorer.ExplorerTree.ExpandAll();
			explorer.ExplorerTree.SelectedItem = currentConfig;
			// Read-only configs can still be viewed, but their column toolbar and delete button
			// are disabled.
			if (currentConfig.ReadOnly) {
				toolStripManageColumns.Enabled = false;
				toolStripButtonRemoveCurrent.Enabled = false;
			} else {
				toolStripManageColumns.Enabled = true;
				toolStripButtonRemoveCurrent.Enabled = true;
			}
		}

		void buttons_OK(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}
		void toolStripButtonAddCopy_Click(object sender, EventArgs e)
		{
			using (var f = new ReportConfigNewForm() ) {
				// The dialog starts with the current config's name, and the new config copies that
				// config's columns.
				f.ConfigName = currentConfig.Text;
				if (f.ShowDialog() != DialogResult.OK)
					return;

				string name = f.ConfigName;
				// Names must be unique under rootItem; the code treats a null result from the name
				// indexer as "not present".
				if (rootItem.Children[name] != null) {
					GalvaRio.Utils.MessageBox.Show(string.Format("Конфигурация \"{0}\" уже существует", name),
					                 "Ошибка", BvMessageBoxButton.OK, BvMessageBoxImage.Error);
					return;
				}
				var config = _dataGrid.ReportData.CreateConfig();
				config.Name = config.Text = name;
				// Assigning Parent is the only step here that places the new config under
				// rootItem, where UpdateConfigSelector finds and selects it.
				config.Parent = rootItem;
				foreach (DataGridObjects.ReportConfigColumn column in currentConfig.Children) {
					config.Children.Add( new DataGridObjects.ReportConfigColumn(column));
				}
				currentConfig = config;
			}
			UpdateConfigSelector();
		}

		void toolStripButtonRemoveCurrent_Click(object sender, EventArgs e)
		{
			// The last configuration cannot be removed.
			if (rootItem.Children.Count <= 1)
				return;
			if( GalvaRio.Utils.MessageBox.Show("Текущая конфигурация будет удалена.\nВы уверены что хотите удалить текущую конфигурацию?", 
			                    "Подтверждение удаления", BvMessageBoxButton.YesNo, BvMessageBoxImage.Warning) != BvDialogResult.Yes)
				return;
			
			currentConfig.Parent = null;
			// Falls back to the first remaining config; with [A, B, C] and B removed, A becomes
			// current.
			currentConfig = rootItem.Children[0] as DataGridObjects.ReportConfig;
			UpdateConfigSelector();
		}

		void toolStripButtonRemove_Click(object sender, EventArgs e)
		{
			Std.IItem currentItem =	explorer.ExplorerTree.SelectedItem;
			if (currentItem == null)	return;
			
			var item = currentItem as DataGridObjects.ReportConfigColumn;
			if (item == null)
				return;
			
			var parentComposite = item.Parent;
			// A config always keeps at least one column.
			if (parentComposite.Children.Count == 1)
				return;

			Std.IItem selectedIitem = null;
			// Keeps the sibling just before the removed item. With [X, Y, Z], removing Y selects
			// X; removing X leaves null, so the new first child, Y, is selected.
			foreach (Std.IItem iitem in parentComposite.Children) {
				if (iitem == item)
					break;
				selectedIitem = iitem;
			}
			item.Parent = null;

			if (selectedIitem == null)
				explorer.ExplorerTree.SelectedItem = parentComposite.Children[0];
			else
				explorer.ExplorerTree.SelectedItem = selectedIitem;

		}

		void toolStripButtonUp_Click(object sender, EventArgs e)
		{
			Std.IItem toolStripMenuItem = explorer.ExplorerTree.SelectedItem;
			if (toolStripMenuItem == null)		return;
			var item = toolStripMenuItem as DataGridObjects.ReportConfigColumn;
			if (item == null)		return;
			// Only columns move, and the first one cannot move up; the last cannot move down.
			if (item.Parent.Children[0] == item)
				return;
			
			explorer.ExplorerTree.MoveUpSelectedItem();
		}

		void toolStripButtonDown_Click(object sender, EventArgs e)
		{
			Std.IItem toolStripMenuItem = explorer.ExplorerTree.SelectedItem;
			if (toolStripMenuItem == null)		return;
			var item = toolStripMenuItem as DataGridObjects.ReportConfigColumn;
			if (item == null)		return;
			
			if (item.Parent.Children[item.Parent.Children.Count - 1] == item)
				return;
			explorer.ExplorerTree.MoveDownSelectedItem();
		}
		#region Windows Forms Designer

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.toolStripManageColumns = new System.Windows.Forms.ToolStrip();
			this.toolStripDropDownButtonAdd = new System.Windows.Forms.ToolStripDropDownButton();
			this.toolStripButtonRemove = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonUp = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonDown = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.toolStripComboBoxConfig = new System.Windows.Forms.ToolStripComboBox();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButtonAddCopy = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonRemoveCurrent = new System.Windows.Forms.ToolStripButton();
			this.explorer = new Galmeria.Studio.Forms.ObjectExplorer();
			this.buttons = new Galmeria.Studio.Forms.Buttons();
			this.toolStripManageColumns.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStripManageColumns
			// 
			this.toolStripManageColumns.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.toolStripDropDownButtonAdd,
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
			// toolStripDropDownButtonAdd
			// 
			this.toolStripDropDownButtonAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripDropDownButtonAdd.Image = global::Galmeria.Studio.Properties.Resources.Add;
			this.toolStripDropDownButtonAdd.Name = "toolStripDropDownButtonAdd";
			this.toolStripDropDownButtonAdd.Size = new System.Drawing.Size(29, 22);
			this.toolStripDropDownButtonAdd.Text = "Добавить";
			this.toolStripDropDownButtonAdd.ToolTipText = "Добавить колонку";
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
			// explorer
			// 
			this.explorer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.explorer.ExplorerTree.AllowDragAndDrop = false;
			this.explorer.ExplorerTree.CheckBoxes = false;
			this.explorer.ExplorerTree.Dock = System.Windows.Forms.DockStyle.Left;
			this.explorer.ExplorerTree.EditTextOnF2 = false;
			this.explorer.ExplorerTree.ExpandFilter = null;
			this.explorer.ExplorerTree.VisibilityFilter = null;
			this.explorer.ExplorerTree.IsReadOnly = false;
			this.explorer.ExplorerTree.ItemSorter = null;
			this.explorer.ExplorerTree.Location = new System.Drawing.Point(0, 0);
			this.explorer.ExplorerTree.Name = "_explorerTree";
			this.explorer.ExplorerTree.PropertyGrid = null;
			this.explorer.ExplorerTree.SelectedItem = null;
			this.explorer.ExplorerTree.SelectionMode = Galmeria.Studio.WPF.TreeControl.SelectionModeEnum.Single;
			this.explorer.ExplorerTree.ShowColapseChildrenButton = false;
			this.explorer.ExplorerTree.ShowImages = false;
			this.explorer.ExplorerTree.ShowItemImage = false;
			this.explorer.ExplorerTree.ShowNodeToolTips = true;
			this.explorer.ExplorerTree.Size = new System.Drawing.Size(250, 319);
			this.explorer.ExplorerTree.Sorting = Galmeria.Studio.WPF.TreeControl.SortOrder.None;
			this.explorer.ExplorerTree.SortTable = null;
			this.explorer.ExplorerTree.TabIndex = 0;
			this.explorer.Location = new System.Drawing.Point(0, 50);
			this.explorer.Name = "explorer";
			this.explorer.PropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.explorer.PropertyGrid.HelpVisible = true;
			this.explorer.PropertyGrid.IsReadOnly = false;
			this.explorer.PropertyGrid.Location = new System.Drawing.Point(253, 0);
			this.explorer.PropertyGrid.Name = "_propertyGrid";
			this.explorer.PropertyGrid.SelectedObject = null;
			this.explorer.PropertyGrid.SelectedObjects = new object[0];
			this.explorer.PropertyGrid.ShowToolStrip = true;
			this.explorer.PropertyGrid.Size = new System.Drawing.Size(344, 319);
			this.explorer.PropertyGrid.TabIndex = 2;
			this.explorer.Size = new System.Drawing.Size(597, 319);
			this.explorer.TabIndex = 6;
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
			// DataGridConfigForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(597, 399);
			this.Controls.Add(this.explorer);
			this.Controls.Add(this.toolStripManageColumns);
			this.Controls.Add(this.buttons);
			this.Controls.Add(this.toolStrip1);
			this.Name = "DataGridConfigForm";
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

		private System.ComponentModel.IContainer components;
		private Buttons buttons;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.ToolStrip toolStripManageColumns;
		private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButtonAdd;
		private System.Windows.Forms.ToolStripButton toolStripButtonRemove;
		private ObjectExplorer explorer;
		private System.Windows.Forms.ToolStripButton toolStripButtonUp;
		private System.Windows.Forms.ToolStripButton toolStripButtonDown;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripComboBox toolStripComboBoxConfig;
		private System.Windows.Forms.ToolStripButton toolStripButtonAddCopy;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripButton toolStripButtonRemoveCurrent;

	}
}
