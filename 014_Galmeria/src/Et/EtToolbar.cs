/*
 * Toolbar form of the named menu. Both item factories build command items that show only their
 * image. One factory marks the item as a plain menu item and the other as a drop-down item.
 */
using System;
using Galmeria.Studio.Tree;
using System.Drawing;

namespace Galmeria.Et
{
    public class EtToolbar: EtMenu, IEtToolbar
    {
        #region Constructors
        public EtToolbar(string name) : base(name)
        {
        }

        #endregion

        public override ContextMenuCommandItem CreateMenuItem(string text, Enum image, MenuItemClickDelegate clickDelegate)
        {
            // The text and click delegate are still passed on, but the Image display style means
            // only the image is drawn.
            return new ContextMenuCommandItem(text, image, clickDelegate)
            {
                CommandType = ContextMenuCommandItemType.MenuItem,
                DisplayStyle = ItemDisplayStyle.Image,
            };
        }

        public override ContextMenuCommandItem CreateDropDownItem(string text, Enum image, MenuItemClickDelegate clickDelegate)
        {
            return new ContextMenuCommandItem(text, image, clickDelegate)
            {
                DisplayStyle = ItemDisplayStyle.Image,
                CommandType = ContextMenuCommandItemType.DropDownItem
            };
        }

    }
}
