/*
 * Writes and then removes the add-in manifest with AddInService, for a setup that supports Revit
 * 2019 and 2021. Meanwhile the static list of installed products holds 2019 and 2020, each in a
 * temporary folder. Only 2019 is both supported and installed, so only its folder gets a manifest.
 * The manifest's class name comes from ApplicationInfo, and its assembly path from the folder
 * passed to GenerateAddIn.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Autodesk.RevitAddIns;
using Prisarix.SetupCommon;

namespace Galmeria.RBim.Tests.RevitLine
{
    public class SetupTests
    {
        private sealed class SetupInfo : ISetupInfoProvider
        {
            /// <summary>
            /// 2021 is supported but not installed; 2020 is installed but not supported.
            /// </summary>
            public IEnumerable<RevitVersion> SupportedVersions { get; } = new[] { RevitVersion.Revit2019, RevitVersion.Revit2021 };

            public ApplicationInfo ApplicationInfo { get; } = new ApplicationInfo("Galmeria", "Galmeria.RBim.Application",
                new Dictionary<RevitVersion, string> { [RevitVersion.Revit2019] = "Galmeria.RBim.2019.dll" },
                new Guid("5C4B2E1A-0D57-4E57-9C1B-3B1F1F0A6E21"), new Version(1, 0));

            public CompanyInfo CompanyInfo { get; } = new CompanyInfo("Galmeria");
            public string BuildPath => null;
            public string ApplicationDataPath => null;
        }

        [Fact]
        public void AddInManifestIsWrittenOnlyForInstalledSupportedVersionsAndRemoved()
        {
            var root = Path.Combine(Path.GetTempPath(), "galmeria-addins-" + Guid.NewGuid());
            var folder2019 = Directory.CreateDirectory(Path.Combine(root, "2019")).FullName;
            var folder2020 = Directory.CreateDirectory(Path.Combine(root, "2020")).FullName;
            // InstalledProducts is static, so it is cleared first to make the test independent of
            // anything added earlier.
            RevitProductUtility.InstalledProducts.Clear();
            RevitProductUtility.InstalledProducts.Add(new RevitProduct(RevitVersion.Revit2019, folder2019));
            RevitProductUtility.InstalledProducts.Add(new RevitProduct(RevitVersion.Revit2020, folder2020));
            var setupInfo = new SetupInfo();

            AddInService.GenerateAddIn(setupInfo, "/opt/galmeria");

            var addIn = XDocument.Load(Path.Combine(folder2019, "Galmeria.addin")).Root.Element("AddIn");
            Assert.Equal("Galmeria.RBim.Application", addIn.Element("FullClassName").Value);
            // The assembly path joins the install folder given to GenerateAddIn with the file name
            // mapped to 2019.
            Assert.Equal(Path.Combine("/opt/galmeria", "Galmeria.RBim.2019.dll"), addIn.Element("Assembly").Value);
            Assert.Empty(Directory.GetFiles(folder2020));

            AddInService.RemoveAddIn(setupInfo);

            // Removal deletes the manifest and leaves the 2019 folder empty.
            Assert.Empty(Directory.GetFiles(folder2019));
        }
    }
}
