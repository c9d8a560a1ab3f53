/*
 * Shows a schema report wizard's tree beside a property grid and lets the user add and delete
 * configurations in it. SetData must run before the toolbar buttons are used, because the add and
 * delete handlers use the wizard and root it stores. Selecting a tree item sets SelectedConfig,
 * fills the property grid, and turns on the delete button. When the control is hosted in
 * SchemaDimensionsSelectForm, the same selection also sets that form's SelectBtn flag.
 */
using System;
using System.Windows.Forms;
using Galmeria.ComplexElemLib;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Kit;
using Galmeria.Studio.Tree;
using Galmeria.Studio.WPF.TreeControl;
using Galmeria.Utils;
using BvDialogResult = Galmeria.Utils.BvDialogResult;
using MessageBoxButton = Galmeria.Utils.BvMessageBoxButton;
using MessageBoxImage = Galmeria.Utils.BvMessageBoxImage;
using SortOrder = Galmeria.Studio.WPF.TreeControl.SortOrder;
using PluginConfiguration = Galmeria.ObjectLib.WireCommon.Properties.Resources;

namespace Galmeria.SCS.Reports.SchemaReport {
    public partial class CaeSchemaViewerControl : UserControl {
        private CaeSchemaRootItem _root;
        private ISchemaReportSettings _wizard;

        public CaeSchemaViewerControl() {
            InitializeComponent();

            _addToolStripButton.Image = PluginConfiguration.Add;
            _delToolStripButton.Image = PluginConfiguration.Erase;
        }
        
        public void SetData(ISchemaReportSettings wizard, string lastSelected) {
            _root = wizard.RootItem;
            _wizard = wizard;

            // Clearing first means a repeated SetData call replaces the tree instead of adding a
            // second root.
            _treeControl.ClearTree();
            _treeControl.AddRoot(_root);

            _treeControl.ExpandAll();
        }

        public SchemaConfigItem SelectedConfig { get; private set; }

        private void _addToolStripButton_Click(object sender, EventArgs e) {
            // A null result means no configuration was made, so the current selection is kept.
            SchemaConfigItem cfg = _wizard.CreateNewConfiguration();
            if(cfg == null) {
                return;
            }
            _treeControl.SelectedItem = cfg;
        }

        private void _delToolStripButton_Click(object sender, EventArgs e) {
            if(SelectedConfig == null) {
                return;
            }

            string message = string.Format("Вы действительно хотите удалить конфигурацию '{0}' ?", SelectedConfig.ConfName);

            // Any reply other than No goes on to delete.
            if(GalvaRio.Utils.MessageBox.Show(message, "Потверждение удаление конфигурации", MessageBoxButton.YesNo, MessageBoxImage.Question) == BvDialogResult.No) {
                return;
            }

            // Only the root's direct children are searched, so the item is removed from that
            // collection alone.
            _root.Children.Remove(SelectedConfig);
        }

        private void _treeControl_SelectedItemChanged(object sender, EventArgs e) {
            // The delete button and the host's flag are reset first and set again only for a
            // SchemaConfigItem, so selecting the root or another node leaves both off.
            _delToolStripButton.Enabled = false;
            if(ParentForm is SchemaDimensionsSelectForm) {
                (ParentForm as SchemaDimensionsSelectForm).SelectBtn = false;
            }
            
            SelectedConfig = _treeControl.SelectedItem as SchemaConfigItem;
            if(SelectedConfig == null) {
                _propertyGridControl.SelectObject(null);
            }
            else {
                _propertyGridControl.SelectObject(SelectedConfig);
                if(ParentForm is SchemaDimensionsSelectForm) {
                    (ParentForm as SchemaDimensionsSelectForm).SelectBtn = true;
                }
                _delToolStripButton.Enabled = true;
            }
        }
        
        /// <summary>
        /// The buttons are appended after add and delete, in list order.
        /// </summary>
        internal void AddExtraButtons(System.Collections.Generic.List<System.Windows.Forms.ToolStripButton> extraButtons) {
            foreach (ToolStripButton btn in extraButtons)
                _toolStrip.Items.Add(btn);
        }
    }
}
