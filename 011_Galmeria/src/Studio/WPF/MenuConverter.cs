/*
 * Converts a ContextMenuCommandItem tree into WPF controls. Object items become MenuItems with a
 * 16x16 icon whose click runs the item's ClickDelegate with the selected items and tree control.
 * Delimiters become Separators. Menu items become MenuItems whose children are built recursively
 * through the private overload, which wraps each result in a list and drops nulls, so an
 * unrecognised command type adds nothing to a submenu.
 */
using System;
using System.Collections.Generic;
using Galmeria.Studio.Tree;
using System.Windows.Controls;
using System.Windows;
using Galmeria.Studio.Utils;
using Galmeria.Studio.Forms;


namespace Galmeria.Studio.WPF
{
    public static class MenuConverter
    {

        public static Control CreateMenuItem(ContextMenuCommandItem menuItem, List<IItem> items = null, ITreeControl treeControl = null)
        {
            Control ctrl = null;
            switch (menuItem.CommandType)
            {
                case ContextMenuCommandItemType.Object:
                    ctrl = new MenuItem
                    {
                        Icon = new Image { Source = GalvaRio.UI.Platform.Images.GetImage((menuItem.Image)), Height = 16, Width = 16 },
                        Header = (menuItem.Text)
                    };


                    (ctrl as MenuItem).Click += (object s, RoutedEventArgs e) =>
                    {
                        // Any exception thrown by the command is logged and swallowed, so it does
                        // not propagate out of the WPF Click handler.
                        try
                        { 

                        menuItem.ClickDelegate(items != null ? new MenuItemClickEventArgs(items, treeControl) : new MenuItemClickEventArgs(null, treeControl));

                        }catch(Exception ex)
                        {
                            ExceptionLogger.Log(ex);
                        }


                    };
                    break;

                case ContextMenuCommandItemType.Delimiter:

                    ctrl = new Separator();
                    break;
                case ContextMenuCommandItemType.Menu:

                    // Unlike Object items, the submenu icon gets no explicit size.
                    ctrl = new MenuItem
                    {
                        Icon = new Image { Source = GalvaRio.UI.Platform.Images.GetImage((menuItem.Image)) },
                        Header = (menuItem.Text)
                    };



                    // Submenu entries get the parent's items, so their click handlers see the
                    // same selection.
                    foreach (ContextMenuCommandItem newItem in menuItem.CommandItems)
                    {

                        // Binds to the private overload because treeControl comes second, which
                        // avoids recursion into the public one; the parent's items are passed on.
                        var subItems = CreateMenuItem(newItem, treeControl, items);
                        foreach (Control subItem in subItems)
                        {
                            (ctrl as MenuItem).Items.Add(subItem);
                        }
                    }
                    break;
            }
            // Null for a command type not handled by the switch.
            return ctrl;

        }
        private static IEnumerable<Control> CreateMenuItem(ContextMenuCommandItem menuItem, ITreeControl treeControl, List<IItem> items)
        {
            List<Control> controlList = new List<Control>();

            Control item = CreateMenuItem(menuItem, items, treeControl);
            if (item != null)
            {
                controlList.Add(item);
            }
            return controlList;
        }
    }
}
