/*
 * Turns a list of ContextMenuCommandItem descriptions into a ContextMenuStrip for a TreeControl
 * and runs their commands. CreateContextMenu must come first: it stores the tree, creates the
 * shared click handler and the strip, then has CreateMenuItem build the items recursively, nesting
 * drop-downs. A click on a leaf item reads its command from the Tag and calls ClickDelegate under
 * a wait cursor while the tree's updates are suspended. FreeEvents disposes the strip.
 */
using System;
using System.Windows.Forms;
using Galmeria.Studio.Forms;
using Galmeria.Utils;

namespace Galmeria.Studio.Tree
   {
   /// <summary>
   /// Base class for objects that provides context menu functionallity
   /// </summary>
   public class ContextMenuWrapper : IContextMenuWrapper
      {
      /// <summary>
      /// Context menu
      /// </summary>
      protected ContextMenuStrip _contextMenuStrip;
      /// <summary>
      /// Tree control
      /// </summary>
      protected TreeControl _treeControl;

      /// <summary>
      /// One delegate instance is attached to every command item, so all clicks arrive in
      /// OnToolStripMenuItemClick.
      /// </summary>
      private EventHandler _toolStripMenuItemClick;

      /// <summary>
      /// Disposes the context menu
      /// </summary>
      public void FreeEvents()
         {
         if (_contextMenuStrip != null)
            {
            _contextMenuStrip.Dispose();
            }
         }

      #region IContextMenuWrapper Members

      public void CreateContextMenu(System.Collections.Generic.List<ContextMenuCommandItem> toolStripItems, TreeControl treeControl)
         {
         _treeControl = treeControl;
         _toolStripMenuItemClick = new EventHandler(OnToolStripMenuItemClick);
         _contextMenuStrip = new ContextMenuStrip();

         foreach (ContextMenuCommandItem menuItem in toolStripItems)
            {
            CreateMenuItem(menuItem, _contextMenuStrip.Items);
            }

         }

      private void CreateMenuItem(ContextMenuCommandItem menuItem, ToolStripItemCollection items)
         {
         ToolStripItem toolStripItem = null;

         // A CommandType matching none of the cases leaves toolStripItem null, and nothing is
         // added.
         switch (menuItem.CommandType)
            {
            case ContextMenuCommandItemType.ToolStripMenuItem:
               {
               toolStripItem = new ToolStripMenuItem(menuItem.Text, ImageUtils.BitmapSourceToBitmap(GalvaRio.UI.Platform.Images.GetImage(menuItem.Image)));
               toolStripItem.Click += _toolStripMenuItemClick;
               // The Tag links the menu item back to its description; the click handler depends on
               // it.
               toolStripItem.Tag = menuItem;
               break;
               }
            case ContextMenuCommandItemType.ToolStripSeparator:
               {
               toolStripItem = new ToolStripSeparator();
               break;
               }
            case ContextMenuCommandItemType.ToolStripDropDown:
               {
               // A drop-down item gets no click handler and no Tag, so only its
               // children run commands.
               toolStripItem = new ToolStripMenuItem(menuItem.Text, ImageUtils.BitmapSourceToBitmap(GalvaRio.UI.Platform.Images.GetImage(menuItem.Image)));
               foreach (ContextMenuCommandItem subMenuItem in menuItem.CommandItems)
                  {
                  // Recursion fills the drop-down's own item collection, so nesting can go to any
                  // depth the descriptions have.
                  CreateMenuItem(subMenuItem, ((toolStripItem as ToolStripMenuItem).DropDownItems));
                  }
               break;
               }
            }
         if (toolStripItem != null)
            {
            items.Add(toolStripItem);
            }
         }

      private void OnToolStripMenuItemClick(object sender, EventArgs e)
         {
         // Downcast the sender to a ToolStripMenuItem.
         ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
         if (menuItem == null)
            {
            return;
            }

         // Get the MenuItem from the ToolStripMenuItem's Tag.
         ContextMenuCommandItem commandItem = menuItem.Tag as ContextMenuCommandItem;
         // Items without a ContextMenuCommandItem in Tag, such as drop-down parents, are ignored.
         if (commandItem is null)
            {
            return;
            }

         // Call Handler Method
         if (_treeControl != null)
            {
            // BeginUpdate and the EndUpdate in finally bracket the command, so the tree is
            // released even when ClickDelegate throws.
            _treeControl.BeginUpdate();
            }

         try
            {
            using (GalvaRio.Utils.Cursor.SetCursor(BvCursors.WaitCursor))
               {
               // Every command gets MenuItemClickEventArgs.Empty; the command itself comes from
               // the item, not from the arguments.
               commandItem.ClickDelegate(MenuItemClickEventArgs.Empty);
               }
            }
         finally
            {
            if (_treeControl != null)
               {
               _treeControl.EndUpdate();
               }
            }

         }

      /// <summary>
      /// Menu strip
      /// </summary>
      public ContextMenuStrip MenuStrip
         {
         // Null until CreateContextMenu runs, and disposed after FreeEvents.
         get
            {
            return _contextMenuStrip;
            }
         }

      /// <summary>
      /// Contructor
      /// </summary>
      public ContextMenuWrapper()
         {
         }
      #endregion
      }
   }
