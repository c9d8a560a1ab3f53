/*
 * Turns a tree of context-menu command descriptions into Windows Forms tool strip items. Convert
 * hands each top-level description to CreateMenuItem, which builds a button, separator or menu
 * item and appends it to the given list. Submenus recurse into their own DropDownItems, so the
 * nesting depth follows the input. The imageOnly flag and tree control are passed unchanged to
 * every level.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Galmeria.Platform;
using Galmeria.Studio.Tree;
using Galmeria.Studio.Utils;

namespace Galmeria.Studio.Forms
{
    public static class ContextMenuConverter
    {
        #region Public Methods

        public static ToolStripItem[] Convert(ContextMenuCommandItem[] contextMenuCommandItems, bool imageOnly, ITreeControl treeControl = null)
        {
            var items = new List<ToolStripItem>();

            foreach (var menuItem in contextMenuCommandItems)
            {
                CreateMenuItem(menuItem, items, imageOnly, treeControl);
            }

            return items.ToArray();
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Takes the non-generic IList so the same method can fill both the top-level
        /// List&lt;ToolStripItem&gt; and a submenu's DropDownItems collection.
        /// </summary>
        private static void CreateMenuItem(ContextMenuCommandItem menuItem, IList items, bool imageOnly, ITreeControl treeControl)
        {
            ToolStripItem item = null;
            switch (menuItem.CommandType)
            {
                case ContextMenuCommandItemType.Command:
                    item = new ToolStripButton(menuItem.Text, ImageUtils.BitmapSourceToBitmap(GalvaRio.UI.Platform.Images.GetImage(menuItem.Image)));
                    ((ToolStripButton)item).Click += (sender, e) =>
                     {
                         // Each click passes an empty item list, so the handler only gets the tree
                         // control, which may be null.
                         menuItem.ClickDelegate(new MenuItemClickEventArgs(new List<IItem>(), treeControl));
                     };
                    ((ToolStripButton)item).CheckOnClick = menuItem.CheckOnClick;
                    ((ToolStripButton)item).Checked = menuItem.Checked;
                    if (imageOnly)
                    {
                        // Command buttons switch to image-only display just when an image is set;
                        // without one they keep their default text display.
                        if (menuItem.Image != null)
                        {
                            item.DisplayStyle = ToolStripItemDisplayStyle.Image;
                            item.ToolTipText = menuItem.Text;
                        }
                    }
                    break;

                case ContextMenuCommandItemType.Separator:
                    item = new ToolStripSeparator();
                    break;

                case ContextMenuCommandItemType.SubMenu:
                    item = new ToolStripMenuItem(menuItem.Text, ImageUtils.BitmapSourceToBitmap(GalvaRio.UI.Platform.Images.GetImage(menuItem.Image)));
                    // Unlike command buttons, submenus switch to image-only display even when they
                    // have no image.
                    if (imageOnly)
                    {
                        item.DisplayStyle = ToolStripItemDisplayStyle.Image;
                        item.ToolTipText = menuItem.Text;
                    }
                    foreach (var subMenuItem in menuItem.CommandItems)
                    {
                        CreateMenuItem(subMenuItem, ((ToolStripMenuItem)item).DropDownItems, imageOnly, treeControl);
                    }
                    break;
            }

            // Command types the switch does not handle leave item null, so nothing is added for
            // them.
            if (item != null)
            {
                items.Add(item);
            }
        }

        #endregion Private Methods
    }
}
