using System.Collections.Generic;
using System.Windows.Forms;
using Galmeria.Acad;

namespace Galmeria.Et
{
	/// <summary>
	/// The tabs of the electrical model dialog: one page per IEtTab, each tab given the dialog's net and
	/// "show on plan" handler; the selection path is that of the tab in front.
	/// </summary>
	public class EtModelTabControl : TabControl
	{
		private readonly List<IEtTab> _tabs = new List<IEtTab>();
		private AcadNet _acadNet;
		private ShowObjectsOnPlanDelegate _showObjectsOnPlan;

		public AcadNet AcadNet
		{
			get { return _acadNet; }
			set
			{
				_acadNet = value;
				foreach (IEtTab tab in _tabs)
					tab.AcadNet = value;
			}
		}

		public ShowObjectsOnPlanDelegate ShowObjectsOnPlan
		{
			get { return _showObjectsOnPlan; }
			set
			{
				_showObjectsOnPlan = value;
				foreach (IEtTab tab in _tabs)
					tab.ShowObjectsOnPlan = value;
			}
		}

		public void AddTab(IEtTab tab)
		{
			_tabs.Add(tab);
			tab.ShowObjectsOnPlan = _showObjectsOnPlan;
			if (_acadNet != null)
				tab.AcadNet = _acadNet;
			var page = new TabPage(tab.Text) { Name = tab.Text };
			tab.Control.Dock = DockStyle.Fill;
			page.Controls.Add(tab.Control);
			TabPages.Add(page);
		}

		/// <summary>
		/// The title of the tab in front; setting it brings the tab of that title to the front.
		/// </summary>
		public new string SelectedTab
		{
			get { return base.SelectedTab != null ? base.SelectedTab.Text : null; }
			set
			{
				foreach (TabPage page in TabPages)
				{
					if (page.Text == value)
					{
						base.SelectedTab = page;
						return;
					}
				}
			}
		}

		private IEtTab CurrentTab
		{
			get
			{
				int index = SelectedIndex;
				return index >= 0 && index < _tabs.Count ? _tabs[index] : null;
			}
		}

		public GlobalId[] GetSelectedPath()
		{
			var tab = CurrentTab;
			return tab != null ? tab.GetSelectedPath() : null;
		}

		public void SetSelectedItemByGlobalIds(GlobalId[] path)
		{
			var tab = CurrentTab;
			if (tab != null)
				tab.SetSelectedItemByGlobalIds(path);
		}
	}
}
