/*
 * Turns a ContextMenuCommandItem into a WPF menu control. A command becomes a MenuItem wired to
 * its click delegate, and a separator becomes a Separator. A container becomes a MenuItem filled
 * by recursing into its command items. The private overload, told apart by its parameter order,
 * wraps each recursive result in a list and drops nulls.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Tree;
using static GalvaRio.Utils;

namespace Galmeria.Studio.WPF
{
    public static class MenuConverter
    {
        public static Control CreateMenuItem(ContextMenuCommandItem menuItem, List<IItem> items = null, ITreeControl treeControl = null)
        {
            Control retVal = null;

            // A command type not handled below leaves retVal null.
            switch (menuItem.CommandType)
            {
            case ContextMenuCommandItemType.Command:
                retVal = new MenuItem
                {
                    Icon = new Image { Source = Images.GetImage(menuItem.Image), Height = 16, Width = 16 },
                    Header = menuItem.Text
                };

                (retVal as MenuItem).Click += (s, e) =>
                {
                    // Exceptions from the delegate are logged rather than thrown out of the Click
                    // event; the handler uses the items and tree control captured when the menu
                    // was built.
                    try
                    {
                        menuItem.ClickDelegate(items != null ? new MenuItemClickEventArgs(items, treeControl) : new MenuItemClickEventArgs(null, treeControl));
                    }
                    catch (Exception ex)
                    {
                        Utils.ExceptionLogger.Log(ex);
                    }
                };

                break;


            case ContextMenuCommandItemType.Separator:
                retVal = new Separator();
                break;

            case ContextMenuCommandItemType.Container:
                // Unlike command entries, the container icon gets no fixed size.
                retVal = new MenuItem { Icon = new Image { Source = Images.GetImage(menuItem.Image) }, Header = menuItem.Text };

                // A Container item that is not a ContextMenuCommandCollection throws
                // InvalidCastException here.
                foreach (var item in ((ContextMenuCommandCollection)menuItem).CommandItems)
                {
                    // Children get the parent's items, so nested commands see the same selection.
                    var controls = CreateMenuItem(item, treeControl, items);

                    foreach (var control in controls)
                    {
                        (retVal as MenuItem).Items.Add(control);
                    }
                }
                break;
            }

            return retVal;
        }

        /// <summary>
        /// Returns zero or one control, so a child of an unhandled type is left out of the parent
        /// menu rather than added as null.
        /// </summary>
        static IEnumerable<Control> CreateMenuItem(ContextMenuCommandItem menuItem, ITreeControl treeControl, List<IItem> items)
        {
            var retVal = new List<Control>();

            var menuControl = CreateMenuItem(menuItem, items, treeControl);
            if (menuControl != null)
            {
                retVal.Add(menuControl);
            }

            return retVal;
        }

    }
}
