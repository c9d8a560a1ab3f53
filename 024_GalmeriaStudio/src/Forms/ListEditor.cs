/*
 * Adds a tool strip of Add, Copy, Erase, Up and Down buttons to a ListControl and carries out each
 * click on the control's Items and ListView. Initialize must run before Copier is set, because the
 * Copier setter changes copyButton. Add takes its new item from the first ItemCreator and Copy
 * takes it from the Copier delegate. Erase, Up and Down act on the first selected row, then
 * reselect the affected row and scroll it into view.
 */
namespace Galmeria.Studio.Forms
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using C = Galmeria;
    using Galmeria.Studio.Tree;

    /// <summary>
    /// Controls editor: Add, Copy, Remove, Up, Down
    /// </summary>
    public class ListEditor : ListControlExtension
    {
        /// <summary>
        /// Delegate that duplicates the selected item; while it is null, Copy clicks do nothing.
        /// </summary>
        ItemCopier _copier;
        public ToolStripItem addButton, eraseButton, upButton, downButton, copyButton;
        /// <summary>
        /// Add uses only the entry at index 0; an empty list makes Add do nothing.
        /// </summary>
        List<ItemCreator> _creator = new List<ItemCreator>();

        public ListEditor(ListControl listControl)
            :
            base(listControl)
        {
        }

        public void Initialize(bool dropDownAdd)
        {
            var strip = AddToolStrip();
            strip.Name = "listEditor";

            // The drop-down variant only shows an arrow; its Click still goes to AddButtonClick,
            // as the plain button's does.
            if (dropDownAdd)
            {
                var addDownButton = new ToolStripDropDownButton();
                addDownButton.ShowDropDownArrow = true;
                addButton = addDownButton;
            }
            else
            {
                addButton = new ToolStripButton();
            }
            CreateButton.Add(addButton);
            addButton.Click += AddButtonClick;

            copyButton = new ToolStripButton();
            CreateButton.Copy(copyButton);
            copyButton.Click += CopyButtonClick;

            eraseButton = new ToolStripButton();
            CreateButton.Erase(eraseButton);
            eraseButton.Click += EraseButtonClick;

            upButton = new ToolStripButton();
            CreateButton.Up(upButton);
            upButton.Click += UpButtonClick;

            downButton = new ToolStripButton();
            CreateButton.Down(downButton);
            downButton.Click += DownButtonClick;

            strip.Items.AddRange(new[] { addButton, copyButton, eraseButton, upButton, downButton });
        }

        public ItemCopier Copier
        {
            get { return _copier; }
            set
            {
                _copier = value;
                // copyButton is null until Initialize runs, so setting Copier before then throws a
                // NullReferenceException.
                copyButton.Enabled = _copier != null;
            }
        }

        public List<ItemCreator> Creator
        {
            get { return _creator; }
        }

        void AddButtonClick(object sender, EventArgs e)
        {
            if (Creator.Count <= 0) return;

            var newItem = Creator[0]();
            // A creator may return null to cancel, which leaves the list and the selection
            // unchanged.
            if (newItem == null) return;
            _listControl.Items.Add(newItem);
            // Selects the last ListView row, where the appended item is expected to appear.
            SelectItem(_listControl.ListView.Items.Count - 1);
        }

        void CopyButtonClick(object sender, EventArgs e)
        {
            if (_copier == null) return;
            if (_listControl.ListView.SelectedIndices.Count <= 0) return;
            var original = _listControl.SelectedItem;
            var newItem = _copier(original);
            // A null copy cancels; otherwise the copy is appended at the end while the selection
            // stays on the original.
            if (newItem == null) return;
            _listControl.Items.Add(newItem);
        }

        void EraseButtonClick(object sender, EventArgs e)
        {
            if (_listControl.ListView.SelectedIndices.Count <= 0) return;
            var index = _listControl.ListView.SelectedIndices[0];
            _listControl.Items.Remove(_listControl.Items[index]);
            var cnt = _listControl.ListView.Items.Count;
            if (cnt == 0) return;
            // Erasing the last row leaves index equal to the new count: with 5 rows, erasing index
            // 4 gives cnt 4, so row 3 is selected. Otherwise the row that slid into the erased
            // slot is selected.
            if (index == cnt) index--;
            SelectItem(index);
        }

        void UpButtonClick(object sender, EventArgs e)
        {
            if (_listControl.ListView.SelectedIndices.Count <= 0) return;
            var index = _listControl.ListView.SelectedIndices[0];
            if (index == 0) return;
            // The prefix decrement swaps rows index and index-1, then leaves index on the moved
            // item's new row: starting from 3, rows 3 and 2 swap and row 2 is selected.
            _listControl.SwapItems(index, --index);
            SelectItem(index);
        }

        void DownButtonClick(object sender, EventArgs e)
        {
            if (_listControl.ListView.SelectedIndices.Count <= 0) return;
            var index = _listControl.ListView.SelectedIndices[0];
            // The last row cannot move down.
            if (index == _listControl.ListView.Items.Count - 1) return;
            _listControl.SwapItems(index, ++index);
            SelectItem(index);
        }

        void SelectItem(int index)
        {
            // Clearing first leaves exactly one row selected, even if the ListView allows multiple
            // selection.
            _listControl.ListView.SelectedItems.Clear();
            _listControl.ListView.Items[index].Selected = true;
            _listControl.ListView.EnsureVisible(index);
        }
    }
}
