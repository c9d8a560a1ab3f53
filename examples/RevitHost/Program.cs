// Example: plays the host's part on the host stand-in (stubs/RevitAPI). The installer (042) writes the .addin manifest; the host reads it,
// loads the application class it names, calls its start-up and shows what it registered; then it exports a small
// document through 018/019 to a JSON file. The project-settings command opens a WPF window, which cannot open here.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.RevitAddIns;
using Galmeria.RbimExchange.Export.Extensions;
using Galmeria.RbimExchange.Import.ProgressWindow;
using Galmeria.RbimSerializer;
using Prisarix.SetupCommon;
using Model = Galmeria.RbimExchange.Export.Data.Model;
using RevitApplication = Autodesk.Revit.ApplicationServices.Application;

namespace Galmeria.RevitHost
{
    internal static class Program
    {
        /// <summary>
        /// Describes one application for a single version, with no build or application-data path,
        /// so GenerateAddIn gets everything it reads from these members alone.
        /// </summary>
        private sealed class SetupInfo : ISetupInfoProvider
        {
            public IEnumerable<RevitVersion> SupportedVersions => new[] { RevitVersion.Revit2020 };
            public ApplicationInfo ApplicationInfo { get; } = new ApplicationInfo("Galmeria", "Galmeria.RBim.AddIn.GalmeriaApplication",
                new Dictionary<RevitVersion, string> { [RevitVersion.Revit2020] = "Galmeria.RBim.Application.dll" },
                new Guid("5C4B2E1A-0D57-4E57-9C1B-3B1F1F0A6E21"), new Version(1, 0));
            public CompanyInfo CompanyInfo { get; } = new CompanyInfo("Galmeria");
            public string BuildPath => null;
            public string ApplicationDataPath => null;
        }

        /// <summary>
        /// Only stores whatever Value and Message the serializer sets; PropertyChanged is never
        /// raised, so progress is accepted but never reported anywhere.
        /// </summary>
        private sealed class ProgressBar : IProgressBar
        {
            public int Value { get; set; }
            public string Message { get; set; }
            public event PropertyChangedEventHandler PropertyChanged;
        }

        private static int Main(string[] args)
        {
            // The first argument is the output path, resolved against the current directory;
            // without it the JSON goes to model.json there.
            var jsonPath = Path.GetFullPath(args.Length > 0 ? args[0] : "model.json");
            // The folder of the running assembly, handed to GenerateAddIn as the place the add-in
            // files come from.
            var hostFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            // The installer's part: one manifest in the add-in folder of the installed host.
            var addInFolder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "galmeria-revithost-addins")).FullName;
            // The manifest loop below reads only addInFolder, so the installed product must carry
            // that folder before GenerateAddIn runs.
            RevitProductUtility.InstalledProducts.Add(new RevitProduct(RevitVersion.Revit2020, addInFolder));
            AddInService.GenerateAddIn(new SetupInfo(), hostFolder);

            // The host's part: read the manifest, load the application class it names and start it.
            var revit = new RevitApplication();
            // Each AddIn element of every manifest is handled in turn, so one file holding several
            // entries starts several applications.
            foreach (var addIn in Directory.GetFiles(addInFolder, "*.addin").SelectMany(f => XDocument.Load(f).Root.Elements("AddIn")))
            {
                Console.WriteLine($"Manifest: {addIn.Element("FullClassName").Value} from {addIn.Element("Assembly").Value}");
                // The entry's AddInId text is parsed as a Guid, so a badly formed value throws
                // FormatException before the assembly is loaded.
                revit.ActiveAddInId = new AddInId(new Guid(addIn.Element("AddInId").Value));
                // Loads the assembly from the path the manifest gives and builds the named class
                // by its default constructor.
                var application = (IExternalApplication)Assembly.LoadFrom(addIn.Element("Assembly").Value)
                    .CreateInstance(addIn.Element("FullClassName").Value);
                // A fresh controlled application per entry, so the ribbon panels listed below are
                // only those this entry's OnStartup added.
                var controlled = new UIControlledApplication(revit);
                Console.WriteLine($"OnStartup: {application.OnStartup(controlled)}");
                foreach (var panel in controlled.GetRibbonPanels())
                {
                    foreach (var button in panel.GetItems().OfType<PushButton>())
                        Console.WriteLine($"Ribbon panel '{panel.Name}': button '{button.ItemText}' runs {button.ClassName} ({button.ToolTip})");
                }
                foreach (var updater in UpdaterRegistry.RegisteredUpdaters)
                    Console.WriteLine($"Updater: {updater.GetUpdaterName()} ({updater.GetType().Name})");
            }
            Console.WriteLine("The project-settings command opens a WPF window, which cannot open here; it is not run.");

            // Export a small document: its levels, through 018 (model) and 019 (JSON format).
            var document = new Document(revit, "Small project");
            // Level creation goes inside a started transaction, and committing it before the
            // collector runs is what makes the two levels visible to it.
            using (var transaction = new Transaction(document, "Levels"))
            {
                transaction.Start();
                Level.Create(document, 0);
                // Elevations are given in document units: 3000 / 304.8 is about 9.8425, which the
                // export below turns back into 3000.
                Level.Create(document, 3000 / 304.8);
                transaction.Commit();
            }
            // Each elevation is multiplied by 304.8 and rounded, so 9.8425… gives 3000 and 0 stays
            // 0; Math.Round rounds exact halves to the even number.
            var levels = new FilteredElementCollector(document).OfClass(typeof(Level)).Cast<Level>()
                .Select(l => new Galmeria.RbimExchange.Export.Data.Level(l.UniqueId, l.Name, Math.Round(l.Elevation * 304.8)))
                .ToList();
            // The building gets id "1" and the document title, with no graphics and no materials,
            // so only levels reach the JSON.
            var model = new Model(new Galmeria.RbimExchange.Export.Data.Building("1", document.Title, levels),
                new Dictionary<int, Galmeria.RbimExchange.Export.Data.Graphic>(), new List<Galmeria.RbimExchange.Export.Data.ElementMaterial>());
            // CancellationToken.None means the conversion cannot be cancelled; any existing file
            // at jsonPath is overwritten.
            File.WriteAllText(jsonPath, new ModelFormatter().Serialize(model.ToSerializableModel(new ProgressBar(), CancellationToken.None)));
            Console.WriteLine($"Exported {levels.Count} levels to {jsonPath}");
            return 0;
        }
    }
}
