/*
 * Holds the single studio object that hosts plugins, the active item and selection, undo contexts,
 * settings and services. The first read of Instance constructs it, which hooks application-wide
 * exception logging, and then runs Start. Start sets defaults for the application info, reads the
 * settings file flags, adds the property grid bar, loads plugins and the general config, and runs
 * each extension's OnStartUp before declaring startup over. Most UI and workspace members forward
 * to UIExtension and WorkspaceExtension. Quitting closes the solution first, and only then shuts
 * extensions down, saves the layout and closes the main form.
 */
using System;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.IO;
using System.Security.Permissions;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Galmeria.Platform;
using Galmeria.Reflection;
using Galmeria.Studio.Commands;
using Galmeria.Studio.Core.Events;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Solution;
using Galmeria.Studio.Tree;
using Galmeria.Studio.UI;
using Galmeria.Studio.UI.Forms;
using Galmeria.Studio.Utils;

namespace Galmeria.Studio.Core
{
	internal sealed class Studio : Galmeria.Studio.Core.IStudio
	{
		public const int BranchVersion = 4;
		
		/// <summary>
		/// One manager for the whole studio; SetUndoContext picks its current context, which
		/// RedoCommand reads.
		/// </summary>
		public readonly Galmeria.Studio.Solution.UndoManager UndoManager = new Galmeria.Studio.Solution.UndoManager(200);

    private StudioEvents _Events = new StudioEvents();

    private ServiceContainer _Services = new ServiceContainer();

		private IReflector _reflector = new Reflector();
		/// <summary>
		/// Static, so the Instance getter can record timings around construction and Start; the
		/// PerfomanceMeasurement property returns this same object through the interface.
		/// </summary>
		private static readonly Measurement _measurement = new Measurement();
		/// <summary>
		/// Perfomance measurement service. Very helpful when measurenebt perfomance is required
		/// </summary>
		public static Measurement Measurement
		{
			get { return _measurement; }
		}
		public IPerfomanceMeasurement PerfomanceMeasurement
		{
			get { return Measurement; }
		}

    public bool Silent { get; set; }
		/// <summary>
		/// Backup action saved by StopBackup, and first by Start, and put back by RestoreBackup.
		/// </summary>
		private ConfigGeneral.MakeBackup _saveBackup;
		/// <summary>
		/// Turns backups off until RestoreBackup. Calls must pair: a second StopBackup before
		/// RestoreBackup saves None, and restoring then keeps backups off. Config must already
		/// exist, so Start must have passed its config step.
		/// </summary>
		public void StopBackup()
		{
			_saveBackup = Config.BackupAction;
			Config.BackupAction = ConfigGeneral.MakeBackup.None;
		}
		public void RestoreBackup()
		{
			Config.BackupAction = _saveBackup;
		}


		/// <summary>
		/// Plugin Management System (If you load other dlls at program)
		/// </summary>
		private PlugInSystem _plugIns;
		public PlugInSystem PlugIns
		{
			get { return _plugIns; }
			set { _plugIns = value; }
		}

    private static Studio _Studio = null;

    public static Studio Instance
    {
      get
      {
        if (_Studio == null)
        {
          try
          {
            // _Studio is set before Start runs, so plugin or explorer code that reads Instance
            // during Start gets this same object instead of building another.
            _Studio = new Studio();
            Measurement.DoPerfomanceRecord("Studio ctor");
            _Studio.Start();
            Measurement.DoPerfomanceRecord("Studio.Start");
          }
          catch (Exception exc)
          {
            // If Start throws, the half-started object stays in _Studio and is returned from then
            // on without Start running again. If the constructor throws, null is returned and the
            // next read tries again.
            ExceptionLogger.Log(exc, "Launch studio instance error");
          }
        }
        return _Studio;
      }
    }

    /// <summary>
    /// Constructor
    /// </summary>
    private Studio()
    {
      Galmeria.Studio.CultureHelper.SetRuCulture();

      // The plugin system shares the studio's reflector, the same object that Reflector exposes.
      _plugIns = new PlugInSystem( _reflector );
      ControlAppDomain();
    }

    /// <summary>
    /// Контролирует события на уровне всего кода приложения:
    /// - исключения
    /// </summary>
    [SecurityPermissionAttribute( SecurityAction.Demand, Flags = SecurityPermissionFlag.ControlAppDomain )]
    public void ControlAppDomain()
    {
      // Exceptions on the UI thread and unhandled ones on any thread of the domain both go to
      // ShowError, which only logs them.
      Application.ThreadException += new ThreadExceptionEventHandler( Application_ThreadException );
	  System.AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler( CurrentDomain_UnhandledException );
    }

