/*
 * Asks an update service whether a newer version exists and shows the answer in a window. A
 * per-user GUID is kept in an XML file under the local user settings folder and is sent with the
 * product name and version on each check. Manual checks run on the caller's thread and always show
 * a result, including an error message. Automatic checks run on a new STA thread, respect
 * IsAutoUpdate and show a window only for a real update.
 */
using System;
using System.IO;
using System.Xml;
using Galmeria.Studio.Utils;
using System.Threading;
using Galmeria.Studio.Core;
using System.Windows.Threading;
using Galmeria.Utils;

namespace Galmeria.Wpf
{
    [CwSingletone(Iface = typeof(IBvUpdateChecker))]
    class UpdateChecker : IBvUpdateChecker
    {
        private static bool _isAutoUpdate = true;
        private const string SiteSplitter = "%";
        private const string DefaultMessage = "Вы используете последнюю версию программы";
        private const string DefaultErrorMsg = "Ошибка обновления";

        private static Action _checkDeleg = null;

        bool IBvUpdateChecker.IsAutoUpdate
        {
            get { return IsAutoUpdate; }
            set { IsAutoUpdate = value; }
        }

        void IBvUpdateChecker.AutoCheckUpdate()
        {
            AutoCheckUpdate();
        }

        void IBvUpdateChecker.CheckUpdates(bool isAuto)
        {
            CheckUpdates(isAuto);
        }

        public static void CheckUpdates(bool isAuto)
        {
            if (isAuto)
            {
                _checkDeleg = AutoCheckUpdate;
                var updateCheckStarter = new Thread(CheckUpdateInvoke);
                // WPF windows need an STA thread, so the apartment state must be set before Start.
                updateCheckStarter.SetApartmentState(ApartmentState.STA);
                updateCheckStarter.Start();
            }
            else
            {
                CheckUpdates();
            }
        }

        private static void CheckUpdateInvoke()
        {
            // CurrentDispatcher creates a dispatcher for this new thread, and Invoke runs the
            // delegate on this thread and returns once it finishes.
            Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.Normal, _checkDeleg);
        }

        private static void CheckUpdates()
        {
            try
            {
                Guid userIdentificator;
                LoadUserSettings(out userIdentificator);
                var updateResult = CheckUpdatesOnServer(userIdentificator);

                // The reply is split on '%'. "Text%Site" gives the description "Text" and the site
                // "Site", a reply without '%' gives an empty site, and anything after a second '%'
                // is dropped.
                var resultStrs = updateResult.Split(SiteSplitter.ToCharArray());
                var updateSite = resultStrs.Length == 1 ? string.Empty : resultStrs[1];
                // The server's up-to-date message is swapped for the local NonUpdateMessage
                // wording.
                var updateDescription = resultStrs[0] == DefaultMessage ? NonUpdateMessage : resultStrs[0];
                var updatesForm = new UpdatesForm(updateDescription, updateSite);
                updatesForm.ShowDialog();
            }
            catch
            {
                // Any failure, from reading the settings to calling the server, ends in a window
                // showing DefaultErrorMsg.
                var updatesForm = new UpdatesForm(DefaultErrorMsg, string.Empty);
                updatesForm.ShowDialog();
            }
        }

        private static string NonUpdateMessage
        {
            get { return "Вы используете последнюю версию приложения "; }
        }

        private static void AutoCheckUpdate()
        {
            try
            {
                Guid userIdentificator;
                LoadUserSettings(out userIdentificator);
                // The settings are loaded, creating the file if needed, before the flag is
                // checked. A first run therefore writes the identifier even with automatic updates
                // off.
                if (!IsAutoUpdate) return;
                var updateResult = CheckUpdatesOnServer(userIdentificator);
                // Automatic checks stay quiet when there is nothing new or the reply is the error
                // text, and the catch below also swallows every exception.
                if (updateResult == DefaultMessage || updateResult == DefaultErrorMsg) return;
                var resultStrs = updateResult.Split(SiteSplitter.ToCharArray());
                var updateSite = resultStrs.Length == 1 ? string.Empty : resultStrs[1];
                var updateDescription = resultStrs[0] == DefaultMessage ? NonUpdateMessage : resultStrs[0];
                var autoUpdateWindow = new AutoUpdateWindow();
                autoUpdateWindow.InitAutoUpdateWindow(updateDescription, updateSite);
                autoUpdateWindow.ShowDialog();
            }
            catch
            {
            }
        }

        private static string CheckUpdatesOnServer(Guid userIdentificator)
        {
            var service = new UpdateService();
            return service.CheckUpdates(AppInfo.appInfo.Name, ApplicationInformation.ProductVersion, userIdentificator.ToString());
        }

        public static bool IsAutoUpdate
        {
            get { return _isAutoUpdate; }
            set { _isAutoUpdate = value; }
        }

        private static string ConfigPath
        {
            get
            {
                return Path.Combine(Directories.directories.LocalUserSettings, "UpdatesSettings.xml");
            }
        }

        private static void LoadUserSettings(out Guid userIdentificator)
        {
            if (!File.Exists(ConfigPath))
            {
                CreateSettingFile();
            }

            // With no XmlResolver, loading does not fetch external DTDs or entities.
            var document = new XmlDocument { XmlResolver = null };
            document.Load(ConfigPath);
            if (document.DocumentElement == null) throw new Exception(DefaultErrorMsg);
            // A missing userIdentificator element, or text that is not a GUID, throws here, and
            // each caller handles that in its catch.
            userIdentificator = Guid.Parse(document.DocumentElement.SelectSingleNode("userIdentificator").InnerText.Trim());
        }

        private static void CreateSettingFile()
        {
            var writeSettings = new XmlWriterSettings {Indent = true };
            if (!Directory.Exists(Directories.directories.LocalUserSettings))
            {
                Directory.CreateDirectory(Directories.directories.LocalUserSettings);
            }
            using (var writer = XmlWriter.Create(ConfigPath, writeSettings))
            {
                writer.WriteStartDocument();
                writer.WriteStartElement("updatessettings");
                // A fresh GUID is written only when the file is created; later runs read it back,
                // so the same identifier is sent on every check.
                writer.WriteElementString("userIdentificator", Guid.NewGuid().ToString());
                writer.WriteEndElement();
                writer.WriteEndDocument();
                writer.Close();
            }
        }
    }
}
