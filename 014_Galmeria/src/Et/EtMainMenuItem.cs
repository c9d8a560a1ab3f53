/*
 * Supplies the menu item factories for a named main-menu entry. Both the drop-down and the
 * top-level factory build a ContextMenuCommandItem with the MenuItem command type, showing image
 * and text, so an entry looks the same at either level. The name is passed straight to the EtMenu
 * base.
 */
using System;
using System.Windows.Forms;

using Galmeria.Acad;
using Galmeria.ModuleBase;
using Galmeria.Studio.Reflection;
using Galmeria.Electrica;
using Galmeria.Reflection;
using Galmeria.Data;
using Microsoft.Win32;
using Galmeria.ObjectLib.WireCommon;
using Galmeria.SCS.DbObjects;
namespace Galmeria.Et
{
    #region class EtMainMenuItem -----------------------------------------------
    public class EtMainMenuItem : EtMenu, IEtMainMenuItem
    {
        public EtMainMenuItem(String name)
            : base(name)
        {
        }
        #region Members of EtMenu
        public override Studio.Tree.ContextMenuCommandItem CreateDropDownItem(String text, Enum image, Studio.Tree.MenuItemClickDelegate clickDelegate)
        {
            // The object initializer sets CommandType and DisplayStyle after the constructor has
            // taken the text, image and click handler.
            return new Studio.Tree.ContextMenuCommandItem(text, image, clickDelegate)
            {
                CommandType = Studio.Tree.ContextMenuCommandItemType.MenuItem,
                DisplayStyle = Studio.Tree.ItemDisplayStyle.ImageAndText,
            };
        }
        public override Studio.Tree.ContextMenuCommandItem CreateMenuItem(String text, Enum image, Studio.Tree.MenuItemClickDelegate clickDelegate)
        {
            return new Studio.Tree.ContextMenuCommandItem(text, image, clickDelegate)
            {
                CommandType = Studio.Tree.ContextMenuCommandItemType.MenuItem,
                DisplayStyle = Studio.Tree.ItemDisplayStyle.ImageAndText,
            };
        }
        #endregion

    }
    #endregion
}