    private void Application_ThreadException( object sender, ThreadExceptionEventArgs e )
    {
      ShowError( e.Exception );
    }

    private void CurrentDomain_UnhandledException( object sender, UnhandledExceptionEventArgs e )
    {
      // ExceptionObject need not be an Exception; the as-cast then passes null to the logger.
      ShowError( e.ExceptionObject as Exception );
    }

    private void ShowError( Exception exc )
    {
      ExceptionLogger.Log( exc );
    }


		public IAppInfo AppInfo
		{
			get 
			{
				return Galmeria.Studio.Core.AppInfo.appInfo;
			}
		}

    IPlugInSystem IStudio.PlugIns
    {
      get { return _plugIns; }
    }
		public StudioEvents Events
		{
			get 
			{
				return _Events;
			}
		}

		Galmeria.Studio.Core.Events.IStudioEvents IStudio.Events
		{
			get 
			{
				return _Events;
			}
		}

    public IDocumentTypeCollection DocTypes
    {
      get { return WorkspaceExtension.DocTypes; }
    }

    public IProjectTypeCollection PrjTypes
    {
      get { return WorkspaceExtension.PrjTypes; }
    }

    public IWorkspace Workspace
    {
      get { return WorkspaceExtension.Workspace; }
    }

    public IDirectories Directories
    {
      get { return Galmeria.Studio.Core.Directories.directories; }
    }

		public MainForm MainForm
		{
			get { return UIExtension.Form; }
		}

		IMainForm IStudio.MainForm
		{
      get { return UIExtension.MainForm; }
		}

		public IDocument ActiveDocument
		{
			// Null whenever the active item is not a document; ActiveProject below works the same
			// way for projects.
			get { return ActiveItem as IDocument; }
		}

    IDocument IStudio.ActiveDocument
    {
      get { return ActiveItem as IDocument; }
    }

		public IProject ActiveProject
		{
			get { return ActiveItem as IProject; }
		}

    IProject IStudio.ActiveProject
    {
      get { return ActiveItem as IProject; }
    }

		private Galmeria.Studio.Solution.IItemObject _ActiveItem;
		public Galmeria.Studio.Solution.IItemObject ActiveItem
		{
			get { return _ActiveItem; }
			set
			{
				// The explorer is told only on a real change, so setting the same item again skips
				// reselection but still runs the auto-open and the selection update below.
				if(value != _ActiveItem)
				{
					// The explorer's tree is WPF: where WPF is missing (Mono) the bar has no control and
					// WorkspaceExplorer can't be loaded, so only SelectInExplorer names it.
					object control = MainForm.Bars["Solution Explorer"].Control;
					if(control != null)
					{
						SelectInExplorer(control, value);
					}
				}

        if (value != null)
        {
          IPersistent persistent = value as IPersistent;
          // A persistent auto-load item that is not yet opened is opened from its own Path as soon
          // as it becomes active, before Selection hands it to the property grid.
          if (persistent != null && value.ItemType.IsAutoLoad && !persistent.IsOpened)
          {
            persistent.Open(persistent.Path);
          }
        }

				// The field changes only after the explorer selection and the open, so code run by
				// those steps still reads the previous ActiveItem.
				_ActiveItem = value;
				Selection = value;
			}
		}

		private static void SelectInExplorer(object control, Galmeria.Studio.Solution.IItemObject value)
		{
			// Any other control type is ignored, so nothing is selected.
			WorkspaceExplorer explorer = control as WorkspaceExplorer;
			if(explorer != null)
			{
				explorer.SelectedItem = value;
			}
		}

    Galmeria.Studio.Solution.IItemObject IStudio.ActiveItem
    {
      get { return ActiveItem; }
      set { ActiveItem = value; }
    }

		private IControl _ActiveWindow;
    Galmeria.Studio.UI.IControl IStudio.ActiveWindow
    {
      get { return _ActiveWindow; }
    }

		private object _Sel;
		public object Selection
		{
			get { return _Sel; }
			set
			{
				_Sel = value;
				// Upp can be absent (see Start), so the grid is updated only when present; Refresh
				// follows Select to redraw it.
				if(MainForm.Upp != null)
				{
					MainForm.Upp.Select(value);
					MainForm.Upp.Refresh();
				}
			}
		}

    public string SettingsPath 
    {
      get
      {
		// The file lies beside the assembly that defines PlugInSystem, not in the user's folder;
		// Start also uses this folder as the default installation folder.
		string pluginPath = Path.GetDirectoryName(typeof(PlugInSystem).Assembly.Location);
        return Path.Combine(pluginPath, "settings.data");
      }
    }

#region Starting-Ending
		
