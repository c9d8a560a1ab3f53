/*
 * Builds the studio's windows and installs plug-in UI declared as assembly attributes. OnConnect
 * creates the main form. OnStartUp then sets the history folder, installs the bars and controls
 * each plug-in assembly declares, and calls the builder for menu, tool bar, status and browser. It
 * ends by giving each docking bar a "MainMenu\Вид\" entry and a "ToolBar\View\" button. The form,
 * factory, bar list and command processor are static and shared by every instance; OnDisconnect
 * clears the bar list.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

using Galmeria.Studio.Attributes;
using Galmeria.Studio.Commands;
using Galmeria.Studio.UI;
using Galmeria.Reflection;
using Galmeria.Studio.UI.Bars.Dock;
using Galmeria.Studio.UI.Forms;
using Galmeria.Studio.UI.Bars;
using Galmeria.Studio.Utils;

namespace Galmeria.Studio.Core
{
	public class UIExtension : IExtension
	{
		#region fields
		private static MainForm _MainForm = null;
		private static UI.WindowBuilder _WindowBuilder = new UI.WindowBuilder();
		private static WindowFactory _WindowFactory = new WindowFactory();
		private static UI.Bars.BarList _Bars = new BarList();
		private static CommandProcessor _CommandProcessor = new CommandProcessor();
		#endregion

		/// <summary>
		/// Exposed publicly as IMainForm and internally as the concrete form; both are null until
		/// OnConnect has run.
		/// </summary>
		public static IMainForm MainForm { get { return _MainForm; } }

		internal static MainForm Form { get { return _MainForm; } }
		internal static CommandProcessor CommandProcessor { get { return _CommandProcessor; } }
		internal static UI.Bars.BarList Bars { get { return _Bars; } }

		#region implements IExtension

		public void OnAddInsUpdate(IStudio studio, IPlugIn addin)
		{
		}

		public void OnConnect(IStudio studio)
		{
			_WindowBuilder.BuildMainForm();
			_MainForm = _WindowBuilder.MainForm;
		}

		public void OnDisconnect(IStudio studio)
		{
			_Bars.Clear();
		}

		public void OnStartUp(IStudio studio)
		{
			History.HistoryDir = Studio.Instance.Directories.LocalUserSettings;
		   foreach (IPlugIn addin in studio.PlugIns.PlugIns)
				InstallAddIn(addin);
			// Runs after all add-ins are installed and before the loop below, which only sees the
			// bars in studio.Bars by then.
			CreateMainForm();

			ControlAttribute CmdViewAtr;
			ICommandControl view;
			ControlAttribute ToolViewAtr;
			ICommandControl viewtool;
			ICommand cmd;

			cmd = new ShowBarCommand();
			// One ShowBarCommand instance serves every generated menu entry and button, and only
			// IDockingWindow bars get them.
			foreach (ICommandBar bar in studio.Bars)
				if (bar is IDockingWindow)
				{
					CmdViewAtr = new ControlAttribute("MainMenu\\Вид\\" + bar.Text);
					view = _WindowFactory.CreateControl(CmdViewAtr, cmd);
					view.Text = bar.Text;
					if (bar.Icon != null)
						view.Icon = bar.Icon;
					
					ToolViewAtr = new ControlAttribute("ToolBar\\View\\" + bar.Text);
					viewtool = _WindowFactory.CreateControl(ToolViewAtr, cmd);
					viewtool.Text = bar.Text;
					if (bar.Icon != null)
						viewtool.Icon = bar.Icon;
					// Only the tool-bar control gets Create here; the menu control is left as
					// CreateControl returned it.
					viewtool.Create();
				}
		}

		public void OnShutDown(IStudio studio)
		{
		}
		#endregion

		private void CreateMainForm()
		{
			_WindowBuilder.BuildMainMenu();
			_WindowBuilder.BuildToolBar();
			_WindowBuilder.BuildStatus();
			_WindowBuilder.BuildBrowser();
		}

		private void InstallAddIn(IPlugIn addin)
		{
			InstallAssembly(addin.Assembly);
		}

		private void InstallAssembly(Assembly assembly)
		{
			InstallBars(assembly);
			InstallControls(assembly);
		}

		private void InstallBars(Assembly assembly)
		{
			// Inherited bar attributes are included, and bars are installed in order of their
			// resource-resolved names; two names resolving to the same key make SortedList.Add
			// throw.
			BarAttribute[] barAttributes = (BarAttribute[])assembly.GetCustomAttributes(typeof(BarAttribute), true);
			SortedList sortedList = new SortedList();
			string key;
			foreach (BarAttribute attribute in barAttributes)
			{
				key = ResourceExtractor.ExtractString(attribute.Name);
				sortedList.Add(key, attribute);
			}
			foreach(BarAttribute attribute in sortedList.Values)
				InstallBar(attribute, assembly);
		}

		private void InstallControls(Assembly assembly)
		{
			// Inherited attributes are not read here, and any BarAttribute is skipped because
			// InstallBars already handles bars.
			ControlAttribute[] controlAttributes = (ControlAttribute[])assembly.GetCustomAttributes(typeof(ControlAttribute), false);
			foreach (ControlAttribute attribute in controlAttributes)
				if (!(attribute is BarAttribute))
					InstallControl(attribute, assembly);
		}
 
		private void InstallBar(BarAttribute attr, Assembly assembly)
		{
			attr.Assembly = assembly;
			_WindowFactory.CreateBar(attr);
		}

		private void InstallControl(ControlAttribute attr, Assembly assembly)
		{
			attr.Assembly = assembly;
			_WindowFactory.CreateControl(attr);
		}
	}
}
