using System;
using System.Collections.Generic;
using Galmeria.Studio.Forms;

namespace Galmeria.Studio.Tree
{
    /// <summary>
    /// Passed to a menu command's click delegate: the items the command acts on (the selection)
    /// and the tree it was called from; either may be null.
    /// </summary>
    public class MenuItemClickEventArgs : EventArgs
    {
        public new static readonly MenuItemClickEventArgs Empty = new MenuItemClickEventArgs(new List<IItem>(), null);

        public MenuItemClickEventArgs(List<IItem> items, ITreeControl treeControl)
        {
            Items = items;
            TreeControl = treeControl;
        }

        public List<IItem> Items { get; private set; }

        public ITreeControl TreeControl { get; private set; }
    }
}
