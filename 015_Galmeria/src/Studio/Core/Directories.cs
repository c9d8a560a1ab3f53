/*
 * Resolves the folders the application works with: the installation folder, set by the caller, a
 * per-user settings folder, and a help folder. The single shared instance is the static
 * directories field, which other code reads. MoveLocalSettings seeds the user folder with a
 * default file from the installation's Settings folder.
 */
using System;
using System.IO;
using System.Threading;

namespace Galmeria.Studio.Core
{
    public class Directories : IDirectories
    {
        public static readonly Directories directories = new Directories();


        private string _programInstallation;
        public string ProgramInstallation
        {
            get
            {
                return _programInstallation;
            }
            set
            {
                _programInstallation = value;
            }
        }

        private string _localUserSettings;
        public string LocalUserSettings
        {
            get
            {
                // Built on the first read as ApplicationData\Company\Name\Version and then cached.
                // Assigning null or an empty string makes the next read build it again.
                if (String.IsNullOrEmpty(_localUserSettings))
                {
                    var path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                    IAppInfo appInfo = AppInfo.appInfo;
                    _localUserSettings = Path.Combine(path, appInfo.Company, appInfo.Name, appInfo.Version);
                }
                return _localUserSettings;
            }
            set
            {
                _localUserSettings = value;
            }
        }

        private string _help;
        public string Help
        {
            get
            {
                // Defaults to ProgramInstallation\Help, so ProgramInstallation must be set before
                // the first read.
                if (String.IsNullOrEmpty(_help))
                {
                    _help = Path.Combine(ProgramInstallation, "Help");
                }
                return _help;
            }
            set
            {
                _help = value;
            }
        }

        public void MoveLocalSettings(String fileName)
        {
            // Without an installation folder there is no source to copy from, so the method does
            // nothing.
            if (ProgramInstallation == null) return;
            // Если файл начальных настроек существует, копируем его в папку пользователя, если там его ещё нет
            var sourceDirPath = Path.Combine(ProgramInstallation, "Settings");
            var targetFileName = Path.Combine(LocalUserSettings, fileName);
            var sourceFileName = Path.Combine(sourceDirPath, fileName);
            // An existing user copy is never overwritten, so user changes survive. A missing
            // default file leaves the user folder untouched.
            if (!File.Exists(targetFileName) && File.Exists(sourceFileName))
            {
                if (!Directory.Exists(LocalUserSettings))
                {
                    Directory.CreateDirectory(LocalUserSettings);
                }
                File.Copy(sourceFileName, targetFileName);
                Thread.Sleep(100);
            }

        }
    }
}
