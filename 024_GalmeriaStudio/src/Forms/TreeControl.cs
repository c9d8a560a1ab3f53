/*
 * Windows Forms-style wrapper over a WPF tree control. The checkbox, sorting and root-visibility
 * properties, the expand methods and the AfterCheck event all forward to the inherited TreeControl
 * member, so their state lives in the wrapped control. ShowNodeToolTips is the one exception: it
 * is only stored here and is never passed on.
 */
using Galmeria.Kit;
using Galmeria.Studio.WPF.TreeControl;
using System;
using System.Windows;
using Studio.Kit.FormsToWpf;

namespace Galmeria.Studio.Forms
{
    public class TreeControl : FormsToWpfTreeControl
    {
        public bool CheckBoxes
        {
            get { return TreeControl.CheckBoxes; }
            set { TreeControl.CheckBoxes = value; }
        }

        #region Sorting Property Implementation

        public SortOrder Sorting
        {
            get { return TreeControl.Sorting; }
            set { TreeControl.Sorting = value; }
        }

        #endregion Sorting Property Implementation

        #region HasVisibleRoots Property Implementation

        public bool HasVisibleRoots
        {
            // Read-only here; its value comes from the wrapped control.
            get { return TreeControl.HasVisibleRoots; }
        }

        #endregion HasVisibleRoots Property Implementation

        #region ShowNodeToolTips Property Implementation

        /// <summary>
        /// Plain stored value that the wrapped control never sees.
        /// </summary>
        public bool ShowNodeToolTips { get; set; }
        #endregion ShowNodeToolTips Property Implementation



        public void ExpandRoot()
        {
            TreeControl.ExpandRoot();
        }

        public void ExpandLevel(int level)
        {
            TreeControl.ExpandLevel(level);
        }

        public void ExpandSelected()
        {
            TreeControl.ExpandSelected();
        }


        /// <summary>
        /// Handlers are attached to and removed from the wrapped control; none are kept in this
        /// class.
        /// </summary>
        public event EventHandler<EventArgs> AfterCheck
        {
            add { TreeControl.AfterCheck += value; }
            remove { TreeControl.AfterCheck -= value; }
        }

    }
}
