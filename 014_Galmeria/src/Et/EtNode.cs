/*
 * Base class for the object-tree nodes. It ties each node to an AcadObject, exposed through
 * Object, and builds that node's context menu. Build subscribes to the object's change events and
 * keeps the handler delegates, so that FreeEvents can detach the same delegates later. A
 * structural change clears the children and rebuilds them through BuildChildren. BuildContextMenu
 * collects command items from the object and from the model. OnToolStripMenuItemClick runs a
 * chosen command while the tree and AcadNet updates are suspended and a wait cursor is shown.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Studio;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Tree;
using Galmeria.Utils;

namespace Galmeria.Et
{
	/// <summary>
	/// Базовая нода для построения дерева.
	/// </summary>
	public abstract class EtNode : ItemComposite
	{
		/// <summary>
		/// Параметры модели ЭТ.
		/// </summary>
		private EtModel _etModelNet;
		/// <summary>
		/// Kept in fields because FreeEvents must unsubscribe the same delegates that Build
		/// attached.
		/// </summary>
		private EventHandler _acadObjectStructChanged;
		private EventHandler _acadObjectChanged;
        /// <summary>
        /// Set by GetContextMenuStrip and cleared by FreeEvents. While it is null, menu clicks skip
        /// the tree's BeginUpdate/EndUpdate pair.
        /// </summary>
        protected TreeControl _treeControl;
        /// <summary>
        /// Assigned in BuildContextMenu and attached by CreateMenuItem to the Click event of every
        /// plain menu item.
        /// </summary>
        private EventHandler _toolStripMenuItemClick;        
        
        /// <summary>
        /// Гененрация дочерних нод
        /// </summary>
        /// <param name="upNodes"> Вышестоящий список нод (цепочка от верхней до текущей)</param>
        protected virtual void BuildChildren(List<EtNode> upNodes)
        {
        }

        public object EtNodeObject { get; set; }

        /// <summary>
		/// Создает коллекцию нод.
		/// </summary>
		protected override IItemCollection<IItem> CreateItemCollection()
		{
			// Children are created as ItemCollection<EtNode>, which is what lets ETNodes cast
			// Children without getting null.
			return new ItemCollection<EtNode>(this);
		}

		/// <summary>
		/// Коллекция дочерних элементов ноды.
		/// </summary>
		public ItemCollection<EtNode> ETNodes
		{
			get { return Children as ItemCollection<EtNode>; }
		}

		/// <summary>
		/// Объект, с которым связана нода.
		/// </summary>
		public virtual object Object
		{
			// The base node returns null, so Build and FreeEvents do nothing and the menu gets no
			// provider items unless a subclass overrides this.
			get { return null; }
		}

		/// <summary>
		/// Параметры модели ЭТ.
		/// </summary>
		internal EtModel EtModelNet
		{
			get { return _etModelNet; }
			set { _etModelNet = value; }
		}

		public virtual void FreeEvents()
		{
			// FreeEvents returns early when there is no AcadObject, and in that case _treeControl
			// is left as it is.
			var aObj = Object as AcadObject;
	        if (aObj == null)
	        {
	            return;
	        }

		    aObj.ObjectStructChanged -= _acadObjectStructChanged;
            aObj.ObjectChanged -= _acadObjectChanged;
            _treeControl = null;
	    }

	    /// <summary>
		/// Рекурсивное построение дерева объектов. Реализует обработку события изменения объекта.
		/// </summary>
		public virtual void Build(List<EtNode> upNodes)
		{
			var aObj = Object as AcadObject;
			if (aObj == null)
			{
				return;
			}

			// The delegate is stored before subscribing so that FreeEvents can later remove
			// exactly this instance.
			_acadObjectStructChanged = OnAcadObjectStructChanged;
			aObj.ObjectStructChanged += _acadObjectStructChanged;
			
			_acadObjectChanged = OnAcadObjectChanged;
			aObj.ObjectChanged += _acadObjectChanged;
		}

		/// <summary>
		/// Обработчик события изменения объекта.
		/// </summary>
		protected virtual void OnAcadObjectChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Обработчик события изменения объекта.
		/// </summary>
		private void OnAcadObjectStructChanged(object sender, EventArgs e)
		{
			// Any structural change on the object triggers a full rebuild of this node's children.
			UpdateStruct();
		}

        /// <summary>
        /// Создает контекстное меню для реализации операций связанных с данным объектом.
        /// </summary>
        /// <returns></returns>
        public virtual List<ContextMenuCommandItem> GetContextMenuStrip(TreeControl tree)
        {
            // Remembers the tree so that the click handler can suspend its redraw while a command
            // runs.
            _treeControl = tree;
            return BuildContextMenu();
        }
    
        /// <summary>
        /// This path does not set _treeControl, so commands started from these items update only
        /// AcadNet.
        /// </summary>
        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            return BuildContextMenu();
        }

        protected virtual List<ContextMenuCommandItem> BuildContextMenu()
        {
            _toolStripMenuItemClick = OnToolStripMenuItemClick;

            IContextMenuItemsProvider contextMenuProvider = Object as IContextMenuItemsProvider;
            List<ContextMenuCommandItem> menuItemList = new List<ContextMenuCommandItem>();

            if (contextMenuProvider != null)
            {
                // The provider's list replaces the empty one, and any extra item is then appended
                // to the list the provider returned.
                menuItemList = contextMenuProvider.GetMenuItems();
            }

            // The "Показать на плане" item is added only when the model is an EtModelNet, its
            // ShowObjectsOnPlan delegate is set, and Object is an AcadNode.
            if (this.EtModelNet is EtModelNet)
            {
                EtModelNet modNet = this.EtModelNet as EtModelNet;
                if (modNet.ShowObjectsOnPlan != null && Object is AcadNode)
                {
                    // The click passes a one-element list that holds this node's object.
                    var showOnPlanMenu = new ContextMenuCommandItem("Показать на плане") { ClickDelegate = (MenuItemClickEventArgs e) => modNet.ShowObjectsOnPlan(new List<AcadNode> { Object as AcadNode }) };
                    showOnPlanMenu.Image = ObjectLib.WireCommon.Images.ShowObjectsOnPlan;
                                                            
                    var menuItem = showOnPlanMenu;
                    menuItemList.Add(menuItem);
                }
            }

            return menuItemList;
        }

        /// <summary>
        /// Converts a command item into WinForms items recursively: a DropDownItem fills its own
        /// DropDownItems from CommandItems, and any other CommandType adds nothing.
        /// </summary>
        private void CreateMenuItem(ContextMenuCommandItem menuItem, ToolStripItemCollection items)
        {
            ToolStripItem item = null;
            switch (menuItem.CommandType)
            {
                case ContextMenuCommandItemType.MenuItem:
                    item = new ToolStripMenuItem(menuItem.Text, ImageUtils.BitmapSourceToBitmap(GalvaRio.UI.Platform.Images.GetImage(menuItem.Image)));
                    item.Click += _toolStripMenuItemClick;
                    item.Tag = menuItem;
                    break;

                case ContextMenuCommandItemType.SeparatorItem:
                    item = new ToolStripSeparator();
                    break;

                case ContextMenuCommandItemType.DropDownItem:
                    item = new ToolStripMenuItem(menuItem.Text, ImageUtils.BitmapSourceToBitmap(GalvaRio.UI.Platform.Images.GetImage(menuItem.Image)));
                    foreach (ContextMenuCommandItem item1 in menuItem.CommandItems)
                    {
                        CreateMenuItem(item1, ((ToolStripMenuItem)item).DropDownItems);
                    }
                    break;
            }

            if (item != null)
            {
                items.Add(item);
            }
        }

        private void OnToolStripMenuItemClick(object sender, EventArgs e)
        {
            // The command is recovered from the Tag set in CreateMenuItem. A sender that is not a
            // ToolStripMenuItem, or has no such tag, is ignored.
            var item = sender as ToolStripMenuItem;
            if (item == null)
            {
                return;
            }

            var modelItem = item.Tag as ContextMenuCommandItem;
            if (modelItem == null)
            {
                return;
            }

            if (_treeControl != null)
            {
                _treeControl.BeginUpdate();
            }

            // BeginUpdate is called before the try block, and EndUpdate runs in finally, so the
            // pair stays balanced even if the command throws. The ends run in reverse order of the
            // begins.
            EtModelNet.AcadNet.BeginUpdate();

            // The wait cursor is restored when the using block is disposed, which happens after
            // the finally block has ended the updates.
            using (GalvaRio.Utils.Cursor.SetCursor(BvCursors.Wait))
            {
                try
                {
                    modelItem.ClickDelegate(MenuItemClickEventArgs.Empty);
                }
                finally
                {
                    EtModelNet.AcadNet.EndUpdate();

                    if (_treeControl != null)
                    {
                        _treeControl.EndUpdate();
                    }
                }
            }
        }

        protected void SaveAcadNet()
        {
            // Does nothing when either the model or its AcadNet is missing.
            if (this.EtModelNet != null && this.EtModelNet.AcadNet != null)
            {
                this.EtModelNet.AcadNet.SaveMeModifiedObjects();
            }
        }

	    internal void UpdateStruct()
	    {
	        // Children are cleared first so that the rebuild does not append duplicate nodes. The
	        // rebuild starts with an empty chain of upper nodes.
	        Children.Clear();
	        BuildChildren(new List<EtNode>());
	    }

	    public bool IsSlaveNode { get; set; }

    }
}
