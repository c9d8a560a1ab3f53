/*
 * Lets the user choose, create, copy, delete and edit the column configurations of a report view.
 * Initialize must run before the form is used: it stores the ReportView, takes its Configs
 * composite as rootItem and the active config as currentConfig, and then fills the config combo
 * box. Picking a combo entry loads that config's columns into the tree. Column add, remove and
 * reorder act on the config items at once, and no handler here undoes them. Only OK writes
 * currentConfig back as the report's current config; deleting the active config is the one case
 * that updates it immediately.
 */
namespace Galmeria.Studio {
	using System;
	using System.Windows.Forms;

	using Galmeria.Kit;

	using Tree;

	public partial class ReportConfigForm : System.Windows.Forms.Form {
		private ReportView _dataGrid;
		public ItemComposite rootItem;
		public ReportConfig currentConfig;
		private Forms.Buttons buttons;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.ToolStrip toolStripManageColumns;
		private System.Windows.Forms.ToolStripButton toolStripButtonRemove;
		private System.Windows.Forms.ToolStripButton toolStripButtonUp;
		private System.Windows.Forms.ToolStripButton toolStripButtonDown;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripComboBox toolStripComboBoxConfig;
		private System.Windows.Forms.ToolStripButton toolStripButtonAddCopy;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripButton toolStripButtonRemoveCurrent;
		private Forms.TreeControl treeControl;
		private System.Windows.Forms.Splitter splitter1;
		private Forms.PropertyGridControl propertyGridControl1;
		private System.Windows.Forms.ToolStripButton toolStripButtonAdd;
		private System.Windows.Forms.ToolStripButton addToolStripButton;

		public ReportConfigForm() {
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();
			// Moves the column toolbar into the tree control's own top toolbar panel, so it sits
			// directly above the column tree instead of where the designer placed it.
			this.treeControl.ToolBar.TopToolStripPanel.Controls.Add(this.toolStripManageColumns);
		}

		public void Initialize(ReportView dataGrid) {
			this._dataGrid = dataGrid;
			this.rootItem = this._dataGrid.Report.Configs;
			this.currentConfig = this._dataGrid.Report.Configs.Current;
			this.UpdateConfigSelector();
		}
		
		/// <summary>
		/// The combo is rebuilt in rootItem.Children order, so combo index i always matches
		/// Children[i], which the selection handler relies on. Setting SelectedIndex raises
		/// SelectedIndexChanged, and that reloads the tree. If currentConfig is not among the
		/// children, no entry is selected.
		/// </summary>
		private void UpdateConfigSelector() {
			toolStripComboBoxConfig.Items.Clear();
			foreach (Item item in rootItem.Children) {
				int index = toolStripComboBoxConfig.Items.Add(item.Text);
				if (item == currentConfig) {
					toolStripComboBoxConfig.SelectedIndex = index;
				}
			}
		}

		
		private void button_Click(object sender, System.EventArgs e) {
			currentConfig.Children.Add(new ReportConfigColumn());
		}

		private void toolStripComboBoxConfig_SelectedIndexChanged(object sender, System.EventArgs e) {
			// The combo index is mapped straight back to rootItem.Children, which works because
			// UpdateConfigSelector added the entries in that same order.
			this.currentConfig = rootItem.Children[toolStripComboBoxConfig.SelectedIndex] as ReportConfig;
			this.treeControl.ClearTree();
			this.treeControl.AddRoot(this.currentConfig);
			this.treeControl.ExpandAll();

			// A read-only config can be viewed but not restructured: both the column toolbar and
			// the delete-config button are disabled.
			if (this.currentConfig.ReadOnly) {
				this.toolStripManageColumns.Enabled = false;
				this.toolStripButtonRemoveCurrent.Enabled = false;
			} else {
				this.toolStripManageColumns.Enabled = true;
				this.toolStripButtonRemoveCurrent.Enabled = true;
			}
		}

		private void buttons_OK(object sender, System.ComponentModel.CancelEventArgs e) {
			// Commits the chosen config as the report's current one. Column changes need no commit
			// here because they were already applied to the config items.
			this._dataGrid.Report.Configs.Current = this.currentConfig;
		}

		private void addToolStripButton_Click(object sender, System.EventArgs e) {
            using (ReportConfigNewForm frm = new ReportConfigNewForm()) {
				DialogResult res = frm.ShowDialog();
				if (res != DialogResult.OK) {
					return;
				}

				string configName = frm.ConfigName;

				// The name lookup returns null when no config has that name. A duplicate is
				// reported, and the handler returns without creating anything.
				if (this.rootItem.Children[configName] != null) {
					GalvaRio.Utils.MessageBox.Show(string.Format("Конфигурация \"{0}\" уже существует", configName), "Ошибка", Galmeria.Utils.BvMessageBoxButton.OK, Galmeria.Utils.BvMessageBoxImage.Stop);
					return;
				}

				ReportConfig newConfig = this._dataGrid.Report.CreateConfig();

				newConfig.Name = newConfig.Text = configName;
				// Setting Parent attaches the new config to rootItem. UpdateConfigSelector then
				// finds it as currentConfig, selects it, and so loads it into the tree.
				newConfig.Parent = this.rootItem;

				this.currentConfig = newConfig;
			}

			this.UpdateConfigSelector();
		}

