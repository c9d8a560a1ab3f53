/*
 * Event data for building a tree item's context menu: handlers read Context and append entries to
 * ContextMenu.
 */
namespace Galmeria.Studio.Forms
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Controls;
    using C = Galmeria;
    using Galmeria.Studio.Tree;

    /// <summary>
    /// ShowContextMenuEventArgs
    /// </summary>
    public class ShowContextMenuEventArgs : EventArgs
    {
        public ShowContextMenuEventArgs()
        {
            // Created here with a private setter, so handlers always find a list to add to but
            // cannot replace it.
            ContextMenu = new List<ContextMenuCommandItem>();
        }

        /// <summary>
        /// Tree context
        /// </summary>
        public IItem Context { get; set; }

        /// <summary>
        /// Context menu
        /// </summary>
        public List<ContextMenuCommandItem> ContextMenu { get; private set; }
    }
}
