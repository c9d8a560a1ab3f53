using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Galmeria.Studio.Attributes;
using Galmeria.Studio.Core;
using Galmeria.Studio.Utils;
using Galmeria.Utils;
using Unity;

// This test assembly is also an add-in of the Studio (listed in studio-addins.xml by StudioShell): it brings a
// project type and a document type, as the CAD add-ins do.
[assembly: AddIn]

namespace Galmeria.Studio.Tests.Shell
{
    [Project("Тестовый проект", "Тест", FileExt = new[] { "tprj" })]
    public class TestProject
    {
    }

    [Document("Заметка", "Тест", FileExt = new[] { "note" })]
    public class TestNote
    {
        public string Text { get; set; }
    }

    /// <summary>The host's error reports: kept instead of shown (the Kit's report window is WPF).</summary>
    public class RecordedErrors : IExceptionLoggerForm
    {
        public readonly List<ErrorInfo> Reports = new List<ErrorInfo>();

        public void Show(ErrorInfo info)
        {
            Reports.Add(info);
        }
    }

    /// <summary>The host's message boxes: kept instead of shown (the Kit's are WPF); each is answered OK.</summary>
    public class RecordedMessages : IBvMessageBox
    {
        public readonly List<string> Texts = new List<string>();

        public BvDialogResult Show(string text) { return Show(text, null); }
        public BvDialogResult Show(string text, string caption) { return Show(text, caption, BvMessageBoxButton.OK); }
        public BvDialogResult Show(string text, string caption, BvMessageBoxButton buttons) { return Show(text, caption, buttons, BvMessageBoxImage.None); }
        public BvDialogResult Show(string text, string caption, BvMessageBoxButton buttons, BvMessageBoxImage icon) { return Show(text, caption, buttons, icon, BvDialogResult.OK); }

        public BvDialogResult Show(string text, string caption, BvMessageBoxButton buttons, BvMessageBoxImage icon, BvDialogResult defBtn)
        {
            Texts.Add(text);
            return BvDialogResult.OK;
        }
    }

    /// <summary>
    /// Plays the Studio's host: one UI thread for the Studio's windows, the services registered (plain ones for the
    /// Kit's WPF services), the settings beside Galmeria.Studio.dll (no splash; this assembly as add-in: the runner
    /// may load the assemblies from a copy without 021's own files), then Studio.Instance through Startup.Studio.
    /// </summary>
    public static class StudioShell
    {
        private static readonly BlockingCollection<Action> Queue = new BlockingCollection<Action>();
        private static IStudio _studio;

        public static readonly RecordedErrors Errors = new RecordedErrors();
        public static readonly RecordedMessages Messages = new RecordedMessages();

        public static readonly string Folder = Path.Combine(Path.GetTempPath(), "galmeria-studio-tests-" + Guid.NewGuid().ToString("N"));

        static StudioShell()
        {
            var thread = new Thread(() =>
            {
                foreach (Action action in Queue.GetConsumingEnumerable())
                {
                    action();
                    Application.DoEvents();
                }
            });
            AppDomain.CurrentDomain.ProcessExit += delegate
            {
                if (Directory.Exists(Folder))
                    Directory.Delete(Folder, true);
            };
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        /// <summary>
        /// Runs the action with the workspace opening project files of any type: the CAE add-in, which the plug-in system
        /// loads here too, joins its check of a project file's type (CaeApplication.ValidateProject) to the workspace.
        /// </summary>
        public static void RunWithAnyProjectType(Action<IStudio> action)
        {
            Run(studio =>
            {
                studio.Workspace.OnValidateProjectFile -= Galmeria.CAE.CaeApplication.ValidateProject;
                try
                {
                    action(studio);
                }
                finally
                {
                    studio.Workspace.OnValidateProjectFile += Galmeria.CAE.CaeApplication.ValidateProject;
                }
            });
        }

        /// <summary>Runs the action on the Studio's UI thread and waits for it.</summary>
        public static void Run(Action<IStudio> action)
        {
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                Queue.Add(() =>
                {
                    try
                    {
                        action(Start());
                    }
                    catch (Exception e)
                    {
                        error = e;
                    }
                    finally
                    {
                        done.Set();
                    }
                });
                done.Wait();
            }
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        private static IStudio Start()
        {
            if (_studio != null)
                return _studio;
            Directory.CreateDirectory(Folder);
            Base.StudioPlatform.EnsureRegistered();
            CwPlatform.Container.RegisterInstance<IExceptionLoggerForm>(Errors);
            CwPlatform.Container.RegisterInstance<IBvMessageBox>(Messages);
            Directories.directories.LocalUserSettings = Path.Combine(Folder, "settings");

            string bin = Path.GetDirectoryName(typeof(Startup).Assembly.Location);
            File.WriteAllText(Path.Combine(bin, "settings.data"), "<Settings><NoSplash/></Settings>");
            File.WriteAllText(Path.Combine(bin, "studio-addins.xml"),
                "<AddinDataset><AddIn><Path>" + typeof(StudioShell).Assembly.GetName().Name + "</Path></AddIn></AddinDataset>");

            // The Studio runs here without the CAD system; the CAE add-in (its assembly is referenced, so the plug-in
            // system loads it too) then leaves its CAD wiring out, as its switch says.
            Galmeria.CAE.CaeAddin.IsCadPlatform = false;
            _studio = Startup.Studio;
            if (_studio == null || _studio.MainForm == null)
                throw new InvalidOperationException("The Studio did not start: " + string.Join("\n", Errors.Reports.ConvertAll(r => r.Summary + " " + r.Description)));
            _studio.MainForm.Show();
            return _studio;
        }
    }
}
