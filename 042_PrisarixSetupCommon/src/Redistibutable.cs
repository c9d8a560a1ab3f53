/*
 * Installs the bundled Visual C++ 2005 x64 runtime from the installation folder when the registry
 * shows it is absent. InstallRuntimes passes the file name and a presence check to Install, which
 * runs the installer quietly and waits for it to exit.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;

namespace Prisarix.SetupCommon
{
    public static class Redistibutable
    {
        public static void InstallRuntimes(string installDir)
        {
            Install("vc2005_redist.x64.exe", installDir, IsRuntime2005Exist);
        }

        private static void Install(string runtimeName, string installDir, Func<bool> isExistCheck)
        {
            var file = Path.Combine(installDir, runtimeName);
            // The file is checked first, so a missing installer throws even when the runtime is
            // already present.
            if (!File.Exists(file))
            {
                throw new Exception("Не найден редистрибутив " + file);
            }

            if (isExistCheck())
            {
                return;
            }

            // Process.Start can return null, and in that case nothing is awaited.
            Process
                .Start(file, "/Q")?
                .WaitForExit();
        }

        /// <summary>
        /// Looks for the runtime's uninstall entry in the 64-bit view of the local machine
        /// registry; any registry error counts as absent, so the installer runs.
        /// </summary>
        private static bool IsRuntime2005Exist()
        {
            try
            {
                const string guid = "{ad8a2fa1-06e7-4b0d-927d-6e54b3d31028}";
                var uninstall = RegistryKey
                    .OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64)
                    .OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\" + guid);
                return uninstall != null;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static byte[] ReadFully(Stream input)
        {
            var buffer = new byte[16 * 1024];
            using (var ms = new MemoryStream())
            {
                int read;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, read);
                }

                return ms.ToArray();
            }
        }
    }
}
