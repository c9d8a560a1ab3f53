// Example: plays the CAD system's part on the CAD stand-in (stubs/CadCore). It loads its core and the plug-in, calls the
// plug-in's start (104), creates a project of the OPS/SCS line through the Studio, lists the commands and the context
// menu the plug-in registered, runs them by name, generates the 3D pieces of two traces and shows the Studio's main
// window. Under Mono the Kit's WPF services cannot load: the host puts plain ones in their place.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.SCS;
using Galmeria.Studio.Core;
using Galmeria.Studio.Solution;
using Galmeria.Studio.Utils;
using Galmeria.Utils;
using Unity;
using WsAcadWrapper;

namespace Galmeria.CadHost
{
    internal static class Program
    {
        private sealed class SystemColors : ICwSystemColors
        {
            public CwColor ControlTextBrushColor { get { return CwColors.Black; } }
            public CwColor WindowTextColor { get { return CwColors.Black; } }
            public CwColor ControlTextColor { get { return CwColors.Black; } }
            public CwColor WindowColor { get { return CwColors.White; } }
            public CwColor ConvertToColor(string colorName) { return CwColors.Black; }
            public string ConvertToString(CwColor color) { return color.ToString(); }
            public string GetDefinedColorName(CwColor cwColor) { return string.Empty; }
        }

        private sealed class ConsoleErrors : IExceptionLoggerForm
        {
            public void Show(ErrorInfo info) { Console.WriteLine("Error: " + info.Summary + " " + info.Description); }
        }

        private sealed class ConsoleMessages : IBvMessageBox
        {
            public BvDialogResult Show(string text) { return Show(text, null); }
            public BvDialogResult Show(string text, string caption) { return Show(text, caption, BvMessageBoxButton.OK); }
            public BvDialogResult Show(string text, string caption, BvMessageBoxButton buttons) { return Show(text, caption, buttons, BvMessageBoxImage.None); }
            public BvDialogResult Show(string text, string caption, BvMessageBoxButton buttons, BvMessageBoxImage icon) { return Show(text, caption, buttons, icon, BvDialogResult.OK); }
            public BvDialogResult Show(string text, string caption, BvMessageBoxButton buttons, BvMessageBoxImage icon, BvDialogResult defBtn)
            {
                Console.WriteLine("Message: " + text);
                return defBtn;
            }
        }

        private sealed class UnitTests : IBvUnitTestService
        {
            public string TestBoxPath { get; set; }
            public string DefaultTestBoxPath { get; set; }
            public System.Collections.Generic.List<Galmeria.Studio.UnitTest.UnitTestResultRecord> Run(bool silent)
            {
                throw new NotSupportedException("The unit-test runner is a WPF window.");
            }
        }

        // No update server here (the Kit's checker asks one): nothing is checked.
        private sealed class NoUpdates : IBvUpdateChecker
        {
            public bool IsAutoUpdate { get; set; }
            public void AutoCheckUpdate() { }
            public void CheckUpdates(bool isAuto) { }
        }

        /// <summary>A trace of the current paper: its vertices, a connection point at each end, one canal.</summary>
        private static void NewTrace(WsAcadWrapper.CadHost host, params Point3d[] vertices)
        {
            GlobalId id = ToolwareModule.ObjFactory.createConnector(typeof(ScsTrace));
            using (IWsWoWrapper wo = host.WoFactory.NewWsWoWrapper())
            {
                wo.workWith(id);
                foreach (Point3d vertex in vertices)
                    wo.Connector.Add(vertex);
                wo.WoLinks.addConnectionPoint(vertices[0], ConnectionType.CONN_NODE, 0, 1);
                wo.WoLinks.addConnectionPoint(vertices[vertices.Length - 1], ConnectionType.CONN_NODE, 1, 1);
            }
            var trace = (ScsTrace)AcadNet.NewNet().OpenObject(id);
            trace.ContentList.Add(ToolwareModule.DoCreator.Create(typeof(ScsCanal)));
            trace.Save();
        }

