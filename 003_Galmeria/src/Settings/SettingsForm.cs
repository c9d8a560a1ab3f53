/*
 * Settings dialog that arranges ISettingsControl pages in a tree and shows one page at a time.
 * InitSettingsTabs passes each control to AddItem, which places it under folder nodes built from
 * its backslash-separated Category and puts its control into the right split panel. The roots are
 * then added to the tree, expanded, and one item is selected. The selection handler shows only
 * that item's control and stores its type in a static field, so a later instance of the dialog
 * opens on the same page. Closing unhooks the handler and drops the item list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Galmeria.Platform;
using Galmeria.Studio.Tree;
using Galmeria.Utils;

namespace Galmeria.Settings
{
    /// <summary>
    /// Диалог "Настройки"
    /// </summary>
    public partial class SettingsForm : Form
    {
        /// <summary>
        /// Shared by all instances; null until a page has been shown, and reset to null when the
        /// selection is cleared.
        /// </summary>
        private static Type _lastSelectedControlType;

        #region Конструктор

        public SettingsForm()
        {
            DiagnosticsService.AddRef(this, typeof(SettingsForm));

            InitializeComponent();
            _treeControl.SelectedItemChanged += TreeControlSelectedItemChanged;
            // Overrides the designer's false so the folder and settings images set in AddItem are
            // displayed.
            _treeControl.ShowImages = true;
        }
        #endregion

        #region Элементы интерфейса

        public void InitSettingsTabs(List<ISettingsControl> settingsTabs, Type defaultTab)
        {
            SettingsItem itemToSelect = null;
            // The remembered page takes priority over the caller's default.
            var tabToSelect = _lastSelectedControlType ?? defaultTab;

            foreach (var settingsTab in settingsTabs)
            {
                var newItem = AddItem(settingsTab);
                // Compares exact runtime types; if several controls match, the last one wins.
                if (settingsTab.Control.GetType() == tabToSelect) { itemToSelect = newItem; }
            }
            // Reached when no tab matched, for example when the remembered type is not in this
            // list. This pass checks only root items against defaultTab, and a folder root matches
            // through its first descendant's control.
            if (itemToSelect == null)
            {
                foreach (var item in _rootItems)
                    if (item.Control.Control.GetType() == defaultTab) itemToSelect = item;
            }
            // Nodes are attached to the tree only after the whole hierarchy has been built in
            // _rootItems.
            foreach (var item in _rootItems)
                _treeControl.AddRoot(item);
            _treeControl.ExpandAll();
            if (itemToSelect != null) _treeControl.SelectedItem = itemToSelect;
        }

        
        /// <summary>
        /// Top level of the page hierarchy; AddItem adds to it and OnClosed clears it.
        /// </summary>
        private readonly List<SettingsItem> _rootItems = new List<SettingsItem>();

        private SettingsItem AddItem(ISettingsControl control)
        {
            SettingsItem category = null;
            // Starts at the root list and moves down one level for each category segment.
            var itemCollectqion = (System.Collections.IList)_rootItems;

            if (!String.IsNullOrEmpty(control.Category))
            {
                // Example: Category "General\Display" finds or creates the root folder General,
                // then the folder Display under it. Empty segments, such as those from a doubled
                // or leading backslash, are skipped.
                foreach (var cat in control.Category.Split('\\'))
                {
                    if (String.IsNullOrEmpty(cat)) { continue; }

                    category = null;
                    foreach (var item in itemCollectqion)
                        if (((SettingsItem)item).Text == cat) { category = (SettingsItem)item; break; }

                    if (category == null)
                    {
                        category = new SettingsItem { Text = cat, Image = Images.OpenFolder };
                        itemCollectqion.Add(category);
                    }
                    itemCollectqion = category.Children as System.Collections.IList;
                }
            }

            var settingItem = new SettingsItem { Text = control.Text, Control = control, Image = Images.Settings };
            // A null collection here means the last folder's children were not an IList, and the
            // setting gets no tree node.
            if (itemCollectqion != null) { itemCollectqion.Add(settingItem); }

            // Every control goes into the right panel up front; the selection handler decides
            // which one is visible.
            _settingsFromSplitContainer.Panel2.Controls.Add(control.Control);
            return settingItem;
        }

        void TreeControlSelectedItemChanged(object sender, EventArgs e)
        {
            var currentItem = _treeControl.SelectedItem as SettingsItem;

            // Only the selected item's control is shown and filled; the others are hidden and
            // undocked. Selecting a folder shows the page of its first descendant.
            foreach (Control control in _settingsFromSplitContainer.Panel2.Controls)
                if (currentItem != null && currentItem.Control.Control == control)
                {
                    control.Visible = true;
                    currentItem.Control.Control.Dock = DockStyle.Fill;
                }
                else
                {
                    control.Visible = false;
                    control.Dock = DockStyle.None;
                }
            if (currentItem != null) { _lastSelectedControlType = currentItem.Control.Control.GetType(); }
            else { _lastSelectedControlType = null; }
        }
        #endregion

        #region Работа с интерфейсом
        private void CloseBtnClick(object sender, EventArgs e)
        {
            Close();
        }
        #endregion

        #region Переопределенные методы
        protected override void OnClosed(EventArgs e)
        {
            // Unhooking first means later selection changes no longer reach the handler or the
            // static remembered type.
            _treeControl.SelectedItemChanged -= TreeControlSelectedItemChanged;
            _rootItems.Clear();

            base.OnClosed(e);
        }

        private class SettingsItem : Studio.Tree.ItemComposite
        {
            /// <summary>
            /// A folder has no control of its own, so it returns its first child's, following first
            /// children down to a setting page; a leaf returns its own.
            /// </summary>
            public ISettingsControl Control
            {
                get
                {
                    if (_control == null && Children.Count > 0) { return ((SettingsItem)Children[0]).Control; }
                    return _control;
                }
                set { _control = value; }
            }
            private ISettingsControl _control;
        }

        #endregion
    }
}
