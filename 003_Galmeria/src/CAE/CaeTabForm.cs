using System.Windows.Forms;

namespace Galmeria.CAE
{
    /// <summary>A dialog of named tabs, each holding one page control (014's canal trace pages).</summary>
    public class CaeTabForm : Form
    {
        private readonly TabControl _tabs = new TabControl { Dock = DockStyle.Fill };

        public CaeTabForm()
        {
            Text = "Состав";
            Width = 720;
            Height = 520;
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(_tabs);
        }

        public void AddTab(string name, Control control)
        {
            TabPage page = new TabPage(name) { Name = name };
            control.Dock = DockStyle.Fill;
            page.Controls.Add(control);
            _tabs.TabPages.Add(page);
        }

        /// <summary>The page control of the named tab; null when there is none.</summary>
        public Control GetTabControl(string name)
        {
            TabPage page = _tabs.TabPages[name];
            return page == null || page.Controls.Count == 0 ? null : page.Controls[0];
        }
    }
}