		public bool Start()
		{
		  bool isSplashPresent = true;
		  bool isHelpExistent = true;

		  // The host's application information, where the host has not set it: its program's name, company and
		  // version, and the Studio's folder as the installation folder (help, settings; a plug-in may set its own).
		  Galmeria.Studio.Core.AppInfo info = Galmeria.Studio.Core.AppInfo.appInfo;
		  // Each ?? keeps a value the host set before Start. For example, a host that set Name
		  // keeps it, while Company still falls back to Application.CompanyName.
		  info.Name = info.Name ?? Application.ProductName;
		  info.Company = info.Company ?? Application.CompanyName;
		  info.Version = info.Version ?? Application.ProductVersion;
		  Directories.ProgramInstallation = Directories.ProgramInstallation ?? Path.GetDirectoryName(SettingsPath);

		  try
		  {
		    // Only the presence of NoSplash and NoHelp under the root element counts, and their
		    // content is ignored. A missing or unreadable file keeps both flags true, so the
		    // splash shows and the help menu stays.
		    if (File.Exists(SettingsPath))
		    {
		      var xmlDoc = new XmlDocument();
		      xmlDoc.Load(SettingsPath);
		      XmlNode node = xmlDoc.DocumentElement.SelectSingleNode("NoSplash");
		      if (node != null)
		      {
		        isSplashPresent = false;
		      }
		      node = xmlDoc.DocumentElement.SelectSingleNode("NoHelp");
		      if (node != null)
		      {
		        isHelpExistent = false;
		      }
		    }
		  }
		  catch (Exception exc)
		  {
		    ExceptionLogger.Log(exc);
		  }

		  if (isSplashPresent)
		  {
		    SplashExtension.Show();
		  }

		  Measurement.DoPerfomanceRecord("Studio: Load plugins start");

		  // The property grid bar is registered before plugins load, so plugins can find it.
		  // Its grid is WPF (in WindowsFormsIntegration and PresentationFramework), which Mono lacks: there the Studio
		  // starts without it.
		  try
		  {
		    Bars.Add(new Upp());
		  }
		  catch (TypeLoadException exc)
		  {
		    ExceptionLogger.Log(exc);
		  }
		  // Config is still null while plugins load, because it is created only after this call;
		  // plugin code that needs it has to wait for OnStartUp.
		  _plugIns.LoadPlugins();

		  Measurement.DoPerfomanceRecord("Studio: Load plugins");

		  config = new ConfigGeneral();
		  // The options are kept in the user's settings folder (ConfigGeneral.Path): read back here, saved by the options' OK.
		  Galmeria.Utils.SettingsManager.AddSettigs<ConfigGeneral, Serializer<ConfigGeneral>>(ConfigGeneral.ConfigName);
		  Galmeria.Utils.SettingsManager.AddSettingRecord(ConfigGeneral.ConfigName, config);
		  // When the stored record comes back null, the fresh defaults registered just above stay
		  // in use.
		  config = Galmeria.Utils.SettingsManager.GetSettingRecord<ConfigGeneral>(ConfigGeneral.ConfigName, ConfigGeneral.ConfigName) ?? config;

		  Startup.StartUpEnded += OnFistDocOpened;

		  Measurement.DoPerfomanceRecord("Studio: ConfigGeneral.Load");

		  // Seeds the saved backup action from the loaded config, so RestoreBackup without an
		  // earlier StopBackup restores the configured value.
		  _saveBackup = Config.BackupAction;
          
		  // Each extension's OnStartUp runs in plugin order; a failing one is logged and traced,
		  // and the rest still start.
		  foreach (PlugIn p in PlugIns.PlugIns)
		  {
		    Trace.WriteLine("AddIn " + p.Name + " Start OnStartUp");

		    foreach (var addin in p.Extensions)
		    {
		      if (addin == null) continue;
		      try
		      {
		        addin.OnStartUp(this);
		      }
		      catch (Exception exc)
		      {
		        ExceptionLogger.Log(exc, "AddIn " + p.Name + " OnStartUp Failed: ");
		        Trace.WriteLine("AddIn " + p.Name + " OnStartUp Failed: ");
		        Trace.WriteLine(exc.ToString());
		      }
		    }
		    Trace.WriteLine("AddIn " + p.Name + " End OnStartUp");			
		  }

		  Measurement.DoPerfomanceRecord("Studio: StartUp");

		  if (isSplashPresent)
		  {
		    SplashExtension.HideSplash();
		  }

		  if (!isHelpExistent)
		  {
		    try
		    {
		      // The help menu is taken to be the last top-level item of the main menu; any failure
		      // here, such as an empty menu, is ignored.
		      MenuStrip menu = (MenuStrip)MainForm.MainMenu.Control;
		      menu.Items.RemoveAt(menu.Items.Count - 1);
		    }
		    catch
		    {
		    }
		  }

		  Startup.InvokeStartEnded();
		  return true;
		}
		/// <summary>
		/// Null until Start creates it; Config exposes it.
		/// </summary>
		private ConfigGeneral config;

