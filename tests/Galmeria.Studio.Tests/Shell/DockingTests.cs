/*
 * A test of DockingManager on a shown form. A bar added for a user control is hidden and shown
 * again, and it keeps that same control while the inner control stays visible. The layout saved
 * afterwards holds a "Panes" entry.
 */
using System.IO;
using System.Windows.Forms;
using Galmeria.Studio.Forms.Docking;
using Xunit;

namespace Galmeria.Studio.Tests.Shell
{
    public class DockingTests
    {
        [Fact]
        public void Bar_HiddenAndShownAgain_KeepsItsControlAndLayout()
        {
            StudioShell.Run(studio =>
            {
                using (var form = new Form())
                {
                    var docking = new DockingManager(form);
                    // The layout file lives under the session's temporary folder, which
                    // StudioShell deletes at process exit.
                    docking.ConfigFile = Path.Combine(StudioShell.Folder, "docking", "layout.xml");
                    var inner = new Label();
                    docking.InnerControl = inner;
                    var control = new UserControl();
                    form.Show();

                    Content bar = docking.AddBar(control, "Панель", null);
                    Assert.True(bar.Visible);
                    // HideBar and ShowBar are given the control, not the Content, so the bar is
                    // looked up by the control it holds.
                    docking.HideBar(control);
                    Assert.False(bar.Visible);
                    docking.ShowBar(control);
                    Assert.True(bar.Visible);
                    Assert.Same(control, bar.Control);
                    Assert.True(inner.Visible);

                    docking.SaveConfig();
                    Assert.Contains("Panes", File.ReadAllText(docking.ConfigFile));
                }
            });
        }
    }
}
