/*
 * Tests the CAE plug-in's commands, note handling, 3D trace generation, project save and reopen,
 * and event reactor. Every test runs inside CadShell.Run, which starts the plug-in only on its
 * first call. The tests therefore share one Studio, CAD host and module state. Some tests change
 * that state, and they restore it or delete what they made so later tests see the same start.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.ComplexElemLib;
using Galmeria.Studio.DocCore;
using Galmeria.Studio.NoteCore;
using Galmeria.Studio.Tests.Cad;
using Galmeria.Studio.Tests.Shell;
using Galmeria.Data;
using Galmeria.SCS;
using Galmeria.Studio.Attributes;
using Galmeria.Studio.Core;
using Galmeria.Studio.Solution;
using WsAcadWrapper;
using Xunit;

namespace Galmeria.Studio.Tests.Cae
{
    /// <summary>
    /// The CAE plug-in (003) and the complex elements (010) as the plug-in's start (104) attaches them on the CAD stand-in.
    /// </summary>
    public class CaePlugInTests
    {
        /// <summary>Runs the action and closes the first dialog it opens; returns that dialog's type.</summary>
        private static Type RunClosingDialog(Action run)
        {
            // The WinForms timer ticks on the UI thread. A modal dialog runs its own message loop,
            // so ticks still fire while run() is blocked showing it. Each tick closes the modal
            // form it finds and records its type. Without a dialog, the result stays null.
            Type opened = null;
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                    if (dialog == null)
                        return;
                    opened = dialog.GetType();
                    dialog.Close();
                };
                timer.Start();
                run();
            }
            return opened;
        }

        [Fact]
        public void TheCaeAndElementCommandsAreRegisteredAndRunByName()
        {
            CadShell.Run(studio =>
            {
                // Collects the names of all commands the host's command table holds after the
                // plug-in started.
                var names = CadShell.Host.CommandTable.Registered.Select(c => c.CmdName).ToList();
                Assert.Contains("CAE_TABLE_STRUCT_EDITOR", names);
                Assert.Contains("CW_NOTE_CONFIG", names);
                Assert.Contains("CW_SHOW_HIDDEN_OBJ", names);
                Assert.Contains("CW_GEN3DTRACE", names);

                // Runs the toggle twice, so the flag ends as it began and later tests see the
                // original value.
                bool shown = CaeModule.SelectionPropPageService.ShowHiddenObjects;
                CadShell.Host.ExecuteCommand("CW_SHOW_HIDDEN_OBJ");
                Assert.Equal(!shown, CaeModule.SelectionPropPageService.ShowHiddenObjects);
                CadShell.Host.ExecuteCommand("CW_SHOW_HIDDEN_OBJ");
                Assert.Equal(shown, CaeModule.SelectionPropPageService.ShowHiddenObjects);

                // The CAD installed in a folder without its per-user data folder yet: the table structure editor saves
                // its tables there whatever the dialog's result.
                string root = CadShell.Host.Folders.Root;
                // Points the CAD root at a new empty folder; the finally block puts the original
                // root back.
                CadShell.Host.Folders.Root = Directory.CreateDirectory(Path.Combine(StudioShell.Folder, "cad")).FullName;
                try
                {
                    Assert.Equal(typeof(CaeTablesEditorForm), RunClosingDialog(() => CadShell.Host.ExecuteCommand("CAE_TABLE_STRUCT_EDITOR")));
                    // The editor wrote its tables under the redirected root's UserData folder even
                    // though its dialog was closed.
                    Assert.True(File.Exists(Path.Combine(StudioShell.Folder, "cad", "UserData", "tables.dat")));
                }
                finally
                {
                    CadShell.Host.Folders.Root = root;
                }
            });
        }

        [Fact]
        public void NoteConfigurationOpensItsFormOnTheNotesSettingsOfTheUserDataFolder()
        {
            CadShell.Run(studio =>
            {
                // The settings path is the user data folder plus "Notes.config".
                string configPath = CaeModule.NoteService.ConfigPath;
                Assert.Equal(Path.Combine(CadShell.Host.GlobVars.UserDataPath, "Notes.config"), configPath);
                // Deleting the file makes the command find no settings. Clearing the list removes
                // dialogs recorded by earlier tests through the shared DocCore.
                File.Delete(configPath);
                CadShell.DocCore.SettingsShown.Clear();

                CadShell.Host.ExecuteCommand("CW_NOTE_CONFIG");

                // No settings file yet: the form gets fresh settings of the notes' schema, which are saved when it closes.
                var settings = Assert.IsType<NotePatternsSettingsItem>(Assert.Single(CadShell.DocCore.SettingsShown));
                // The settings name the notes schema and point at the path checked above.
                Assert.Equal(("Notes", configPath), (settings.SchemaName, settings.FileName));
                Assert.True(File.Exists(configPath));
            });
        }

        [Fact]
        public void TheTestSolidCommandsDrawIntoComplexesOfTheElementTypesTheCaeAddInInstalled()
        {
            CadShell.Run(studio =>
            {
                // The CAE add-in's UgoAssembly line names 010's assembly in the CAD's module folder; its start installed
                // the element types into the symbol bank.
                Assert.Equal(100016, ToolwareModule.UgoTypes.GetTypeId(typeof(TestComplex)));
                // Counting the draws first lets Skip(drawn) keep only the calls this command
                // makes.
                int drawn = CadShell.Host.Objects.Drawn.Count;

                CadShell.Host.ExecuteCommand("CW_TESTSOLID_BOX");

                DrawCall box = Assert.Single(CadShell.Host.Objects.Drawn.Skip(drawn));
                // The box draw is compared through its text form: position, then three sizes.
                Assert.Equal("addBoxToComplex({100,0,0}, 10, 20, 10)", box.ToString());
                // The owner of the draw call opens as the complex element type installed by the
                // add-in.
                Assert.IsType<TestComplex>(AcadObject.OpenObject(box.Owner));
            });
        }

        /// <summary>A trace of the current paper that the CAD system keeps: its vertices, a connection point at each end, one canal.</summary>
        private static void NewTrace(params Point3d[] vertices)
        {
            // Creates a connector object of the ScsTrace type; the wrapper is disposed when the
            // vertices and end points are set.
            GlobalId id = ToolwareModule.ObjFactory.createConnector(typeof(ScsTrace));
            using (IWsWoWrapper wo = CadShell.Host.WoFactory.NewWsWoWrapper())
            {
                wo.workWith(id);
                foreach (Point3d vertex in vertices)
                    wo.Connector.Add(vertex);
                // Adds a node connection point at the first vertex and another at the last.
                wo.WoLinks.addConnectionPoint(vertices[0], ConnectionType.CONN_NODE, 0, 1);
                wo.WoLinks.addConnectionPoint(vertices[vertices.Length - 1], ConnectionType.CONN_NODE, 1, 1);
            }
            // Opens the trace through a new net, adds one canal to it and saves it so generation
            // sees it.
            var trace = (ScsTrace)AcadNet.NewNet().OpenObject(id);
            trace.ContentList.Add(ToolwareModule.DoCreator.Create(typeof(ScsCanal)));
            trace.Save();
        }

        [Fact]
        public void TraceGenerationOfAProjectOfTheLineDrawsThePiecesOfEachTrace()
        {
            CadShell.Run(studio =>
            {
                CadShell.WithProject(studio, "trace3d", project =>
                {
                    // Creating the project through the workspace makes it the application's
                    // current project.
                    Assert.Same(project, CaeApplication.CurProject);
                    CadShell.Host.Papers.AddPaper(Path.Combine(Path.GetDirectoryName(project.Path), "plan.dwg"));
                    // The application keeps its objects' data in the drawing (nothing on the start turns this on).
                    ToolwareModule.WoCreator.IsObjectData = true;
                    try
                    {
                        // The first trace is straight. The second turns once, at (0,1500).
                        NewTrace(new Point3d(0, 0, 0), new Point3d(1000, 0, 0));
                        NewTrace(new Point3d(0, 500, 0), new Point3d(0, 1500, 0), new Point3d(800, 1500, 0));
                        int drawn = CadShell.Host.Objects.Drawn.Count;

                        CadShell.Host.ExecuteCommand("CW_GEN3DTRACE");

                        List<DrawCall> calls = CadShell.Host.Objects.Drawn.Skip(drawn).ToList();
                        // Generation starts by resetting the complex before it draws any piece.
                        Assert.Equal("complexReset()", calls[0].ToString());
                        // Each straight run of a trace becomes a tube, each turn a bend: two tubes for the straight trace,
                        // two and a bend for the bent one, each a complex drawn through the CAD's draw service.
                        var pieces = calls.Skip(1).GroupBy(c => c.Owner).Select(g => AcadObject.OpenObject(g.Key).GetType().Name).ToList();
                        // The calls are grouped by owner, so each drawn piece counts once. Sorting
                        // puts the bend name before the tube names.
                        Assert.Equal(new[] { "CwElem3DBendProfile", "CwElem3DTube", "CwElem3DTube", "CwElem3DTube", "CwElem3DTube" }, pieces.OrderBy(n => n));
                    }
                    finally
                    {
                        ToolwareModule.WoCreator.IsObjectData = false;
                    }
                });
                // WithProject closed the workspace, so no project is current any more.
                Assert.Null(CaeApplication.CurProject);
            });
        }

        [Fact]
        public void RemovingNotesDeletesTheNotesOfAnElementOfTheCurrentPaper()
        {
            CadShell.Run(studio =>
            {
                // Creates a complex element at the origin and adds a note to it through the host's
                // note service.
                AcadNode element = ToolwareModule.ObjFactory.CreateComplexElement(typeof(TestComplex), new Point3d(0, 0, 0));
                GlobalId note = CadShell.Host.NoteService.addNoteToObject(element.AcId, CadNoteTypeList.FULL_TYPE, "Name",
                    AcadNoteLineArrow.SIMPLE_LINE, new[] { "A1" });

                CadShell.Host.ExecuteCommand("CW_REMOVE_NOTES");

                // The note is gone from the element and from the host, but the element stays; it
                // is deleted afterwards so later tests find no extra object.
                Assert.Empty(CadShell.Host.NoteService.getObjectNotes(element.AcId));
                Assert.Null(CadShell.Host.Objects.Find(note));
                Assert.NotNull(CadShell.Host.Objects.Find(element.AcId));
                element.Delete();
            });
        }

        [Fact]
        public void AProjectOfTheLineSavedAndOpenedAgainIsTheCurrentProjectWithItsFieldsDatabaseAndReports()
        {
            // The first Run starts the plug-in if no test did, so errors reported during start-up
            // are already counted before the project is made.
            int errors = 0;
            CadShell.Run(studio => errors = StudioShell.Errors.Reports.Count);
            CadShell.Run(studio => CadShell.WithProject(studio, "reopen", project =>
            {
                // The report documents got their default patterns from the schemas the add-in's start built.
                Assert.Equal(errors, StudioShell.Errors.Reports.Count);
                // Created with the default database: its own, made in its folder.
                IDataSource source = ((CaeProject)project.Object).DataBase.DataSource;
                // Without a chosen database, the project's database file is created in the
                // project's folder.
                Assert.Equal(Path.Combine(Path.GetDirectoryName(project.Path), "База данных.sdf"), source.Path);
                Assert.True(File.Exists(source.Path));
                ((CaeOpsScsProject)project.Object).OrganizationNumber = "ГАЛМ";
                // Saving, closing and removing the project from the workspace lets AddFromFile
                // load it fresh from disk.
                project.Save();
                project.Close();
                studio.Workspace.Children.Remove(project);

                // Opened again; it closes with its workspace when the action is done.
                IProject opened = studio.Workspace.AddFromFile(project.Path);
                // Opening the project again makes it current.
                Assert.Same(opened, CaeApplication.CurProject);
                var reopened = Assert.IsType<Galmeria.OPS.OpsScsProject>(opened.Object);
                Assert.Equal("ГАЛМ", reopened.OrganizationNumber);
                // The reopened project uses the same data source instance, which is also the
                // active source for the notifier objects.
                Assert.Same(source, reopened.DataBase.DataSource);
                Assert.Same(source, Galmeria.Data.AddIn.GetActiveSource(typeof(Galmeria.OPS.DbObjects.DbOpsNotifier)));
                // The project's report properties are the objects of its Specification,
                // DocumentList and ReferenceList documents.
                Assert.Same(opened.Documents["Specification.xml"].Object, reopened.Specification);
                Assert.Same(opened.Documents["DocumentList.xml"].Object, reopened.WorkingDrawingsList);
                Assert.Same(opened.Documents["ReferenceList.xml"].Object, reopened.AppliedDocsList);
                Assert.IsType<SpecPatternDocumentItem>(reopened.Specification.Report.Pattern.Document);
                // Opening the specification gives a report view, which is closed again at once.
                IView view = studio.MainForm.Browser.OpenView(opened.Documents["Specification.xml"]);
                Assert.IsType<Galmeria.CAE.Report.DocReportView>(view);
                studio.MainForm.Browser.CloseView(view);
                // The notes schema built at start-up includes a table for ScsTraceUp.
                Assert.Contains(DocSchema.GetSchema("Notes").SchemaTables, t => t.TableType == typeof(ScsTraceUp));
                // No error was reported through the whole save and reopen.
                Assert.Equal(errors, StudioShell.Errors.Reports.Count);
            }));
        }

        [Fact]
        public void ClosingTheWorkspaceClosesItsProjectSoTheCheckRunHasNoProject()
        {
            CadShell.Run(studio =>
            {
                CadShell.WithProject(studio, "closing", project => Assert.Same(project, CaeApplication.CurProject));

                Assert.Null(CaeApplication.CurProject);
                // With no current project, running the checker opens no modal dialog.
                Assert.Null(RunClosingDialog(() => CaeApplication.RunChecker(AcadNet.NewNet())));
            });
        }

        [Fact]
        public void ADatabasePathThatNamesNoFileGivesANewProjectADatabaseOfItsOwn()
        {
            // The database path passed in names no file, so the project gets a database of its own
            // with no notifier objects yet.
            CadShell.Run(studio => CadShell.WithProject(studio, "nodatabase", project =>
            {
                IDataSource source = ((CaeProject)project.Object).DataBase.DataSource;
                Assert.Equal(Path.Combine(Path.GetDirectoryName(project.Path), "База данных.sdf"), source.Path);
                Assert.Empty(source.DataTypedSources[typeof(Galmeria.OPS.DbObjects.DbOpsNotifier)].DataObjects);
            }, Path.Combine(StudioShell.Folder, "missing.sdf")));
        }

        [Fact]
        public void AProjectFileOfAnotherTypeIsRefusedUnderTheScsApplication()
        {
            CadShell.Run(studio =>
            {
                string folder = Path.Combine(StudioShell.Folder, "heating");
                Directory.CreateDirectory(folder);
                string path = Path.Combine(folder, "heating.prj");
                // Writes a project file whose Type attribute differs from the supported project
                // type.
                File.WriteAllText(path, "<Project Type=\"Отопление\" Name=\"heating\"/>");

                // Opening the file throws; the assert checks the exact message text.
                Exception refused = Assert.ThrowsAny<Exception>(() => studio.Workspace.AddFromFile(path));
                Assert.Equal("Данный тип проекта не поддерживается программным комплексом.", refused.Message);
            });
        }

        [Fact]
        public void TheGeneralReactorAnswersAMovedAndAnErasedObject()
        {
            CadShell.Run(studio =>
            {
                // The plug-in's general reactor is among the host's reactors.
                Assert.Contains(CaeModule.GeneralEventReactor, CadShell.Host.Reactors.Reactors);
                IEventReactor host = CadShell.Host.Reactors;
                // The id names no object the test created.
                var id = new GlobalId { handle = new HandleId { low = 21 }, paperId = 1 };

                // Moving or erasing an object the reactor does not know still returns sOK.
                Assert.Equal(ErrCode.sOK, host.objectMoved(new[] { id }));
                Assert.Equal(ErrCode.sOK, host.woErased(new[] { id }, new[] { true }));
            });
        }
    }
}