		private void StartupProjectAction()
		{
		  // Only the three listed actions do anything; any other StartupAction value opens
		  // nothing.
		  switch (config.StartupAction)
		  {
		    case ConfigGeneral.OnStartup.LoadLastWorkspace:
		      LoadLastWorkspace();
		      break;
		    case ConfigGeneral.OnStartup.OpenProject:
		      ExecuteCommand(new OpenSolutionCommand());
		      break;
		    case ConfigGeneral.OnStartup.NewProject:
		      ExecuteCommand(new NewProjectCommand());
		      break;
		  }
		}

    /// <summary>
    /// Runs the startup project action when Startup raises StartUpEnded, which Start subscribes to.
    /// </summary>
    private void OnFistDocOpened(object sender, EventArgs e)
    {
      StartupProjectAction();
    }

		private void LoadLastWorkspace()
		{
		  try
		  {
		    var fileName = RecentProjectCommand.GetLastProject();
		    if (string.IsNullOrEmpty(fileName))
		      return;

		    // The autoloadproject file marks an auto-open in progress: it is created before
		    // Workspace.Open and deleted after that call returns. Finding it here means the last
		    // auto-open never reached the delete, so this start removes the marker and opens
		    // nothing, and the next start tries again.
		    var fileCache = Path.Combine( this.Directories.LocalUserSettings, "autoloadproject");
		    if (File.Exists(fileCache))
		    {
		      try
		      {
		        File.Delete(fileCache);
		      }
		      catch (Exception)
		      {
		        // One retry after 200 ms; a second failure throws to the outer catch and is
		        // logged.
		        Thread.Sleep(200);
		        File.Delete(fileCache);
		      }

		      return;
		    }

		    // Dispose closes the handle right away, so the file can be deleted later.
		    File.Create(fileCache).Dispose();

		    // If Open throws, the marker stays behind and the outer catch logs the error, so the
		    // next start skips the auto-open.
		    Workspace.Open(fileName);

		    try
		    {
		      File.Delete(fileCache);
		    }
		    catch (Exception)
		    {
		      Thread.Sleep(200);
		      File.Delete(fileCache);
		    }
		  }
		  catch(Exception exc)
		  {
		    ExceptionLogger.Log(exc);
		  }
		}

		public bool Quit()
		{
      if (Workspace.IsOpened)
      {
        ExecuteCommand(new CloseSolutionCommand());
        // Still open after the close command means it did not close, so Quit stops and returns
        // false.
        if (Workspace.IsOpened)
          return false;
      }

      // Quitting goes through the command processor like other commands, and QuitCommand calls
      // _Quit.
      ExecuteCommand(new QuitCommand());
      return true;
		}

		/// <summary>
		/// A minimal ICommand with no target, always supported and enabled, that calls _Quit on the
		/// instance.
		/// </summary>
		internal class QuitCommand : ICommand
		{
            #region ICommand Members

            public object Target
            {
                get { return null; }
                set { }
            }

            public bool Supported
            {
                get { return true; }
            }


            public bool Enabled
            {
                get { return true; }
            }

            public void Do()
            {
                Studio.Instance._Quit();
            }

            #endregion
        }


		internal void _Quit()
		{
			// Re-checks the workspace, so the command does nothing while a solution is open.
			if(Instance.Workspace.IsOpened) 
				return;
			
			// Every extension gets OnShutDown before the layout and configs are saved and the form
			// closes; OnDisconnect comes only after SafeClose.
			foreach(PlugIn p in PlugIns.PlugIns)
			{
				foreach(var addin in p.Extensions)
				{
					if (addin == null) continue;
					addin.OnShutDown(this);	
				}
			}

			MainForm.Docking.SaveConfig();
			MainForm.SaveConfigs();
			// Set before SafeClose, so it is in place while the main form closes.
			MainForm._exit_command = true;
			MainForm.SafeClose();

			foreach(PlugIn p in PlugIns.PlugIns)
			{
				foreach(var addin in p.Extensions)
				{
					if (addin == null) continue;
					addin.OnDisconnect(this);	
				}
			}
		}
		
#endregion

#region Undo/Redo
    /// <summary>
    /// The current context is the result cast to UndoContext. A context of another IUndoContext
    /// type becomes a null current context, which RedoCommand then reports as disabled, though the
    /// uncast context is still returned.
    /// </summary>
    public IUndoContext SetUndoContext(object obj)
    {
      IUndoContext undoContext = UndoManager.GetContext(obj);
      UndoManager.CurrentContext = undoContext as Galmeria.Studio.Solution.UndoContext;
      return undoContext;
    }
#endregion

