/*
 * Starts the database editor. Main registers exception logging and platform services, then calls
 * Start. Start sets shared database-manager settings and picks a data directory from the registry,
 * falling back to the executable's folder. It then loads tables, fills in application info from
 * the same registry key, checks for updates and opens the editor. Exceptions thrown by Start or on
 * UI threads are logged rather than left unhandled.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using System.Windows.Forms;

using Microsoft.Win32;

using Galmeria.Studio.Utils;
using Galmeria.Platform;
using Galmeria.Data;

using Galmeria.CAE;
using Galmeria.CAE.GraphEditor;
using static Galmeria.CAE.CaeModule;

using Galmeria.DocumentReport;

using Galmeria.ModuleBase;
using Galmeria.Acad;

using Galmeria.SCS;
using Galmeria.OPS;

using static GalvaRio.Utils;
using Galmeria.Studio;

using DataBaseEditorInfo;

using Galmeria.Studio.Forms;
using Galmeria.Utils;

namespace ScsDataBaseEditor
{
    static class Program
    {
        /// <summary>
        /// Главная точка входа для приложения.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Subscribed before any form runs, so exceptions on the UI thread go to the logger
            // instead of the default error dialog.
            Application.ThreadException +=new System.Threading.ThreadExceptionEventHandler(ApplicationThreadException);
            Application.EnableVisualStyles();
            CwPlatformRegistrator.RegisterSingletons();
            if (MonoHostServices.IsMono)
                MonoHostServices.Register();
            // Any exception escaping Start is logged and Main then returns normally, so the
            // process exits without an unhandled-exception report.
            try
            {
                Start();
            }
            catch (Exception ex)	// чтобы не выбрасывалось исключениме в Windows
            {
                ExceptionLogger.Log(ex);
            }
        }

        static void Start()
        {
            CaeApplication.ApplicationType = ApplicationTypeEnum.ScsDataBaseEditor;

            Galmeria.CAE.CaeModule.DataBaseManagerSrv.DbNewFile = "ops_dbnew.sdf";

            AddIn.ExcelGenerator = new CaeTableGenerator();
            Galmeria.Data.DbModule.DataBaseManagerSrv.ShowInTaskBar = true;
            Galmeria.Data.DbModule.DataBaseManagerSrv.Mode = FormModeEnum.Change;
            
            // Assemblies handed to RunDbEditor as its first argument; the sensor type's assembly
            // is in this list and is also passed on its own as the second argument.
            List<Assembly> anonAssemblies= new List<Assembly>
            {
                typeof(ToolwareModule).Assembly,
                typeof(ScsTrace).Assembly,
                typeof(OpsFirePointSensor).Assembly,
                typeof(TreeControl).Assembly,
                typeof(AddIn).Assembly,
                typeof(GraphItem).Assembly
            };

            string dbDir = GetDbDirectory();
            // With no directory found, Start returns before loading tables, and the editor never
            // opens.
            if (string.IsNullOrEmpty(dbDir))
                return;

            // For a base directory such as C:\X, the data directory becomes C:\X\data.
            string dbDataDir = Path.Combine(dbDir, "data");
            Galmeria.Data.DbModule.DataBaseManagerSrv.LoadDbDirDestanation(dbDataDir);

            TableViewService.LoadTables();

            OpsModule.TrainResolver.initialize();

            SetRbdAppInfo();

            Updater.CheckUpdates(true);

            DataBaseEditor.RunDbEditor(anonAssemblies, typeof(OpsFirePointSensor).Assembly);
        }

        static void SetRbdAppInfo()
        {
            // Any failure here is swallowed: fields assigned before the failure keep their new
            // values, and the rest stay unchanged.
            try
            {
                Galmeria.Studio.Core.AppInfo.appInfo.Name = RegisterDataProvider.GetRegistryKeyValue(RunnerInfo.PsScsInstallRegPath, "ProductName");
                ApplicationInformation.ProductVersion = RegisterDataProvider.GetRegistryKeyValue(RunnerInfo.PsScsInstallRegPath, "CurVer");
                // ShortVersion is read only after ProductVersion has been set from the registry
                // value just above.
                Galmeria.Studio.Core.AppInfo.appInfo.Version = ApplicationInformation.ShortVersion;
                Galmeria.Studio.Core.AppInfo.appInfo.Company = "Fabrikam";
            }
            catch (Exception)
            { }
        }

        static string GetDbDirectory()
        {
            // Reads the "CommonUserData" value from the product key; if it is missing or empty,
            // the directory of the running executable is used.
            string dir = RegisterDataProvider.GetRegistryKeyValue(RunnerInfo.PsScsInstallRegPath, "CommonUserData"); ;
            if (string.IsNullOrEmpty(dir))
            {
                dir = Path.GetDirectoryName(Application.ExecutablePath);                
            }
            return dir;
        }

        static void ApplicationThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            // Logs only; the exception is not rethrown, so the application keeps running.
            ExceptionLogger.Log(e.Exception);
        }
    }
}
