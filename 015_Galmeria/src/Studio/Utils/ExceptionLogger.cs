/*
 * Collects unhandled and caught exceptions into error reports and routes them to the user or a bug
 * service. Log(Exception, string) is the core path. It builds an ErrorInfo with a summary, full
 * description and environment text, and writes a short text file to the temp folder. It then sends
 * the report straight away in silent mode, shows an access-denied message, or hands the report to
 * an exception form resolved from the container. Log(ErrorInfo) does the sending and afterwards
 * saves the EMail property to an XML settings file, which LoadUserEmail reads back.
 */
using System;
using System.IO;
using System.Text;
using static GalvaRio.Utils;
using Galmeria.Studio.Core;
using Galmeria.Utils;
using System.Reflection;
using System.Xml;
using Unity;

namespace Galmeria.Studio.Utils
{
    public static class ExceptionLogger
    {
        #region Public
        public static void Init()
        {
            // Each call adds the handler again, so calling Init twice logs every unhandled
            // exception twice.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomainUnhandledException;
        }

        static void CurrentDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Log((Exception)e.ExceptionObject);
        }
        #endregion Public

        #region Private
        private static ErrorInfo GetInfo(Exception exception, string description)
        {
            Assembly asb = null;
            if (exception != null && exception.TargetSite != null)
            {
                asb = exception.TargetSite.DeclaringType.Assembly;
            }
            // An InvalidOperationException thrown in My.Ns.Worker.Run from assembly MyLib gives
            // "InvalidOperationException:MyLib.My.Ns.Worker.Run". Without TargetSite the last
            // three parts are empty, giving "InvalidOperationException:..".
            string summary = string.Format("{0}:{1}.{2}.{3}",
                exception != null ? exception.GetType().Name : string.Empty,
                asb != null ? asb.GetName().Name : string.Empty,
                exception != null && exception.TargetSite != null ? exception.TargetSite.DeclaringType.FullName : string.Empty,
                exception != null && exception.TargetSite != null ? exception.TargetSite.Name : string.Empty);
            ErrorInfo info = CreateErrorInfo(summary);

            StringBuilder desc = new StringBuilder();
            if (!string.IsNullOrEmpty(description))
            {
                desc.AppendLine(description);
            }
            desc.AppendLine(string.Format("Exception: {0}", exception));
            // Walks the whole InnerException chain, adding each inner exception under a separator.
            // It dereferences exception, which the public Log overload guarantees is non-null.
            for (Exception last = exception; last.InnerException != null; last = last.InnerException)
            {
                desc.AppendLine("===============================Inner Exception====================================");
                desc.AppendLine(last.InnerException.ToString());
            }
            desc.AppendLine("===================================Stack trace================================");
            // This is the stack of the logging call itself, not of the throw, which is already
            // part of the exception text above.
            desc.AppendLine(Environment.StackTrace);

            info.Description += desc.ToString();
            return info;
        }

        /// <summary>
        /// Builds these lines in order: the custom environment string, product type, product
        /// version with process bitness, and OS version with OS bitness.
        /// </summary>
        private static string GetEnv()
        {
            StringBuilder result = new StringBuilder();
            result.AppendLine(ApplicationInformation.CustomEnvString);
            result.AppendLine(string.Format("Продукт: {0}", ApplicationInformation.AppType));
            result.AppendLine(string.Format("Версия продукта: {0} {1}", ApplicationInformation.ProductVersion, Environment.Is64BitProcess ? "x64" : "x86"));
            result.AppendLine(string.Format("Версия ОС: {0} {1}", Environment.OSVersion, Environment.Is64BitOperatingSystem ? "x64" : "x86"));
            return result.ToString();
        }

        public static void Log(Exception exception)
        {
            // Only out-of-memory failures get extra stack information from DiagnosticsService as
            // the description; all others get an empty one.
            Log(exception, exception is OutOfMemoryException ? Galmeria.Utils.DiagnosticsService.GetStackInfo() : string.Empty);
        }

        /// <summary>
        /// When set, Log(Exception, string) rethrows before raising the event, writing files or
        /// showing UI, so a test sees the failure.
        /// </summary>
        public static bool IsInTest { get; set; }

        /// <summary>
        /// A false result and an exception both show the same failure message. The finally block
        /// saves EMail whether or not sending worked, and the wait cursor is restored when the
        /// using block ends.
        /// </summary>
        public static void Log(ErrorInfo info)
        {
            using (Cursor.SetCursor(BvCursors.Wait))
            {
                try
                {
                    BugzService bugz = new BugzService();
                    bool issueAdded = bugz.AddBug(info.SummaryR, info.Description,
                                    info.Environment, info.Comment);
                    if (issueAdded)
                    {
                        MessageBox.Show("Благодарим вас за помощь.",
                            "Сообщение отправленно", BvMessageBoxButton.OK, BvMessageBoxImage.Asterisk);
                    }
                    else
                    {
                        MessageBox.Show("Не удалось отправить сообщение.",
                            "Ошибка", BvMessageBoxButton.OK, BvMessageBoxImage.Error);
                    }
                }
                catch
                {
                    MessageBox.Show("Не удалось отправить сообщение.",
                        "Ошибка", BvMessageBoxButton.OK, BvMessageBoxImage.Error);
                }
                finally
                {
                    CreateSettingFile();
                }
            }
        }

