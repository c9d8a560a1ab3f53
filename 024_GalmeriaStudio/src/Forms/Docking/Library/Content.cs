using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace Galmeria.Studio.Forms.Docking
{
    /// <summary>
    /// A docking bar: a control with its title and icon, shown in a DockPanelSuite DockContent.
    /// Closing it only hides it, so the bar can be shown again.
    /// </summary>
    public class Content
    {
        private readonly DockContent _dockContent = new DockContent();

        public Content(Control control, string title, Image icon)
        {
            Control = control;
            _dockContent.HideOnClose = true;
            _dockContent.TabText = title;
            Title = title;
            if (icon is Bitmap)
                _dockContent.Icon = Icon.FromHandle(((Bitmap)icon).GetHicon());
            control.Dock = DockStyle.Fill;
            _dockContent.Controls.Add(control);
        }

        public Control Control { get; private set; }

        public string Title
        {
            get { return _dockContent.Text; }
            set { _dockContent.Text = value; }
        }

        public bool Visible
        {
            get { return !_dockContent.IsHidden && _dockContent.DockPanel != null; }
        }

        internal DockContent DockContent
        {
            get { return _dockContent; }
        }
    }

    public class ContentCollection : CollectionWithEvents
    {
        public Content Add(Content value)
        {
            List.Add(value);
            return value;
        }

        public void Remove(Content value)
        {
            List.Remove(value);
        }

        public bool Contains(Content value)
        {
            return List.Contains(value);
        }

        public Content this[int index]
        {
            get { return List[index] as Content; }
        }

        /// <summary>The content holding the control, or null.</summary>
        public Content this[Control control]
        {
            get
            {
                foreach (Content content in List)
                    if (content.Control == control)
                        return content;
                return null;
            }
        }

        public int IndexOf(Content value)
        {
            return List.IndexOf(value);
        }
    }

    /// <summary>A window of a zone.</summary>
    public class Window : Panel
    {
    }

    /// <summary>A window showing contents as tabs.</summary>
    public class WindowContent : Window
    {
        private readonly ContentCollection _contents = new ContentCollection();

        public ContentCollection Contents
        {
            get { return _contents; }
        }
    }

    /// <summary>A docked area: the windows side by side in it.</summary>
    public class Zone : Panel
    {
        private readonly List<Window> _windows = new List<Window>();

        public List<Window> Windows
        {
            get { return _windows; }
        }
    }

    /// <summary>A part of a window's frame (caption, tab strip).</summary>
    public class WindowDetail : Control
    {
    }
}
