using System;
using System.Collections.Generic;
using System.Linq;
using Galmeria.Acad;
using Galmeria.Kit;
using Galmeria.Studio.DocCore;
using Galmeria.Studio.Bootstrap;
using Galmeria.Studio.Core;
using Galmeria.Studio.Solution;
using Galmeria.Studio.Tests.Shell;
using Galmeria.Studio.Utils;
using Galmeria.Utils;
using Unity;
using WsAcadWrapper;

namespace Galmeria.Studio.Tests.Cad
{
    /// <summary>
    /// Plays the CAD system: loads its core (the stand-in) and starts the plug-in through 104 once,
    /// on the Studio's UI thread, with the host's plain services in place of the Kit's WPF ones.
    /// </summary>
    public static class CadShell
    {
        private static IStudio _studio;

        /// <summary>The host's document-core dialogs (the note and report settings).</summary>
        public static readonly HostDocCoreUI DocCore = new HostDocCoreUI();

        public static CadHost Host
        {
            get { return WsAcadMngWrapFacade.Host; }
        }

        public static void Run(Action<IStudio> action)
        {
            StudioShell.Run(shell =>
            {
                if (_studio == null)
                {
                    GC.KeepAlive(Host);
                    // The CAD system is installed in the test's output folder (not in the runner's shadow copy).
                    Host.Folders.Root = System.IO.Path.GetFullPath(AppDomain.CurrentDomain.BaseDirectory);
                    // The Studio's shell registered the singletons already; the start registers them again,
                    // so the services the shell handed out are put back.
                    ICwSystemColors colors = GalvaRio.Utils.SystemColors;
                    Galmeria.CAE.CaeAddin.IsCadPlatform = true;
                    _studio = CadPlugIn.Start(() =>
                    {
                        CwPlatform.Container.RegisterInstance(colors);
                        CwPlatform.Container.RegisterInstance<IExceptionLoggerForm>(StudioShell.Errors);
                        CwPlatform.Container.RegisterInstance<IBvMessageBox>(StudioShell.Messages);
                        CwPlatform.Container.RegisterInstance<IBvUnitTestService>(new HostUnitTests());
                        CwPlatform.Container.RegisterInstance<IBvUpdateChecker>(new HostUpdates());
                        CwPlatform.Container.RegisterInstance<IDocCoreUIService>(DocCore);
                    });
                    // The Studio of this process started before the CAD plug-in, off the CAD: the host runs the CAE
                    // add-in's start on the CAD now. It opens the CAD's project, follows the Studio's projects and installs
                    // the symbol types that the add-ins' UgoAssembly lines name.
                    foreach (IPlugIn plugIn in _studio.PlugIns.PlugIns)
                        foreach (var addin in plugIn.Extensions.OfType<Galmeria.CAE.CaeAddin>())
                            addin.OnStartUp(_studio);
                }
                action(_studio);
            });
        }

        /// <summary>
        /// A new workspace in a folder of its own and, in it, a project of the OPS/SCS line's type (013's OpsScsProject,
        /// which the Studio offers since it loads Galmeria.OPS as an add-in), created as the Studio's new-project form
        /// creates one: with the database file the user chose, or, without one, with the default database; it is closed
        /// with its workspace once the action is done.
        /// </summary>
        public static void WithProject(IStudio studio, string name, Action<IProject> action, string dataBasePath = null)
        {
            string folder = System.IO.Path.Combine(StudioShell.Folder, name);
            System.IO.Directory.CreateDirectory(folder);
            studio.Workspace.Create();
            studio.Workspace.SaveAs(System.IO.Path.Combine(folder, name + ".csw"));
            IPrjType type = studio.PrjTypes.Cast<IPrjType>().Single(t => t.Object == typeof(Galmeria.OPS.OpsScsProject));
            IProject project = studio.Workspace.AddNew(type, System.IO.Path.Combine(folder, name + ".prj"), dataBasePath == null, dataBasePath);
            try
            {
                action(project);
            }
            finally
            {
                studio.Workspace.CloseNoSave();
            }
        }
    }

    /// <summary>The host's unit-test service: the Kit's runner is a WPF window, so the folders are kept and no run is offered.</summary>
    public class HostUnitTests : IBvUnitTestService
    {
        public string TestBoxPath { get; set; }

        public string DefaultTestBoxPath { get; set; }

        public List<Galmeria.Studio.UnitTest.UnitTestResultRecord> Run(bool silent)
        {
            throw new NotSupportedException("The unit-test runner is a WPF window.");
        }
    }

    /// <summary>
    /// The host's document-core dialogs: the Studio's settings form holds a WPF tree, which Mono cannot load, so the
    /// settings it is handed are kept; the other dialogs are not asked for here.
    /// </summary>
    public class HostDocCoreUI : IDocCoreUIService
    {
        public readonly List<SettingsItem> SettingsShown = new List<SettingsItem>();

