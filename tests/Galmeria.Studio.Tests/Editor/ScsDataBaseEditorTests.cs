using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Data.SqlServerCe;
using System.Threading;
using Galmeria.CAE;
using Galmeria.Data;
using Galmeria.DocumentReport;
using Galmeria.OPS;
using Galmeria.OPS.DbObjects;
using Galmeria.Studio.Utils;
using Galmeria.Studio.Tests.Cad;
using Galmeria.Studio.Tests.Shell;
using Galmeria.Studio.Tree;
using Galmeria.Utils;
using Unity;
using Excel = Microsoft.Office.Interop.Excel;

namespace Galmeria.Studio.Tests.Editor
{
    /// <summary>
    /// The database editor (028) started as its Main starts it, with this process as its host: the shipped data folder
    /// beside the program (no registry value here), the host's plain services in place of the Kit's WPF ones.
    /// </summary>
    public static class EditorStart
    {
        private static bool _started;

        /// <summary>How the start ended: under Mono the manager window's tree (the Kit's WPF tree) can't load.</summary>
        public static Exception Error { get; private set; }

        public static string DataFolder
        {
            get { return Path.Combine(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), "data"); }
        }

        public static IDataSource OpsSource
        {
            get { return AddIn.DataBase.ExternalSources.Single(s => Path.GetFileName(s.Path) == "ops.sdf"); }
        }