		private void toolStripButtonAddCopy_Click(object sender, System.EventArgs e) {
			if (this.currentConfig == null) {
				return;
			}

            using (ReportConfigNewForm frm = new ReportConfigNewForm()) {
				frm.ConfigName = this.currentConfig.Text;

				DialogResult res = frm.ShowDialog();
				if (res != DialogResult.OK) {
					return;
				}

				string configName = frm.ConfigName;

				if (this.rootItem.Children[configName] != null) {
					GalvaRio.Utils.MessageBox.Show(string.Format("Конфигурация \"{0}\" уже существует", configName), "Ошибка", Galmeria.Utils.BvMessageBoxButton.OK, Galmeria.Utils.BvMessageBoxImage.Stop);
					return;
				}

				ReportConfig newConfig = this._dataGrid.Report.CreateConfig();

				newConfig.Name = newConfig.Text = configName;
				newConfig.Parent = this.rootItem;

				// For each source column, a fresh column comes from CreateColumn with only Name,
				// Text and Width copied. Every other column property keeps whatever CreateColumn
				// gives it.
				foreach (ReportConfigColumn column in this.currentConfig.Children) {
					ReportConfigColumn item = this._dataGrid.Report.CreateColumn();
					item.Name = column.Name;
					item.Text = column.Text;
					item.Width = column.Width;

					newConfig.Children.Add(item);
				}
				this.currentConfig = newConfig;
			}

			this.UpdateConfigSelector();
		}

		private void toolStripButtonRemoveCurrent_Click(object sender, System.EventArgs e) {
			if (this.currentConfig.ReadOnly) {
				GalvaRio.Utils.MessageBox.Show("Текущая конфигурация не может быть удалена.", "Удаление", Galmeria.Utils.BvMessageBoxButton.OK, Galmeria.Utils.BvMessageBoxImage.Information);
				return;
			}

			if (GalvaRio.Utils.MessageBox.Show("Текущая конфигурация будет удалена.\nВы уверены что хотите удалить текущую конфигурацию?", "Подтверждение удаления", Galmeria.Utils.BvMessageBoxButton.YesNo, Galmeria.Utils.BvMessageBoxImage.Warning) != Galmeria.Utils.BvDialogResult.Yes) {
				return;
			}
			// wasActive is read before the config is detached. After detaching, the first
			// remaining config becomes current. For example, deleting active B from [A, B, C]
			// makes A both current here and in the report.
			bool wasActive = this._dataGrid.Report.Configs.Current == this.currentConfig;
			this.currentConfig.Parent = null;
			this.currentConfig = this.rootItem.Children[0] as ReportConfig;
			// A deleted active config is replaced in the report at once, since Cancel keeps the deletion.
			if (wasActive) {
				this._dataGrid.Report.Configs.Current = this.currentConfig;
			}
			this.UpdateConfigSelector();
		}

		private void toolStripButtonRemove_Click(object sender, System.EventArgs e) {
			IItem currentSelectedItem = this.treeControl.SelectedItem;
			if (currentSelectedItem == null) {
				return;
			}

			ReportConfigColumn column = currentSelectedItem as ReportConfigColumn;
			
			if (column == null) {
				return;
			}

			IItemComposite parent = column.Parent;

			// The last remaining column of a config is never removed by this button, so a config
			// keeps at least one column.
			if (parent.Children.Count == 1) {
				return;
			}

			// Finds the sibling just before the removed column. For [X, Y, Z], removing Y selects
			// X. Removing X leaves selectionItem null, so the new first child Y is selected.
			IItem selectionItem = null;
			foreach (IItem item in parent.Children) {
				if (item == column) {
					break;
				}
				selectionItem = item;
			}
			
			column.Parent = null;

			if (selectionItem == null) {
				treeControl.SelectedItem = parent.Children[0];
			} else {
				this.treeControl.SelectedItem = selectionItem;
			}
		}

		private void toolStripButtonUp_Click(object sender, System.EventArgs e) {
			IItem currentSelectedItem = this.treeControl.SelectedItem;
			if (currentSelectedItem == null) {
				return;
			}

			ReportConfigColumn column = currentSelectedItem as ReportConfigColumn;

			if (column == null) {
				return;
			}
			// The first column cannot move up, so the move is skipped. The tree control performs
			// the actual reordering of the selected item.
			if (column.Parent.Children[0] == column) {
				return;
			}
			this.treeControl.MoveUpSelectedItem();
		}

		private void toolStripButtonDown_Click(object sender, System.EventArgs e) {
			IItem currentSelectedItem = this.treeControl.SelectedItem;
			if (currentSelectedItem == null) {
				return;
			}

			ReportConfigColumn column = currentSelectedItem as ReportConfigColumn;

			if (column == null) {
				return;
			}

			// Same guard for the last column moving down.
			if (column.Parent.Children[column.Parent.Children.Count - 1] == column) {
				return;
			}

			this.treeControl.MoveDownSelectedItem();
		}

		private void treeControl_SelectedItemChanged(object sender, System.EventArgs e) {
			// The property grid edits whatever item is selected in the tree, whether that is a
			// column or the config root.
			this.propertyGridControl1.SelectObject(this.treeControl.SelectedItem);
		}

		private void toolStripButtonAdd_Click(object sender, System.EventArgs e) {
			if (this.currentConfig == null) {
				return;
			}

			// The new column is made by the report's column factory and attached to the current
			// config by setting its Parent.
			Item item = this._dataGrid.Report.CreateColumn();
			item.Parent = this.currentConfig;
		}
	}
}
