using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Galmeria.Studio.Core;
using Galmeria.Studio.Solution;
using Xunit;

namespace Galmeria.Studio.Tests.Shell
{
    /// <summary>The jobs of MainForm's File menu, clicked as a user would; a modal window is answered while it is shown.</summary>
    public class ShellCommandsTests
    {
        private static void Click(IStudio studio, params string[] path)
        {
            ToolStripItemCollection items = ((MenuStrip)studio.Bars["MainMenu"].Control).Items;
            ToolStripMenuItem item = null;
            foreach (string text in path)
            {
                item = items.OfType<ToolStripMenuItem>().Single(i => i.Text.Replace("&", "") == text);
                items = item.DropDownItems;
            }
            item.PerformClick();
        }

        /// <summary>
        /// Acts on the window shown next (the last open form), once its modal loop runs. A window still open after
        /// ten seconds is closed, so that a broken job fails its test instead of waiting for a user.
        /// </summary>
        private static void Answer(Action<Form> action)
        {
            var watchdog = new Timer { Interval = 10000 };
            watchdog.Tick += delegate
            {
                watchdog.Dispose();
                foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    open.Close();
            };
            watchdog.Start();
            var timer = new Timer { Interval = 200 };
            timer.Tick += delegate
            {
                timer.Dispose();
                Form form = Application.OpenForms.Cast<Form>().Last();
                try
                {
                    action(form);
                }
                catch
                {
                    form.Close();
                    throw;
                }
            };
            timer.Start();
        }

        private static T Find<T>(Control parent, Func<T, bool> match) where T : Control
        {
            foreach (Control control in parent.Controls)
            {
                if (control is T && match((T)control))
                    return (T)control;
                T found = Find(control, match);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>Mono's open-file dialog: the file's type and name typed in, then its Open button.</summary>
        private static void ChooseFile(Form dialog, string path)
        {
            var types = Find<ComboBox>(dialog, c => c.DropDownStyle == ComboBoxStyle.DropDownList);
            types.SelectedIndex = types.Items.Cast<object>().ToList().FindIndex(t => t.ToString().Contains("*" + Path.GetExtension(path)));
            Find<ComboBox>(dialog, c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
            Find<Button>(dialog, b => b.Text == "Open").PerformClick();
        }

        /// <summary>
        /// Answers the file dialog shown next with the file. Mono's dialog opens in the folder it showed last, kept in
        /// the user's ~/.mono/mwf_config (shared by every Mono program and by earlier runs), and its thumbnail thread
        /// deadlocks with the UI thread when that folder holds pictures and the file's type is then chosen: so the
        /// dialog is opened in the file's own folder, as a user would go there first.
        /// </summary>
        private static void AnswerFileDialog(string path)
        {
            typeof(Form).Assembly.GetType("System.Windows.Forms.MWFConfig").GetMethod("SetValue")
                .Invoke(null, new object[] { "FileDialog", "LastFolder", Path.GetDirectoryName(path) });
            Answer(dialog => ChooseFile(dialog, path));
        }

        [Fact]
        public void CreateProject_WithAnEmptyName_IsRefusedWithTheFormsMessage()
        {
            StudioShell.Run(studio =>
            {
                if (studio.Workspace.IsOpened)
                    studio.Workspace.CloseNoSave();
                string message = null;
                string formLeftOpen = null;
                Answer(form =>
                {
                    Find<ComboBox>(form, c => c.Name == "_nameBox").Text = "";
                    Answer(box =>
                    {
                        // Mono's message box keeps its text in this field.
                        message = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                        box.Close();
                        Answer(again =>
                        {
                            formLeftOpen = again.GetType().Name;
                            Find<Button>(again, b => b.Name == "_Cancel").PerformClick();
                        });
                    });
                    Find<Button>(form, b => b.Name == "_OK").PerformClick();
                });

                Click(studio, "Файл", "Создать проект...");

                Assert.Equal("Введите имя файла", message);
                Assert.Equal("NewProjectForm", formLeftOpen);
                Assert.False(studio.Workspace.IsOpened);
            });
        }

        [Fact]
        public void OpenProject_BacksTheProjectFolderUpOnceInItsBackupFolder()
        {
            StudioShell.RunWithAnyProjectType(studio =>
            {
                IProject project = StudioShellTests.NewProject(studio, "opened");
                StudioShellTests.AddNote(studio, project, "n.note");
                studio.Workspace.SaveAll();
                string folder = Path.GetDirectoryName(project.Path);
                studio.Workspace.CloseNoSave();

                AnswerFileDialog(Path.Combine(folder, "opened.csw"));
                Click(studio, "Файл", "Открыть проект...");

                Assert.True(studio.Workspace.IsOpened);
                string backup = Assert.Single(Directory.GetDirectories(folder));
                Assert.Equal("backup", Path.GetFileName(backup));
                string copy = Assert.Single(Directory.GetDirectories(backup));
                Assert.StartsWith("opened ", Path.GetFileName(copy));
                Assert.Empty(Directory.GetDirectories(copy));
                Assert.True(File.Exists(Path.Combine(copy, "n.note")));
                studio.Workspace.CloseNoSave();
            });
        }

        [Fact]
        public void SaveAll_KeepsTheTextEditedInAnOpenedFileAndTheProjectsOtherFiles()
        {
            StudioShell.RunWithAnyProjectType(studio =>
            {
                IProject project = StudioShellTests.NewProject(studio, "saveall");
                IDocument note = StudioShellTests.AddNote(studio, project, "s.note");
                ((TestNote)note.Object).Text = "было";
                IDocument other = StudioShellTests.AddNote(studio, project, "t.note");
                ((TestNote)other.Object).Text = "другая";
                studio.Workspace.SaveAll();
                string workspace = studio.Workspace.Path;
                studio.Workspace.CloseNoSave();
                studio.Workspace.Open(workspace);

                AnswerFileDialog(note.Path);
                Click(studio, "Файл", "Открыть файл...");
                ((TestNote)studio.MainForm.Browser.ActiveDocument.Object).Text = "стало";
                Click(studio, "Файл", "Сохранить все");

                Assert.Contains("стало", File.ReadAllText(note.Path));
                // The project's other file, not opened, is left as it was.
                Assert.Contains("другая", File.ReadAllText(other.Path));
                studio.MainForm.Browser.CloseView(studio.MainForm.Browser.ActiveView);
                studio.Workspace.CloseNoSave();
            });
        }

        [Fact]
        public void CloseDocument_ClosesItsViewAndLeavesNoActiveDocument()
        {
            StudioShell.Run(studio =>
            {
                IProject project = StudioShellTests.NewProject(studio, "closedoc");
                IDocument note = StudioShellTests.AddNote(studio, project, "c.note");
                IView view = studio.MainForm.Browser.OpenView(note);
                Assert.Same(note, studio.ActiveDocument);

                Click(studio, "Файл", "Закрыть документ");

                Assert.DoesNotContain(view, studio.MainForm.Browser.Views.Cast<IView>());
                Assert.True(view.Control.IsDisposed);
                Assert.Null(studio.MainForm.Browser.ActiveDocument);
                Assert.Null(studio.ActiveDocument);
                studio.Workspace.CloseNoSave();
            });
        }
    }
}
