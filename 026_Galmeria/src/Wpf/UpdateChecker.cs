/*
 * Checks a remote service for a newer version and reports the result in a window. CheckUpdates
 * chooses the manual or automatic routine into the static _checkDeleg. It then starts an STA
 * thread, which creates its own dispatcher and runs that routine on it, so the windows can open
 * there. Both routines first read a per-user GUID from an XML settings file, creating the file
 * when it is absent, and send it along with the application name and version.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using System.Xml;
using Galmeria.Studio.Core;
using Galmeria.Studio.Utils;
using Galmeria.Utils;

namespace Galmeria.Wpf
{
    using System.IO;

    [CwSingletone(Iface = typeof(IBvUpdateChecker))]
	internal class UpdateChecker : IBvUpdateChecker
	{
		private const string SiteSplitter = "%";
		private const string DefaultMessage = "Вы используете последнюю версию программы";
		private static bool _isAutoUpdate = true;
		private static Action _checkDeleg;

		#region IBvUpdateChecker Members

		bool IBvUpdateChecker.IsAutoUpdate
		{
			get { return UpdateChecker.IsAutoUpdate; }
			set { UpdateChecker.IsAutoUpdate = value; }
		}

		void IBvUpdateChecker.AutoCheckUpdate()
		{
			UpdateChecker.AutoCheckUpdate();
		}

		void IBvUpdateChecker.CheckUpdates(bool isAuto)
		{
			UpdateChecker.CheckUpdates(isAuto);
		}

		#endregion

		public static void CheckUpdates(bool isAuto)
		{
			// The delegate is stored before the thread starts, and the thread reads it from the
			// shared static. Assigning CheckUpdates to an Action selects the parameterless
			// overload.
			if (isAuto)
				_checkDeleg = AutoCheckUpdate;
			else
				_checkDeleg = CheckUpdates;

			var thr = new Thread(CheckUpdateInvoke);
			thr.SetApartmentState(ApartmentState.STA);
			thr.Start();
		}

		private static void CheckUpdateInvoke()
		{
			// Dispatcher.CurrentDispatcher creates a dispatcher for this new thread. Invoke on the
			// same thread runs the delegate at once.
			Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.Normal, _checkDeleg);
		}

		private static void CheckUpdates()
		{
			
			try
			{
				Guid identificator;
				LoadUserSettings(out identificator);
				string res = CheckUpdatesOnServer(identificator);
				// The reply splits on '%' into a message and an optional site. For example,
				// "text%site" gives the message "text" and the site "site". A reply with no '%'
				// gives an empty site. A message equal to DefaultMessage is replaced by
				// NonUpdateMessage.
				string[] messages = res.Split(SiteSplitter.ToCharArray());
				string siteUrl = messages.Length == 1 ? string.Empty : messages[1];
				string message = messages[0] == DefaultMessage ? NonUpdateMessage : messages[0];
                var window = new UpdatesForm(message, siteUrl);
				window.ShowDialog();
			}
			catch
			{
                var window = new UpdatesForm("Произошла ошибка обновления", string.Empty);
				window.ShowDialog();
			}
		}

		private static void AutoCheckUpdate()
		{
			
			try
			{
				Guid identificator;
				// Settings are loaded, creating the file if needed, even when automatic checking
				// is off.
				LoadUserSettings(out identificator);
				// If IsAutoUpdate is false, we don't check for updates
				if (!IsAutoUpdate)
					return;

				string res = CheckUpdatesOnServer(identificator);
				// An exact "latest version" reply shows nothing. Any exception is swallowed, so
				// automatic checks fail silently.
				if (res == DefaultMessage)
					return;
				string[] messages = res.Split(SiteSplitter.ToCharArray());
				string siteUrl = messages.Length == 1 ? string.Empty : messages[1];
				string message = messages[0] == DefaultMessage ? NonUpdateMessage : messages[0];
				var window = new AutoUpdateWindow(message, siteUrl);
				window.ShowDialog();
			}
			catch
			{
			}
		}

		private static string CheckUpdatesOnServer(Guid userIdentificator)
		{
			var updateService = new UpdateService();
			return updateService.CheckUpdates(
				AppInfo.appInfo.Name, ApplicationInformation.ProductVersion, userIdentificator.ToString());
		}

		private static void LoadUserSettings(out Guid userIdentificator)
		{
			if (!File.Exists(ConfigPath))
			{
				CreateSettingFile();
			}
			var doc = new XmlDocument();
			// With XmlResolver set to null, the document loads without resolving external
			// resources.
			doc.XmlResolver = null;
			doc.Load(ConfigPath);
			if (doc.DocumentElement == null)
				throw new Exception("Ошибка проверки обновления");
			// The file must have a userIdentificator element holding a GUID. If the element is
			// missing or the GUID is malformed, the method throws, and the callers catch it.
			userIdentificator = Guid.Parse(doc.DocumentElement.SelectSingleNode("userIdentificator").InnerText.Trim());
		}

		private static void CreateSettingFile()
		{
			var settings = new XmlWriterSettings { Indent = true };
			if (!Directory.Exists(Directories.directories.LocalUserSettings))
			{
				Directory.CreateDirectory(Directories.directories.LocalUserSettings);
			}
			using (XmlWriter writer = XmlWriter.Create(ConfigPath, settings))
			{
				writer.WriteStartDocument();
				writer.WriteStartElement("updatessettings");
				// A new random GUID is written once here and reused by later checks until the file
				// is removed.
				writer.WriteElementString("userIdentificator", Guid.NewGuid().ToString());
				writer.WriteEndElement();
				writer.WriteEndDocument();
				writer.Close();
			}
		}

		public static bool IsAutoUpdate
		{
			get { return _isAutoUpdate; }
			set { _isAutoUpdate = value; }
		}

		private static string ConfigPath
		{
            get { return Path.Combine(Directories.directories.LocalUserSettings, "UpdatesSettings.xml"); }
		}

		private static string NonUpdateMessage
		{
			get { return "Вы используете последнюю версию приложения "; }
		}
	}
}
