/*
 * Holds the product name, the host version and the add-in id given at start-up, and derives every
 * data path from them. Shared paths sit under the common application data folder and per-user ones
 * under the roaming application data folder. Each is split by ProductName and RevitVersion, so
 * each host version keeps separate data.
 */
using System;
using System.IO;
using System.Reflection;
using Galmeria.RBim.RPlatform.Application;

namespace Galmeria.RBim.AddIn.Services
{
    /// <summary>
    /// Where the add-in keeps its data: program data (families, templates, tables, shared parameters) for all users,
    /// application data per user.
    /// </summary>
    public sealed class ApplicationInformation : IApplicationInformation
    {
        public ApplicationInformation(string revitVersion, Guid productId)
        {
            RevitVersion = revitVersion;
            // Stored in the Guid's default format: 32 hex digits in hyphenated groups.
            ProductId = productId.ToString();
        }

        public string ProductName => "Galmeria";

        /// <summary>
        /// Read from the executing assembly on each call, so it is the add-in's own assembly
        /// version, not the host's.
        /// </summary>
        public string Version => Assembly.GetExecutingAssembly().GetName().Version.ToString();

        public string RevitVersion { get; }

        public string ProductId { get; }

        public string FamilyDirectory => Path.Combine(ProgramDataFolder, "Families");

        /// <summary>
        /// With RevitVersion R this gives &lt;common data&gt;\Galmeria\R; the family, table and
        /// template paths each add one folder below it.
        /// </summary>
        public string ProgramDataFolder =>
            Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), ProductName, RevitVersion);

        public string AppDataFolder =>
            Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), ProductName, RevitVersion);

        public string SharedParametersFile => Path.Combine(ProgramDataFolder, "SharedParameters.txt");

        public string Environment => "Production";

        public string XmlTablesDirectory => Path.Combine(ProgramDataFolder, "XmlTables");

        public string FamilyTemplatesDirectory => Path.Combine(ProgramDataFolder, "FamilyTemplates");
    }
}
