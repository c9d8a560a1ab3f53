using System.Drawing;
using System.IO;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace Galmeria.Studio.Forms.Docking
{
    /// <summary>
    /// The docking of a form, handed on to DockPanelSuite: the inner control fills the document area, the bars
    /// dock at the sides. The layout is written to ConfigFile by SaveConfig.
    /// </summary>
    public class DockingManager
    {
        private readonly DockPanel _dockPanel = new DockPanel();
        private readonly ContentCollection _contents = new ContentCollection();
        private DockContent _inner;
        private Control _innerControl;

        public DockingManager(Control container)
        {
            _dockPanel.Dock = DockStyle.Fill;
            _dockPanel.DocumentStyle = DocumentStyle.DockingWindow;
            _dockPanel.Theme = new PlainTheme(_dockPanel.Theme);
            container.Controls.Add(_dockPanel);
        }

        public DockPanel DockPanel
        {
            get { return _dockPanel; }
        }

        public ContentCollection Contents
        {
            get { return _contents; }
        }

        public string ConfigFile { get; set; }

        /// <summary>The control in the middle, shown as the one document of the panel, without a close button.</summary>
        public Control InnerControl
        {
            get { return _innerControl; }
            set
            {
                if (_inner == null)
                {
                    _inner = new DockContent();
                    _inner.CloseButton = false;
                    _inner.CloseButtonVisible = false;
                }
                _inner.Controls.Clear();
                _innerControl = value;
                if (value == null)
                    return;
                value.Dock = DockStyle.Fill;
                _inner.Controls.Add(value);
                _inner.Show(_dockPanel, DockState.Document);
            }
        }

        /// <summary>Adds the control as a bar docked at the right and shows it.</summary>
        public Content AddBar(Control control, string title, Image icon)
        {
            var content = _contents.Add(new Content(control, title, icon));
            content.DockContent.Show(_dockPanel, DockState.DockRight);
            return content;
        }

        public void ShowBar(Control control)
        {
            Content content = _contents[control];
            if (content != null)
                content.DockContent.Show(_dockPanel);
        }

        public void HideBar(Control control)
        {
            Content content = _contents[control];
            if (content != null)
                content.DockContent.Hide();
        }

        public void SaveConfig()
        {
            if (string.IsNullOrEmpty(ConfigFile))
                return;
            Directory.CreateDirectory(Path.GetDirectoryName(ConfigFile));
            _dockPanel.SaveAsXml(ConfigFile);
        }

        /// <summary>
        /// DockPanelSuite 3.1.1 shows no content while DockPanel.Theme is still its own plain default theme, and ships
        /// no public theme (its themes are separate packages). This theme takes the plain theme's parts.
        /// </summary>
        private class PlainTheme : ThemeBase
        {
            public PlainTheme(ThemeBase plain)
            {
                DockPanelExtender from = plain.Extender;
                Extender.AutoHideStripFactory = from.AutoHideStripFactory;
                Extender.AutoHideWindowFactory = from.AutoHideWindowFactory;
                Extender.WindowSplitterControlFactory = from.WindowSplitterControlFactory;
                Extender.DockWindowFactory = from.DockWindowFactory;
                Extender.DockPaneSplitterControlFactory = from.DockPaneSplitterControlFactory;
                Extender.DockPaneCaptionFactory = from.DockPaneCaptionFactory;
                Extender.DockPaneStripFactory = from.DockPaneStripFactory;
                Extender.DockIndicatorFactory = from.DockIndicatorFactory;
                Extender.DockOutlineFactory = from.DockOutlineFactory;
                Extender.PaneIndicatorFactory = from.PaneIndicatorFactory;
                Extender.PanelIndicatorFactory = from.PanelIndicatorFactory;
            }
        }
    }
}
