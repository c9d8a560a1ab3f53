/*
 * Wraps a WinForms tab control so that each TabPage panel added to the TabPages collection gets
 * its own WinForms host tab, inserted at the same index. Inserts, removals and clears raised by
 * the collection keep the host tabs in step, so position i means the same page on both sides.
 * Every change of selection, whether from a click or from code, goes through UpdateSelection, and
 * that method raises SelectionChanged only when the selected page really changes. A small button
 * pinned over the top right corner raises ClosePressed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Galmeria.Studio.Forms.Browser
{
    /// <summary>
    /// A page of the tab control: a panel holding one control, with the title its tab shows.
    /// </summary>
    public class TabPage : Panel
    {
        /// <summary>
        /// The tab text shown for the page; the owning control copies it into the host tab.
        /// </summary>
        private string _title;

        public TabPage(string title, Control control)
        {
            _title = title;
            control.Dock = DockStyle.Fill;
            Controls.Add(control);
        }

        public event EventHandler TitleChanged;

        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                // TabControl listens to this event to copy the new title into the host tab's text.
                if (TitleChanged != null) TitleChanged(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// Tabs over the pages of TabPages, with a close button for the selected page (ClosePressed); built on the
    /// WinForms tab control. SelectionChanged follows every change of SelectedTab.
    /// </summary>
    public class TabControl : Panel
    {
        /// <summary>
        /// The host tab at each index holds the TabPage at that same index of _pages, so an index
        /// taken from one can be used on the other.
        /// </summary>
        private readonly System.Windows.Forms.TabControl _tabs = new System.Windows.Forms.TabControl();
        private readonly Button _close = new Button();
        private readonly TabPageCollection _pages = new TabPageCollection();
        /// <summary>
        /// The last selection reported; UpdateSelection compares against it so that
        /// SelectionChanged does not fire twice for the same page.
        /// </summary>
        private TabPage _selected;

        public TabControl()
        {
            _tabs.Dock = DockStyle.Fill;
            // Both user clicks and writes to SelectedIndex arrive here.
            _tabs.SelectedIndexChanged += delegate { UpdateSelection(); };
            _close.Text = "×";
            _close.Size = new Size(20, 20);
            _close.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            // Width is the panel's width at construction; the Top | Right anchor then keeps the
            // button at the right edge as the panel resizes.
            _close.Location = new Point(Width - _close.Width, 0);
            _close.Click += delegate { if (ClosePressed != null) ClosePressed(this, EventArgs.Empty); };
            Controls.Add(_close);
            Controls.Add(_tabs);
            // The tab control fills the whole panel, so the button must sit above it in z-order or
            // it would be hidden.
            _close.BringToFront();
            _pages.Inserted += OnPageInserted;
            _pages.Removed += OnPageRemoved;
            // After a clear SelectedIndex is -1, so UpdateSelection sets the selection to null.
            _pages.Cleared += delegate { _tabs.TabPages.Clear(); UpdateSelection(); };
        }

        public event EventHandler ClosePressed;
        public event EventHandler SelectionChanged;

        public TabPageCollection TabPages
        {
            get { return _pages; }
        }

        /// <summary>Draws a one-pixel border as the IDE does.</summary>
        public bool IDEPixelBorder
        {
            get { return BorderStyle == BorderStyle.FixedSingle; }
            set { BorderStyle = value ? BorderStyle.FixedSingle : BorderStyle.None; }
        }

        public TabPage SelectedTab
        {
            get { return _selected; }
            set
            {
                // A page that is not in the collection gives -1 and leaves the tab unchanged.
                // UpdateSelection still runs, so SelectedTab goes back to the page whose tab is
                // actually selected.
                int index = _pages.IndexOf(value);
                if (index >= 0)
                    _tabs.SelectedIndex = index;
                UpdateSelection();
            }
        }

        /// <summary>A mouse press at the point (of the window hWnd) selects the tab there.</summary>
        public void ExternalMouseTest(IntPtr hWnd, Point mousePos)
        {
            // GetTabRect returns rectangles in the tab control's client coordinates, so mousePos
            // must use those too.
            for (int i = 0; i < _tabs.TabCount; i++)
                if (_tabs.GetTabRect(i).Contains(mousePos))
                    SelectedTab = _pages[i];
        }

        /// <summary>True where a double click falls on a tab.</summary>
        public bool WantDoubleClick(IntPtr hWnd, Point mousePos)
        {
            for (int i = 0; i < _tabs.TabCount; i++)
                if (_tabs.GetTabRect(i).Contains(mousePos))
                    return true;
            return false;
        }

        private void OnPageInserted(int index, object value)
        {
            var page = (TabPage)value;
            var host = new System.Windows.Forms.TabPage(page.Title);
            page.Dock = DockStyle.Fill;
            host.Controls.Add(page);
            // Keeps the host's tab text in step with later changes to the title.
            page.TitleChanged += delegate { host.Text = page.Title; };
            _tabs.TabPages.Insert(index, host);
            UpdateSelection();
        }

        private void OnPageRemoved(int index, object value)
        {
            // The host is found by index, which relies on both collections having the same order.
            System.Windows.Forms.TabPage host = _tabs.TabPages[index];
            // Taking the page out first means disposing the host, which disposes its child
            // controls, leaves the page itself intact.
            host.Controls.Remove((TabPage)value);
            _tabs.TabPages.Remove(host);
            host.Dispose();
            UpdateSelection();
        }

        private void UpdateSelection()
        {
            int index = _tabs.SelectedIndex;
            // -1, or an index past the end of _pages, gives no selection.
            TabPage selected = index >= 0 && index < _pages.Count ? _pages[index] : null;
            if (selected == _selected)
                return;
            _selected = selected;
            if (SelectionChanged != null) SelectionChanged(this, EventArgs.Empty);
        }
    }
}
