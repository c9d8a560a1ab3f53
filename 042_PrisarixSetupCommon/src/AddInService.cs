/*
 * Writes and removes Revit add-in manifests for every Revit version that is both installed and
 * listed as supported. GenerateAddIn replaces any existing manifest with one that names a single
 * application, whose assembly path is the installation path joined with that version's DLL name.
 * RemoveAddIn deletes the same files. Both methods locate a manifest by joining the version's
 * all-users add-in folder, taken from RevitInfoService, with AddInName.
 */
using System;
using System.IO;
using System.Linq;
using Autodesk.RevitAddIns;

namespace Prisarix.SetupCommon
{
    public static class AddInService
    {
        public static void GenerateAddIn(ISetupInfoProvider setupInfo, string installationPath)
        {
            var applicationInfo = setupInfo.ApplicationInfo;

            foreach (var version in RevitInfoService.GetInstalledSupportedRevitVersions(setupInfo.SupportedVersions))
            {
                var addInPath = GetInstalledRevitsAddInPath(version, applicationInfo.AddInName);

                // The old manifest is deleted before saving, so a reinstall writes a fresh file
                // instead of keeping the previous content.
                if (File.Exists(addInPath))
                {
                    File.Delete(addInPath);
                }

                var manifest = new RevitAddInManifest();
                var companyInfo = setupInfo.CompanyInfo;
                // DllName needs an entry for each installed supported version; otherwise the
                // indexer throws and manifests for the remaining versions are not written.
                var revitAddInApplication = new RevitAddInApplication(
                    applicationInfo.ApplicationName,
                    Path.Combine(installationPath, setupInfo.ApplicationInfo.DllName[version]),
                    applicationInfo.Guid,
                    applicationInfo.ClassName,
                    companyInfo.CompanyName);

                manifest.AddInApplications.Add(revitAddInApplication);
                manifest.SaveAs(addInPath);
            }
        }

        public static void RemoveAddIn(ISetupInfoProvider setupInfo)
        {
            var versions = RevitInfoService.GetInstalledSupportedRevitVersions(setupInfo.SupportedVersions);

            foreach (var file in versions
                .Select(v => GetInstalledRevitsAddInPath(v, setupInfo.ApplicationInfo.AddInName))
                .Where(File.Exists))
            {
                File.Delete(file);
            }
        }

        private static string GetInstalledRevitsAddInPath(RevitVersion version, string addInFileName)
        {
            var revitAddInLocalMachineFolder = RevitInfoService.GetAddInPath(version);
            return Path.Combine(revitAddInLocalMachineFolder, addInFileName);
        }
    }
}