        /// <summary>
        /// Raised with a null sender before the report is built, for every logged non-null
        /// exception outside test mode.
        /// </summary>
        public static event EventHandler ExceptionOccured;

        public static void Log(Exception exception, string description)
        {
            if (exception == null) return;
            if (IsInTest)
            {
                throw exception;
            }
            if (ExceptionOccured != null)
            {
                ExceptionOccured(null, EventArgs.Empty);
            }

            ErrorInfo info = GetInfo(exception, description);

            //Logging the report into the file
            string[] data = { exception.Message, Environment.NewLine, exception.StackTrace };
            // Written before any dialog, so a local record exists even if sending fails. The name
            // carries a per-second timestamp, and File.WriteAllLines overwrites a file with the
            // same name.
            File.WriteAllLines(Path.Combine(Path.GetTempPath(), string.Format("{0}({1}).txt", "galmeriaError", DateTime.Now.ToString("yyyy.MM.dd.hh.mm.ss"))), data);

            // Silent mode sends the report without asking the user; UnauthorizedAccessException
            // gets only a plain message and no report.
            if (CwPlatform.Silent)
            {
                Log(info);
            }
            else if (exception is UnauthorizedAccessException)
            {
                MessageBox.Show(exception.Message, "Отказано в доступе",
                   BvMessageBoxButton.OK, BvMessageBoxImage.Error);
            }
            else
            {
                ExceptionLoggerForm.Show(info);
            }
        }

        private static IExceptionLoggerForm _exceptionLoggerForm;
        /// <summary>
        /// Resolved from CwPlatform.Container on first use and cached, so the container is only
        /// touched on the non-silent path.
        /// </summary>
        private static IExceptionLoggerForm ExceptionLoggerForm
        {
            get
            {
                if (_exceptionLoggerForm == null)
                {
                    _exceptionLoggerForm = CwPlatform.Container.Resolve<IExceptionLoggerForm>();
                }
                return _exceptionLoggerForm;
            }
        }

        internal static ErrorInfo CreateErrorInfo(string summary = "")
        {
            var info = new ErrorInfo
            {
                Environment = GetEnv(),
                Summary = summary
            };
            return info;
        }
        #endregion Private

        #region Settings
        /// <summary>
        /// Reads the userEmail child of the root element written by CreateSettingFile. A missing
        /// file, root or node, or any exception while reading, yields an empty string.
        /// </summary>
        public static string LoadUserEmail()
        {
            try
            {
                if (!File.Exists(ConfigPath))
                {
                    return string.Empty;
                }
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.Load(ConfigPath);
                if (xmldoc.DocumentElement == null) return string.Empty;
                XmlNode node = xmldoc.DocumentElement.SelectSingleNode("userEmail");
                if (node == null) return string.Empty;
                return node.InnerText.Trim();
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        public static string EMail { get; set; }
        private static string ConfigPath { get { return Path.Combine(Directories.directories.LocalUserSettings, "ExceptionLoggerSettings.xml"); } }
        /// <summary>
        /// Does nothing when EMail is empty, so a saved address is kept. Otherwise the file is
        /// deleted and rewritten as loggersettings/userEmail. Any error is swallowed, so nothing
        /// escapes the finally block in Log(ErrorInfo) that calls this.
        /// </summary>
        private static void CreateSettingFile()
        {
            try
            {
                if (string.IsNullOrEmpty(EMail)) return;
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;
                if (!Directory.Exists(Directories.directories.LocalUserSettings))
                {
                    Directory.CreateDirectory(Directories.directories.LocalUserSettings);
                }
                if (File.Exists(ConfigPath)) File.Delete(ConfigPath);
                using (XmlWriter writer = XmlWriter.Create(ConfigPath, settings))
                {
                    writer.WriteStartDocument();
                    writer.WriteStartElement("loggersettings");
                    writer.WriteElementString("userEmail", EMail);
                    writer.WriteEndElement();
                    writer.WriteEndDocument();
                    writer.Close();
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion Settings
    }

    /// <summary>
    /// Every text property starts as an empty string rather than null.
    /// </summary>
    public class ErrorInfo
    {
        /// <summary>
        /// Appends a fixed suffix, so "X:A.B.C" becomes "X:A.B.C.R4"; this is the summary sent to
        /// the bug service.
        /// </summary>
        public string SummaryR { get { return string.Format("{0}.R4", Summary); } }
        private string _summary = string.Empty;
        public string Summary { get { return _summary; } set { _summary = value; } }

        private string _environment = string.Empty;
        public string Environment { get { return _environment; } set { _environment = value; } }

        private string _description = string.Empty;
        public string Description { get { return _description; } set { _description = value; } }

        private string _comment = string.Empty;
        public string Comment { get { return _comment; } set { _comment = value; } }

    }
}
