/*
 * Hosts an electrotechnical model tab control and builds its menus, toolbars and tabs from add-ins
 * registered through AddEtAppAddIn. Each add-in's menu and toolbar descriptions are turned
 * recursively into ToolStrip items, and every clickable item keeps its command description in Tag
 * so a click can run that description's ClickDelegate inside an AcadNet update. When the tab
 * control asks to show objects on the plan, the form stores them, sets DlgRes to SHOW_OBJECTS and
 * hides itself, leaving the caller to read both results. Closing the form notifies every
 * registered tab, and AcadNet must be set before any menu item is clicked.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Galmeria.Acad;
using Galmeria.Studio.Forms;
using Galmeria.Studio;
using static GalvaRio.UI.Platform;
using Galmeria.Studio.Tree;

namespace Galmeria.Et
{
    public partial class ConnectedObjTreeForm : Form
    {
        /// <summary>
        /// Tabs from all add-ins, kept so each one receives OnTabClose when the form closes.
        /// </summary>
        List<IEtTab> _tabs = new List<IEtTab>();
        List<IEtApplicationAddIn> _etApplicationAddIns = new List<IEtApplicationAddIn>();
        public ConnectedObjTreeForm()
        {
            InitializeComponent();
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(OnConnectedObjTreeFormClosing);
            _menuStrip.ItemAdded+= new ToolStripItemEventHandler(OnMenuStripItemAdded);
            // The tab control calls back through this delegate to hand objects to ShowObjects.
            _etModelTabs.ShowObjectsOnPlan = new ShowObjectsOnPlanDelegate(ShowObjects);
            DlgRes= EtModelFormDlgRes.NONE;
        }

        protected override void OnShown(System.EventArgs e)
        {
            // Resets the result on every showing, so a SHOW_OBJECTS left over from an earlier
            // display does not count for this one.
            DlgRes= EtModelFormDlgRes.NONE;
            base.OnShown(e);
        }

        void ShowObjects(IEnumerable<AcadNode> objects)
        {
            // The form hides rather than closes, so FormClosing and OnTabClose do not run here,
            // and the caller can read ObjectsToShow and DlgRes afterwards.
            ObjectsToShow=objects;
            DlgRes= EtModelFormDlgRes.SHOW_OBJECTS;
            this.Hide();
        }

        internal IEnumerable<AcadNode> ObjectsToShow{get; private set;}

        public AcadNet AcadNet
        {
            get{return _etModelTabs.AcadNet;}
            set{_etModelTabs.AcadNet=value;}
        }

        /// <summary>
        /// Processes menus, then toolbars, then tabs, skipping any null collection. Repeated calls
        /// append new top-level menus and toolbars even when names repeat, and nothing merges them.
        /// </summary>
        public void AddEtAppAddIn(IEtApplicationAddIn etAppAddIn)
        {
            _etApplicationAddIns.Add(etAppAddIn);
        	if (etAppAddIn.Menus !=null)
        	{
	        	foreach(IEtMainMenuItem mainMenuItem in etAppAddIn.Menus)
	        	{
	                CreateMenu(mainMenuItem);
	        	}
        	}
        	
        	if (etAppAddIn.Toolbars !=null)
        	{
        		foreach(IEtToolbar etToolBar in etAppAddIn.Toolbars)
	        	{
	                CreateToolBar(etToolBar);
	        	}
        	}
        	
        	List<IEtTab> tabs = etAppAddIn.Tabs;
        	if (tabs!=null)
        	{
        		_tabs.AddRange(tabs);
        		foreach(IEtTab tab in tabs)
        		{
        		    _etModelTabs.AddTab(tab);
        		}
        	}
        }

        public string SelectedTab
        {
            get{return _etModelTabs.SelectedTab;}
            set{_etModelTabs.SelectedTab=value;}
        }

        internal EtModelFormDlgRes DlgRes {get; private set;}

        void OnMenuStripItemAdded(object sender, System.Windows.Forms.ToolStripItemEventArgs e)
        {
            // The designer starts the menu strip hidden, so the first added item reveals it and a
            // form with no add-in menus never shows an empty bar.
            if (!_menuStrip.Visible)
            {
            	_menuStrip.Visible=true;
            }
        }

        void OnConnectedObjTreeFormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            foreach(IEtTab tab in _tabs)
            {
                tab.OnTabClose();
            }
        }

        void CreateMenu(IEtMainMenuItem mainMenuItem)
        {
            ToolStripMenuItem mainMenu = new ToolStripMenuItem(mainMenuItem.Name);
            _menuStrip.Items.Add(mainMenu);
            foreach(ContextMenuCommandItem menuItem in mainMenuItem.CommandItems)
            {
                CreateMenuItem(menuItem, mainMenu.DropDownItems);
            }
        }

        /// <summary>
        /// Each new toolbar lands in the top panel and also gets a checked entry in the panel's
        /// context menu that toggles it.
        /// </summary>
        void CreateToolBar(IEtToolbar etToolBar)
        {
            ToolStrip toolStrip = new ToolStrip();
            toolStrip.ShowItemToolTips=true;
            toolStrip.Name=etToolBar.Name;
            toolStrip.Dock=DockStyle.None;
            toolStrip.GripStyle=ToolStripGripStyle.Visible;
            toolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            toolStrip.Left=0;
            // Moves the new strip right of the rightmost existing one; with toolbars ending at
            // Right 120 and 250, Left becomes 250.
            foreach(ToolStrip ts in _toolStripContainer.TopToolStripPanel.Controls)
            {
                if (toolStrip.Left<ts.Right)
                {
                    toolStrip.Left=ts.Right;
                }
            }
            _toolStripContainer.TopToolStripPanel.Controls.Add(toolStrip);

            ToolStripMenuItem mainMenu = new ToolStripMenuItem(etToolBar.Name);
            mainMenu.Tag=toolStrip;
            mainMenu.Checked=true;
            mainMenu.Click+= new System.EventHandler(OnToolBarPanelContextMenuItemClick);
            _toolbarPanelContextMenu.Items.Add(mainMenu);

            foreach(ContextMenuCommandItem menuItem in etToolBar.CommandItems)
            {
                CreateMenuItem(menuItem, toolStrip.Items);
            }
        }

        void OnToolBarPanelContextMenuItemClick(object sender, System.EventArgs e)
        {
            ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
            if (menuItem==null)
            {
                return;
            }
            ToolStrip toolStrip = menuItem.Tag as ToolStrip;
            if (toolStrip==null)
            {
                return;
            }
            // Toggles the toolbar and sets the check mark to its new visibility in one chained
            // assignment, e.g. a visible toolbar becomes hidden and its entry unchecked.
            toolStrip.Visible=menuItem.Checked=!toolStrip.Visible;
        }

        /// <summary>
        /// Builds one item and recurses into its children. Only MenuItem entries get a click
        /// handler and a Tag; DropDownItem entries serve only as containers, and any other command
        /// type yields no item and is skipped.
        /// </summary>
        void CreateMenuItem(ContextMenuCommandItem menuItem, ToolStripItemCollection items)
        {
            ToolStripItem toolstripMenu = null;
            switch(menuItem.CommandType)
            {
                case ContextMenuCommandItemType.MenuItem:
                    toolstripMenu = new ToolStripMenuItem(
                        menuItem.Text,
                        ImageUtils.BitmapSourceToBitmap(GalvaRio.UI.Platform.Images.GetImage(menuItem.Image)));
                    toolstripMenu.DisplayStyle = ToolStripItemDisplayStyleConverter.ConvertDisplayStyle(menuItem.DisplayStyle);
                    toolstripMenu.Click += new System.EventHandler(OnToolStripMenuItemClick);
                    toolstripMenu.Tag=menuItem;
                    foreach(ContextMenuCommandItem item in menuItem.CommandItems)
                    {
                        CreateMenuItem(item, (toolstripMenu as ToolStripMenuItem).DropDownItems);
                    }
                    break;
                case ContextMenuCommandItemType.SeparatorItem:
                    toolstripMenu = new ToolStripSeparator();
                    break;
                case ContextMenuCommandItemType.DropDownItem:
                    toolstripMenu = new ToolStripDropDownButton(
                        menuItem.Text,
                        ImageUtils.BitmapSourceToBitmap(GalvaRio.UI.Platform.Images.GetImage(menuItem.Image)));
                    toolstripMenu.DisplayStyle = ToolStripItemDisplayStyleConverter.ConvertDisplayStyle(menuItem.DisplayStyle);
                    foreach(ContextMenuCommandItem item in menuItem.CommandItems)
                    {
                        CreateMenuItem(item, (toolstripMenu as ToolStripDropDownButton).DropDown.Items);
                    }
                    break;
            }

            if (toolstripMenu!=null)
            {
                toolstripMenu.ToolTipText=menuItem.ToolTip;
                items.Add(toolstripMenu);
            }
        }

        void OnToolStripMenuItemClick(object sender, System.EventArgs e)
        {
            ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
            if (menuItem==null)
            {
                return;
            }
            ContextMenuCommandItem item = menuItem.Tag as ContextMenuCommandItem;
            if (item==null)
            {
                return;
            }
            // The finally block keeps BeginUpdate and EndUpdate paired even when the click
            // delegate throws; a null ClickDelegate still opens and closes an update.
            AcadNet.BeginUpdate();
            try
            {
                if (item.ClickDelegate!=null)
                {
                    item.ClickDelegate(MenuItemClickEventArgs.Empty);
                }
            }
            finally
            {
                AcadNet.EndUpdate();
            }

        }

        internal GlobalId[] GetSelectedItemPath()
        {
            // The path of global ids for the selected item, as the tab control reports it; it can
            // be passed back to SetSelectionItemPath later.
            return _etModelTabs.GetSelectedPath();
        }

        internal void SetSelectionItemPath(GlobalId[] selectedItemPath)
        {
            // A null path leaves the current selection unchanged.
            if (selectedItemPath==null)
            {
                return;
            }
            _etModelTabs.SetSelectedItemByGlobalIds(selectedItemPath);
        }
    }
}
