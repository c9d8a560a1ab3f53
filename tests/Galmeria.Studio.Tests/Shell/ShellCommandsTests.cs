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

        /// <summary>Acts on the window shown next (the last open form), once its modal loop runs.</summary>
        private static void Answer(Action<Form> action)
        {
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

        [Fact]
        public void CreateProject_WithAnEmptyName_IsRefusedWithTheFormsMessage()
        {
            StudioShell.Run(studio =>
            {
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
            StudioShell.Run(studio =>
            {
                IProject project = StudioShellTests.NewProject(studio, "opened");
                StudioShellTests.AddNote(studio, project, "n.note");
                studio.Workspace.SaveAll();
                string folder = Path.GetDirectoryName(project.Path);
                studio.Workspace.CloseNoSave();

                Answer(dialog => ChooseFile(dialog, Path.Combine(folder, "opened.csw")));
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
        public void SaveAll_KeepsTheTextEditedInAnOpenedFileOfTheProject()
        {
            StudioShell.Run(studio =>
            {
                IProject project = StudioShellTests.NewProject(studio, "saveall");
                IDocument note = StudioShellTests.AddNote(studio, project, "s.note");
                ((TestNote)note.Object).Text = "было";
                studio.Workspace.SaveAll();
                string workspace = studio.Workspace.Path;
                studio.Workspace.CloseNoSave();
                studio.Workspace.Open(workspace);

                Answer(dialog => ChooseFile(dialog, note.Path));
                Click(studio, "Файл", "Открыть файл...");
                ((TestNote)studio.MainForm.Browser.ActiveDocument.Object).Text = "стало";
                Click(studio, "Файл", "Сохранить все");

                Assert.Contains("стало", File.ReadAllText(note.Path));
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