        [STAThread]
        private static int Main(string[] args)
        {
            // The Studio's settings beside it: no splash window.
            string settings = Path.Combine(Path.GetDirectoryName(typeof(Startup).Assembly.Location), "settings.data");
            if (!File.Exists(settings))
                File.WriteAllText(settings, "<Settings><NoSplash/></Settings>");

            // The CAD system's core, then the plug-in it loads and starts.
            WsAcadWrapper.CadHost host = WsAcadMngWrapFacade.Host;
            Assembly plugIn = Assembly.Load("Galmeria.Studio.Bootstrap");
            var start = plugIn.GetType("Galmeria.Studio.Bootstrap.CadPlugIn").GetMethod("Start", new[] { typeof(Action) });
            var studio = (IStudio)start.Invoke(null, new object[] { new Action(() =>
            {
                CwPlatform.Container.RegisterInstance<ICwSystemColors>(new SystemColors());
                CwPlatform.Container.RegisterInstance<IExceptionLoggerForm>(new ConsoleErrors());
                CwPlatform.Container.RegisterInstance<IBvMessageBox>(new ConsoleMessages());
                CwPlatform.Container.RegisterInstance<IBvUnitTestService>(new UnitTests());
                CwPlatform.Container.RegisterInstance<IBvUpdateChecker>(new NoUpdates());
            }) });

            // A workspace and, in it, a project of the line's type (the Studio offers it from its add-in Galmeria.OPS),
            // as Файл → Создать проект makes them with its default database box checked; it becomes the CAE add-in's
            // current project, which makes its documents: its own database, the report documents and the default plan.
            string folder = Path.Combine(Path.GetTempPath(), "galmeria-cadhost", DateTime.Now.ToString("yyyyMMdd-HHmmss"));
            Directory.CreateDirectory(folder);
            studio.Workspace.Create();
            studio.Workspace.SaveAs(Path.Combine(folder, "cadhost.csw"));
            IPrjType type = studio.PrjTypes.Cast<IPrjType>().Single(t => t.Object == typeof(Galmeria.OPS.OpsScsProject));
            IProject project = studio.Workspace.AddNew(type, Path.Combine(folder, "cadhost.prj"), true, null);
            Console.WriteLine("Project " + type.Name + ": " + project.Path + (CaeApplication.CurProject == project ? " (current)" : ""));
            foreach (IDocument document in project.Documents)
                Console.WriteLine("  " + document.Category + ": " + document.Name + " (" + document.DocType.Name + ")");
            Galmeria.Data.IDataSource dataBase = ((CaeProject)project.Object).DataBase.DataSource;
            Console.WriteLine("  its database " + dataBase.Path + (Galmeria.Data.AddIn.GetActiveSource(dataBase.DataAssembly) == dataBase ? " is the active source" : " is not active"));
            host.Papers.AddPaper(Path.Combine(folder, "plan.dwg"));

            Console.WriteLine("Commands registered: " + host.CommandTable.Registered.Count);
            // The user closes each dialog a command opens.
            var closer = new Timer { Interval = 100 };
            closer.Tick += (s, e) =>
            {
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    Console.WriteLine("    dialog: " + dialog.GetType().Name);
                    dialog.Close();
                }
            };
            closer.Start();
            foreach (AcadCommandRecord command in host.CommandTable.Registered)
            {
                Console.WriteLine("  " + command.CmdClassName + " " + command.CmdName + " (" + command.CmdType + ")");
                try
                {
                    host.ExecuteCommand(command.CmdName);
                }
                catch (Exception e)
                {
                    Console.WriteLine("    " + e.GetType().Name + ": " + e.Message);
                }
            }
            Console.WriteLine("Context-menu handlers registered: " + host.MenuHandlers.Handlers.Count);

            // One element drawn (the core keeps it), a right click on it, then the menu's items picked by name.
            IWsWoWrapper element = host.WoFactory.NewWsWoWrapper();
            element.Create(WiseObjectType.WO_ELEMENT, ClassType.CLASS_ELEMENT, 0, ObjectId.Null, ObjectId.Null);
            foreach (CadMenuItem item in host.MenuHandlers.ShowContextMenu(WiseObjectType.WO_ELEMENT, element.GlbId).Where(i => !i.IsSeparator))
            {
                bool handled = host.MenuHandlers.RunContextCommand(WiseObjectType.WO_ELEMENT, item.Command, element.GlbId);
                Console.WriteLine("  " + item + (handled ? ": run by the plug-in" : ": left to the CAD system"));
            }

            // Two traces of the plan, each with a canal (the application keeps its objects' data in the drawing), then
            // CW_GEN3DTRACE: each straight run becomes a tube, each turn a bend.
            ToolwareModule.WoCreator.IsObjectData = true;
            NewTrace(host, new Point3d(0, 0, 0), new Point3d(1000, 0, 0));
            NewTrace(host, new Point3d(0, 500, 0), new Point3d(0, 1500, 0), new Point3d(800, 1500, 0));
            int drawn = host.Objects.Drawn.Count;
            host.ExecuteCommand("CW_GEN3DTRACE");
            Console.WriteLine("CW_GEN3DTRACE drew:");
            foreach (var piece in host.Objects.Drawn.Skip(drawn).GroupBy(c => c.Owner))
                Console.WriteLine("  " + (piece.Key.IsNull ? string.Join("; ", piece) : AcadObject.OpenObject(piece.Key).GetType().Name + ": " + piece.Count() + " drawing calls"));
            closer.Stop();

            var mainForm = (Form)studio.MainForm;
            mainForm.Show();
            Application.DoEvents();
            Console.WriteLine("Studio window: " + mainForm.Text);
            if (args.Contains("--wait"))
                Application.Run(mainForm);
            return 0;
        }
    }
}
