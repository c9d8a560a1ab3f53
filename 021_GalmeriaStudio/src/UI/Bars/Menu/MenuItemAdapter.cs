/*
 * Menu implementation of a bar control that builds a ToolStrip item in Create and attaches it to
 * the parent bar's control. A caption of "-" produces a separator; any other caption produces a
 * menu item whose Click runs Execute. Visible and Enabled read and write the created item
 * directly, so they need Create to have run first; Text and Icon also update the stored value and
 * touch the item only once it exists.
 */
using System;
using System.Collections.Generic;

using Galmeria.Studio.Core;
using System.Windows.Forms;

namespace Galmeria.Studio.UI.Bars.Menu
{
    class MenuItemAdapter : ControlAdapter
    {

        #region Construct and Initialize

        public MenuItemAdapter(
            ICommandBar parent, 
            string name,
            ICommand command)
            : base(parent,name,command)
        {
        }


        /// <summary>
        /// Parent.Control must already be a ToolStrip or ToolStripMenuItem, so the parent bar has
        /// to be created before its items.
        /// </summary>
        public override void Create()
        {
            ToolStripItem menu = null;

            // Checked only here; setting Text to "-" later just changes the item's text and does
            // not turn it into a separator.
            if (Text == "-")
            {
                menu = new ToolStripSeparator();
                Control = menu;
            }
            else
            {
               ToolStripMenuItem  menuItem = new ToolStripMenuItem(Text);
               menu = menuItem;
                Control = menuItem;

                menuItem.Click += new EventHandler(OnClick);
                if (Icon != null)
                {
                    // The icon is scaled to 16x16, added to a 32-bit ImageList with magenta as the
                    // mask colour, and the image read back from the list is assigned, so magenta
                    // pixels show as transparent.
                    System.Drawing.Image icon = new System.Drawing.Bitmap(Icon, new System.Drawing.Size(16, 16));

                    ImageList il = new ImageList();
                    il.ColorDepth = ColorDepth.Depth32Bit;
                    il.ImageSize = new System.Drawing.Size(16, 16);
                    int index = il.Images.Add(icon, System.Drawing.Color.Magenta);
                    icon = il.Images[index];

                    menu.Image = icon;
                }

            }

            AddMenuItem(Parent.Control, menu);
        }
        #endregion


        /// <summary>
        /// After Create, a new icon replaces the item's image with a 16x16 scaled copy without the
        /// ImageList step; before Create only the stored icon changes.
        /// </summary>
        public override System.Drawing.Image Icon
        {
            get
            {
                return base.Icon;
            }
            set
            {
                base.Icon = value;
                if (Control is ToolStripItem)
                {
                    (Control as ToolStripItem).Image = new System.Drawing.Bitmap(value, new System.Drawing.Size(16, 16));
                }
            }
        }

        /// <summary>
        /// Nothing is stored in the adapter; the value lives only on the ToolStripItem.
        /// </summary>
        public override bool Visible
        {
            get
            {
                return (Control as ToolStripItem).Visible;
            }
            set
            {
                (Control as ToolStripItem).Visible = value;
            }
        }

        public override bool Enabled
        {
            get
            {
                return (Control as ToolStripItem).Enabled;
            }
            set
            {
                (Control as ToolStripItem).Enabled = value;
            }
        }

        /// <summary>
        /// Stores the caption and, once the item exists, copies it to the ToolStripItem.
        /// </summary>
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
                if (Control != null)
                {
                    (Control as ToolStripItem).Text = value;
                }
            }
        }



        #region Event handlers

        void OnClick(object sender, EventArgs e)
        {
            Execute();
        }
        #endregion

        public override void Hide()
        {
            Visible = false;
        }
        public override void Show()
        {
            Visible = true;
        }

        #region Internal

        /// <summary>
        /// A ToolStrip parent (a MenuStrip is one) takes the item in its top-level Items; otherwise
        /// the parent is treated as a ToolStripMenuItem and the item goes into its drop-down.
        /// </summary>
        internal static void AddMenuItem(object control, ToolStripItem item)
        {
            ToolStrip strip = control as ToolStrip;
            if (strip != null)
            {
                strip.Items.Add(item);
            }
            else
            {
                ToolStripMenuItem menuItem = control as ToolStripMenuItem;
                menuItem.DropDownItems.Add(item);
            }
        }

        /// <summary>
        /// Mirrors AddMenuItem, removing the item from the same collection it would have been added
        /// to.
        /// </summary>
        internal static void RemoveMenuItem(object control, ToolStripItem item)
        {
            ToolStrip strip = control as ToolStrip;
            if (strip != null)
            {
                strip.Items.Remove(item);

            }
            else
            {
                ToolStripMenuItem menuItem = control as ToolStripMenuItem;
                menuItem.DropDownItems.Remove(item);
            }
        }
        #endregion
    }
}
