/*
 * Builds the main form's parts, and BuildMainForm must run first because every other step uses the
 * form it creates. The menu and tool bar wrap the form's menu strip and top tool-strip panel in
 * adapters, join the studio's bar list and are created. BuildBrowser places a new browser inside
 * the docking area and creates Upp if it is set. It then creates every other DockBarAdapter in the
 * bar list, skipping Upp so it is not created twice.
 */
using Galmeria.Studio.UI.Forms;
using Galmeria.Studio.UI.Bars;
using Galmeria.Studio.Core;
using Galmeria.Studio.UI.Controls;
using Galmeria.Studio.UI.Bars.Dock;
using Galmeria.Studio.UI.Bars.Tool;
using Galmeria.Studio.UI.Bars.Menu;

namespace Galmeria.Studio.UI
{
	class WindowBuilder : IWindowBuilder
	{
		private MainForm _MainForm;
		IMainForm IWindowBuilder.MainForm { get { return _MainForm; } }
		public MainForm MainForm { get { return _MainForm; } }
		public void BuildMainForm()
		{
			_MainForm = new MainForm();
		}
		public void BuildMainMenu()
		{
			ICommandBar bar = new MainMenuAdapter(_MainForm.MainMenuStrip);
			Core.Studio.Instance.Bars.Add(bar);
			bar.Create();
			_MainForm.MainMenu = bar;
		}
		public void BuildToolBar()
		{
			ICommandBar bar = new ToolBarAdapter(_MainForm.toolStripContainer.TopToolStripPanel);
			Core.Studio.Instance.Bars.Add(bar);
			bar.Create();
			_MainForm.ToolBar = bar;
		}
		public void BuildStatus() { }
		public void BuildBrowser()
		{
			Browser browser = new Browser();
			browser.Create();
			_MainForm.Docking.InnerControl = browser;
			_MainForm.Browser = browser;
			if (_MainForm.Upp != null)
				_MainForm.Upp.Create();
			foreach (ICommandBar bar in Core.Studio.Instance.Bars)
				if (bar == _MainForm.Upp || !(bar is DockBarAdapter))
					continue;
				else
					bar.Create();
		}
	}
}