        public void ShowDocSettingsForm(SettingsItem settingsItem)
        {
            SettingsShown.Add(settingsItem);
        }

        public bool SelectTables(out DocSchemaTable selectedTable, List<DocSchemaTable> tables) { throw new NotSupportedException("Not shown by this host."); }
        public void ShowPatternEditorForm(DocSchema schema, IPattern pattern) { throw new NotSupportedException("Not shown by this host."); }
        public bool ShowRenameForm(string oldName, string description, out string newName) { throw new NotSupportedException("Not shown by this host."); }
        public DocSubPatternAttribute SelectSubStructure(List<DocSubPatternAttribute> subPatternAttributes) { throw new NotSupportedException("Not shown by this host."); }
    }

    /// <summary>The host's update check: this host has no update server (the Kit's checker asks one), so none is made.</summary>
    public class HostUpdates : IBvUpdateChecker
    {
        public bool IsAutoUpdate { get; set; }

        public void AutoCheckUpdate()
        {
        }

        public void CheckUpdates(bool isAuto)
        {
        }
    }

    public class CadPlugInTests
    {
        [Fact]
        public void ThePlugInStartsOnTheCadCoreAndRegistersItsContextMenuHandler()
        {
            CadShell.Run(studio =>
            {
                Assert.NotNull(studio.MainForm);
                Assert.Same(CadShell.Host, ToolwareModule.AcadServices);
                Assert.Contains(ToolwareModule.MnuCommandHandler, CadShell.Host.MenuHandlers.Handlers);

                // A right click on one element that the core keeps: the plug-in opens it and its provider fills the
                // host's menu.
                IWsWoWrapper element = CadShell.Host.WoFactory.NewWsWoWrapper();
                element.Create(WiseObjectType.WO_ELEMENT, ClassType.CLASS_ELEMENT, 0, ObjectId.Null, ObjectId.Null);
                int errors = StudioShell.Errors.Reports.Count;
                IList<CadMenuItem> menu = CadShell.Host.MenuHandlers.ShowContextMenu(WiseObjectType.WO_ELEMENT, element.GlbId);
                Assert.NotNull(menu);
                Assert.Equal(errors, StudioShell.Errors.Reports.Count);
                CadMenuItem properties = menu.First(i => i.Command == "CW_PROPERTIES");
                Assert.Equal("Свойства CW", properties.Text);
                Assert.Equal(40000, properties.Index);
                Assert.Equal("Повернуть", menu.First(i => i.Command == "CW_ROT_LEFT").Popup);

                // An object type the plug-in has no menu for leaves the host's menu to itself.
                Assert.Null(CadShell.Host.MenuHandlers.ShowContextMenu(WiseObjectType.WO_NODE, new GlobalId()));
            });
        }

        [Fact]
        public void ARegisteredContextCommandRunsByNameAndAnUnknownOneIsNotHandled()
        {
            CadShell.Run(studio =>
            {
                var calls = new List<Tuple<WiseObjectType, string, GlobalId[]>>();
                ToolwareModule.MnuCommandHandler.registerMnuCommand(new AcadMnuCommand("CW_TEST_COMMAND",
                    (type, name, ids) => calls.Add(Tuple.Create(type, name, ids))));
                var id = new GlobalId { handle = new HandleId { low = 7 }, paperId = 1 };

                Assert.True(CadShell.Host.MenuHandlers.RunContextCommand(WiseObjectType.WO_CONNECTOR, "CW_TEST_COMMAND", id));
                Assert.False(CadShell.Host.MenuHandlers.RunContextCommand(WiseObjectType.WO_CONNECTOR, "CW_NO_SUCH_COMMAND", id));

                var call = Assert.Single(calls);
                Assert.Equal(WiseObjectType.WO_CONNECTOR, call.Item1);
                Assert.Equal("CW_TEST_COMMAND", call.Item2);
                Assert.Equal(new[] { id }, call.Item3);
            });
        }

        [Fact]
        public void DisconnectingALiftingPostMakesBothEndsOfEachFarLinkForgetTheOther()
        {
            CadShell.Run(studio =>
            {
                var post = new AcadLiftingPost();
                var up = new AcadLiftingPostUp { AcId = new GlobalId { handle = new HandleId { low = 11 }, paperId = 1 } };
                var down = new AcadLiftingPostDown { AcId = new GlobalId { handle = new HandleId { low = 12 }, paperId = 2 } };
                up.OutRef.RefObject = down;
                down.InRef.RefObject = up;
                post.ContentList.Add(up);

                post.DisconnectLinks();

                Assert.True(up.OutRef.AcId.IsNull);
                Assert.True(down.InRef.AcId.IsNull);
                Assert.Same(up, post.GetUpLink());
            });
        }
    }
}