        public static void Run()
        {
            lock (typeof(EditorStart))
            {
                if (_started)
                    return;
                Base.StudioPlatform.EnsureRegistered();
                CwPlatform.Container.RegisterInstance<IBvUpdateChecker>(new HostUpdates());
                CwPlatform.Container.RegisterInstance<IExceptionLoggerForm>(StudioShell.Errors);
                CwPlatform.Container.RegisterInstance<IBvMessageBox>(StudioShell.Messages);
                // The program's data folder as it ships: the list of databases and the OPS database, empty.
                Directory.CreateDirectory(DataFolder);
                // (beside the editor's assembly as built, not its shadow copy)
                string shipped = Path.Combine(Path.GetDirectoryName(new Uri(typeof(DataBaseEditorInfo.RunnerInfo).Assembly.CodeBase).LocalPath), "data");
                File.Copy(Path.Combine(shipped, "DbConfig.cfg"), Path.Combine(DataFolder, "DbConfig.cfg"), true);
                File.WriteAllBytes(Path.Combine(DataFolder, "ops.sdf"), new byte[0]);

                MethodInfo start = typeof(DataBaseEditorInfo.RunnerInfo).Assembly.GetType("ScsDataBaseEditor.Program")
                    .GetMethod("Start", BindingFlags.NonPublic | BindingFlags.Static);
                // Its own thread: the editor sets the Russian culture on the thread it runs on.
                var thread = new Thread(() =>
                {
                    try
                    {
                        start.Invoke(null, null);
                    }
                    catch (TargetInvocationException e)
                    {
                        Error = e.InnerException;
                    }
                });
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                thread.Join();
                _started = true;
            }
        }
    }

    /// <summary>
    /// The editor runs in an application domain of its own, as in a process of its own: under Mono a type that failed to
    /// load once (the Kit's WPF tree, which other tests' windows hold) stays failed in its domain, and the editor's start
    /// names it (typeof(TreeControl)); its process-wide state (the data model, the opened databases) stays out of the
    /// other tests too.
    /// </summary>
    public static class EditorDomain
    {
        private static AppDomain _domain;

        public static void Run(CrossAppDomainDelegate test)
        {
            lock (typeof(EditorDomain))
            {
                if (_domain == null)
                {
                    string folder = Path.GetDirectoryName(new Uri(typeof(EditorDomain).Assembly.CodeBase).LocalPath);
                    _domain = AppDomain.CreateDomain("ScsDataBaseEditor", null, new AppDomainSetup { ApplicationBase = folder });
                }
                _domain.SetData("failure", null);
                _domain.DoCallBack(test);
                var failure = (string)_domain.GetData("failure");
                if (failure != null)
                    throw new Xunit.Sdk.XunitException(failure);
            }
        }

        /// <summary>Runs in the editor's domain: a failure goes back to the test as text.</summary>
        public static void Report(Action test)
        {
            try
            {
                EditorStart.Run();
                test();
            }
            catch (Exception e)
            {
                AppDomain.CurrentDomain.SetData("failure", e.ToString());
            }
        }
    }

    public class ScsDataBaseEditorTests
    {
        private static void Click(IDataTypedSource table, string item)
        {
            ContextMenuCommandItem command = ((IItem)table).GetMenuItems(false).Single(i => i.Text == item);
            command.ClickDelegate(MenuItemClickEventArgs.Empty);
        }

        [Fact]
        public void The_editor_starts_on_the_shipped_OPS_database_with_its_tables_and_goes_on_to_the_manager_window()
        {
            EditorDomain.Run(StartInItsDomain);
        }

        private static void StartInItsDomain()
        {
            EditorDomain.Report(() =>
            {
                Assert.Equal(ApplicationTypeEnum.ScsDataBaseEditor, CaeApplication.ApplicationType);
                Assert.Equal(FormModeEnum.Change, DbModule.DataBaseManagerSrv.Mode);
                Assert.IsType<CaeTableGenerator>(AddIn.ExcelGenerator);
                Assert.Equal(EditorStart.DataFolder, DbModule.DataBaseManagerSrv.DbFolder);
                IDataSource ops = EditorStart.OpsSource;
                Assert.True(ops.IsOpened);
                var tables = ops.DataTypedSources.Cast<IDataTypedSource>().Select(t => t.DataType.Type).ToList();
                Assert.Contains(typeof(OpsFireSensorBase), tables);
                Assert.Contains(typeof(DbOpsObjectiveLens), tables);
                Assert.Contains(typeof(DbOpsInterfaceType), tables);
                Assert.Contains(typeof(DbImages), tables);
                // The empty file shipped got the tables on its first open.
                Assert.True(new FileInfo(ops.Path).Length > 0);
                // Under Mono the start ends at the manager window, which holds the Kit's WPF tree.
                Assert.Contains("DataBaseManagerForm", EditorStart.Error.Message);
            });
        }

        [Fact]
        public void A_row_added_through_the_tables_menu_and_saved_is_in_the_database_file()
        {
            EditorDomain.Run(AddRowInItsDomain);
        }

        private static void AddRowInItsDomain()
        {
            EditorDomain.Report(() =>
            {
                IDataSource ops = EditorStart.OpsSource;
                IDataTypedSource bases = ops.DataTypedSources[typeof(OpsFireSensorBase)];
                int before = bases.DataObjects.Count;

                Click(bases, "Добавить объект");
                IDataObject row = bases.DataObjects[before];
                var sensorBase = row.LoadObject<OpsFireSensorBase>(true);
                sensorBase.DbName = "Б-" + Guid.NewGuid().ToString("N").Substring(0, 6);
                sensorBase.DbSeries = "ИП 212";
                ops.SaveObject(sensorBase, row.Id);
                ops.Save();

                using (var connection = new SqlCeConnection("Data Source=" + ops.Path))
                using (var select = new SqlCeCommand("SELECT [Series] FROM [OpsFireSensorBase] WHERE [Name] = @name", connection))
                {
                    connection.Open();
                    select.Parameters.Add(new SqlCeParameter("@name", sensorBase.DbName));
                    Assert.Equal("ИП 212", select.ExecuteScalar());
                }
            });
        }

        [Fact]
        public void A_table_goes_to_Excel_through_CaeTableGenerator_and_comes_back_through_it()
        {
            EditorDomain.Run(ExcelInItsDomain);
        }

        private static void ExcelInItsDomain()
        {
            EditorDomain.Report(() =>
            {
                IDataSource ops = EditorStart.OpsSource;
                IDataTypedSource interfaces = ops.DataTypedSources[typeof(DbOpsInterfaceType)];
                Click(interfaces, "Добавить объект");
                IDataObject row = interfaces.DataObjects.Last();
                var interfaceType = row.LoadObject<DbOpsInterfaceType>(true);
                interfaceType.DbName = "Шлейф-" + Guid.NewGuid().ToString("N").Substring(0, 6);
                ops.SaveObject(interfaceType, row.Id);
                ops.Save();

                int running = Excel.ApplicationClass.Running.Count;
                Click(interfaces, "Экпортировать в MS Excel");
                Assert.Equal(running + 1, Excel.ApplicationClass.Running.Count);
                Excel.ApplicationClass excel = Excel.ApplicationClass.Running.Last();
                string file = Path.GetTempFileName();
                try
                {
                    excel.Workbooks[1].SaveAs(file);
                    excel.Quit();
                    List<IRow> rows = AddIn.ExcelGenerator.Read(file);
                    Assert.Contains(rows.Skip(2), r => r.Columns.Contains(interfaceType.DbName));

                    // The sheet imported into a new database: the interface type comes back as a row of its table.
                    string other = Path.Combine(Path.GetTempPath(), "galmeria-" + Guid.NewGuid().ToString("N") + ".sdf");
                    var target = AddIn.DataModel.CreateDataSource(typeof(DbOpsInterfaceType).Assembly);
                    target.Create(other);
                    CwPlatform.Silent = true;
                    ImportExportLog log;
                    try
                    {
                        log = (ImportExportLog)target.DataTypedSources[typeof(DbOpsInterfaceType)].ImportFromExcelRows(rows);
                    }
                    finally
                    {
                        CwPlatform.Silent = false;
                    }
                    target.Close();
                    Assert.Contains(log.Entries, e => e.ErrorCode == ImportExportErrorCode.Successful && e.ObjectName == interfaceType.DbName);
                    File.Delete(other);
                }
                finally
                {
                    File.Delete(file);
                }
            });
        }
    }
}
