/*
 * Tests of the Studio shell's main window, workspace, document browser, commands and undo, each
 * run on the shell's UI thread through StudioShell.Run or RunWithAnyProjectType. NewProject and
 * AddNote, which ShellCommandsTests also uses, create a workspace holding one project of the test
 * add-in's type in a folder under StudioShell.Folder, and add saved note documents to it. Each
 * test that opens a workspace closes it without saving at the end, so the shared Studio instance
 * starts the next test with none open. SetText is an undo command that records the old text before
 * it changes it.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Galmeria.Studio.Commands;
using Galmeria.Studio.Core;
using Galmeria.Studio.Solution;
using Xunit;

namespace Galmeria.Studio.Tests.Shell
{
    public class StudioShellTests
    {
        /// <summary>
        /// The captions are returned as they stand, with their '&amp;' mnemonic markers, which is
        /// why the expected menus are written as "&amp;Файл" and so on.
        /// </summary>
        private static string[] Texts(ToolStripItemCollection items)
        {
            return items.Cast<ToolStripItem>().Select(i => i.Text).ToArray();
        }

        [Fact]
        public void Studio_OpensItsMainWindowWithTheMenusOfItsCommands()
        {
            StudioShell.Run(studio =>
            {
                Assert.True(studio.MainForm.Visible);
                var menu = (MenuStrip)studio.Bars["MainMenu"].Control;
                Assert.Equal(new[] { "&Файл", "&Правка", "&Вид", "П&роект", "&Сервис", "Спр&авка" }, Texts(menu.Items));

                var file = (ToolStripMenuItem)menu.Items[0];
                Assert.Contains("&Открыть проект...", Texts(file.DropDownItems));
                Assert.Contains("В&ыход", Texts(file.DropDownItems));
                // The docking bars are listed in the View menu (UIExtension).
                Assert.Contains("Обозреватель проекта", Texts(((ToolStripMenuItem)menu.Items[2]).DropDownItems));
                // The add-in of this assembly is loaded through studio-addins.xml.
                Assert.Contains(studio.PlugIns.PlugIns.Cast<IPlugIn>(), p => p.Assembly == typeof(StudioShell).Assembly);
            });
        }

        [Fact]
        public void Project_CreatedSavedAndReopened_KeepsItsDocuments()
        {
            // RunWithAnyProjectType detaches the CAE add-in's project-file check, so the workspace
            // accepts the test add-in's .tprj project.
            StudioShell.RunWithAnyProjectType(studio =>
            {
                string folder = Path.Combine(StudioShell.Folder, "project");
                Directory.CreateDirectory(folder);
                IPrjType type = studio.PrjTypes.Cast<IPrjType>().Single(t => t.Object == typeof(TestProject));
                IDocumentType noteType = studio.DocTypes.Cast<IDocumentType>().Single(t => t.Object == typeof(TestNote));

                IWorkspace workspace = studio.Workspace;
                // The message count is taken beforehand so the reopen can be checked to show no
                // message box; on failure the assertion prints the texts.
                int messages = StudioShell.Messages.Texts.Count;
                workspace.Create();
                workspace.SaveAs(Path.Combine(folder, "work.csw"));
                IProject project = workspace.AddNew(type, Path.Combine(folder, "first.tprj"));
                var note = (IDocument)noteType.Create();
                // The note gets a file through SaveAs before it joins the project, so the project
                // records a path, and the reopened document is checked against that path.
                note.Create();
                note.SaveAs(Path.Combine(folder, "a.note"));
                project.Children.Add(note);
                workspace.SaveAll();
                // Everything was written by SaveAll, so the reopen below reads only what is on
                // disk.
                workspace.CloseNoSave();
                Assert.False(workspace.IsOpened);

                workspace.Open(Path.Combine(folder, "work.csw"));
                Assert.True(StudioShell.Messages.Texts.Count == messages, string.Join("\n", StudioShell.Messages.Texts));

                IProject reopened = workspace.Projects[0];
                Assert.Equal("first", reopened.Name);
                Assert.Equal(Path.Combine(folder, "a.note"), reopened.Documents[0].Path);
                workspace.CloseNoSave();
            });
        }

        /// <summary>A new workspace with one project of the test add-in's type.</summary>
        internal static IProject NewProject(IStudio studio, string name)
        {
            string folder = Path.Combine(StudioShell.Folder, name);
            Directory.CreateDirectory(folder);
            // Single fails unless the test add-in's project type is registered exactly once.
            IPrjType type = studio.PrjTypes.Cast<IPrjType>().Single(t => t.Object == typeof(TestProject));
            studio.Workspace.Create();
            studio.Workspace.SaveAs(Path.Combine(folder, name + ".csw"));
            return studio.Workspace.AddNew(type, Path.Combine(folder, name + ".tprj"));
        }

        internal static IDocument AddNote(IStudio studio, IProject project, string fileName)
        {
            IDocumentType noteType = studio.DocTypes.Cast<IDocumentType>().Single(t => t.Object == typeof(TestNote));
            var note = (IDocument)noteType.Create();
            note.Create();
            // The note file is placed in the project's own folder, which is taken from
            // project.Path.
            note.SaveAs(Path.Combine(Path.GetDirectoryName(project.Path), fileName));
            project.Children.Add(note);
            return note;
        }

        [Fact]
        public void FileAddedToAProject_OpensAsADocumentOfTheBrowser()
        {
            StudioShell.Run(studio =>
            {
                IProject project = NewProject(studio, "browse");
                IDocument note = AddNote(studio, project, "b.note");

                IView view = studio.MainForm.Browser.OpenView(note);

                Assert.Same(note, project.Documents[0]);
                Assert.Same(note, view.Document);
                Assert.Same(note, studio.MainForm.Browser.ActiveDocument);
                Assert.True(view.Control.Visible);
                // Opening it again selects the same view.
                Assert.Same(view, studio.MainForm.Browser.OpenView(note));
                // The view is closed before the workspace so the browser holds no document of a
                // closed project.
                studio.MainForm.Browser.CloseView(view);
                studio.Workspace.CloseNoSave();
            });
        }

        [Fact]
        public void ExecuteCommand_SavesTheActiveDocument()
        {
            StudioShell.Run(studio =>
            {
                IProject project = NewProject(studio, "save");
                IDocument note = AddNote(studio, project, "s.note");
                ((TestNote)note.Object).Text = "сохранено";
                // SaveCommand acts on the active item, so the note is made active first.
                studio.ActiveItem = note;

                var save = new SaveCommand();
                studio.ExecuteCommand(save);

                Assert.Contains("сохранено", File.ReadAllText(note.Path));
                Assert.False(note.IsDirty);
                // An executed command is appended to the end of studio.Commands.
                Assert.Same(save, studio.Commands[studio.Commands.Count - 1]);
                studio.Workspace.CloseNoSave();
            });
        }

        /// <summary>
        /// Test undo command that sets a note's text and keeps its own inverse.
        /// </summary>
        private class SetText : IUndoCommand
        {
            private readonly TestNote _note;
            private readonly string _text;

            public SetText(TestNote note, string text)
            {
                _note = note;
                _text = text;
            }

            public string Name { get { return "Текст"; } }
            public IUndoCommand UndoCommand { get; private set; }

            public bool Do()
            {
                // The inverse is built from the text as it is before the change; setting "стало"
                // over "было" stores SetText(note, "было"), so Undo restores "было". Redo calls Do
                // again, which captures the current text anew, so a later undo still restores the
                // right text.
                UndoCommand = new SetText(_note, _note.Text);
                _note.Text = _text;
                return true;
            }

            public void Undo() { UndoCommand.Do(); }
            public void Redo() { Do(); }
        }

        [Fact]
        public void UndoCommand_TakesBackTheLastChangeOfTheCurrentContext()
        {
            StudioShell.Run(studio =>
            {
                var note = new TestNote { Text = "было" };
                // The note becomes the current undo context; Do followed by Commit records the
                // change there, so the studio's UndoCommand and RedoCommand act on it.
                IUndoContext context = studio.SetUndoContext(note);
                context.Do(new SetText(note, "стало"));
                context.Commit();

                studio.ExecuteCommand(new UndoCommand());
                Assert.Equal("было", note.Text);

                studio.ExecuteCommand(new RedoCommand());
                Assert.Equal("стало", note.Text);
            });
        }
    }
}