		/// <summary>
		/// Shows the stack trace as the text and the message as the caption; the main form owns the
		/// box only while it is visible, otherwise the box has no owner.
		/// </summary>
		public void ReportError(Exception exception)
		{
		  IWin32Window control = MainForm;
		  if (control != null && MainForm.Visible)
		  {
		    MessageBox.Show(control, exception.StackTrace, exception.Message, MessageBoxButtons.OK,
		                    MessageBoxIcon.Hand);
		  }
		  else
		  {
		    MessageBox.Show(exception.StackTrace, exception.Message, MessageBoxButtons.OK,
		                    MessageBoxIcon.Hand);
		  }
		}


		#region GUI

		public bool IsBusy { 
			get { return UIExtension.CommandProcessor.IsBusy; } 
		}
		public ICommands Commands { 
			get { return UIExtension.CommandProcessor.Commands; } 
		}
		public Galmeria.Studio.UI.Bars.BarList Bars { 
			get { return UIExtension.Bars; } 
		}

		/// <summary>
		/// All command execution goes through UIExtension's command processor, including the
		/// startup actions and quitting.
		/// </summary>
		public void ExecuteCommand(ICommand command)
		{
      UIExtension.CommandProcessor.ExecuteCommand(command);
		}

    public string HelpFile
    {
      get
      {
        // Built on ProgramInstallation, which Start defaults to the settings folder, giving that
        // folder plus Help\help.chm.
        return Path.Combine(this.Directories.ProgramInstallation, "Help", "help.chm");
      }
    }
    #endregion

    public Galmeria.Reflection.IReflector Reflector
		{
			get
			{
				return _reflector;
			}
		}

		public ConfigGeneral Config
		{
			get { return config; }
		}

		#region IStudio

    Galmeria.Reflection.IReflector IStudio.Reflector
		{
			get { return Reflector; }
		}

		UI.IBars IStudio.Bars
		{
			get { return Bars; }
		}

		Galmeria.Studio.Core.ICommands IStudio.Commands
		{
			get { return Commands; }
		}
		#endregion

		/// <summary>
		/// Backed by a ServiceContainer, which throws ArgumentException when the type is already
		/// registered; GetService returns null for a type never added.
		/// </summary>
		public void AddService(Type serviceType, object service)
		{
			_Services.AddService(serviceType, service);
		}

		public void RemoveService(Type serviceType)
		{
			_Services.RemoveService( serviceType);
		}

		public object GetService(Type serviceType)
		{
      return _Services.GetService(serviceType);
		}

	}


	/// <summary>
	/// Adapts IPerfomanceMeasurement to the static PerfomanceMeasurement; InitPerfomance maps to
	/// ResetPerfomance, and the labelled end and record calls pass 0 as their second argument.
	/// </summary>
	internal class Measurement : IPerfomanceMeasurement
	{
        public void InitPerfomance()
        {
            PerfomanceMeasurement.ResetPerfomance();
        }

        public void StartPerfomanceMeasure()
        {
            PerfomanceMeasurement.StartPerfomanceMeasure();
        }

        public void EndPerfomanceMeasure(String label)
        {
            PerfomanceMeasurement.EndPerfomanceMeasure(label,0);
        }

        public void DoPerfomanceRecord(String label)
        {
            PerfomanceMeasurement.DoPerfomanceRecord(label, 0);
        }

        public void SetStartUpPerfomanceMessage(String startUpMsg)
        {
            PerfomanceMeasurement.SetStartUpPerfomanceMessage(startUpMsg);
        }

        public void ShowStartUpPerfomanceMessage()
        {
            PerfomanceMeasurement.ShowStartUpPerfomanceMessage();
        }

        public String PerfomanceMessage { get
        {
            return PerfomanceMeasurement.PerfomanceMessage;
        }
        }

        public String AccumulatorMessage { get
        {
            return PerfomanceMeasurement.AccumulatorMessage;
        }
        }
  }

}
